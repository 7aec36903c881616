/*
 * Stand-in for the Forge3D weapon effects package: no effect is drawn; the controller only tells
 * whether its weapon is firing.
 */
namespace Forge3D
{
    public class F3DFXController : UnityEngine.MonoBehaviour
    {
        public bool IsShooting;
    }
}
