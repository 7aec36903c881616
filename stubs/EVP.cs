/*
 * Stand-in for the Edy's Vehicle Physics package: no physics runs here; the vehicle only keeps its
 * driving inputs, and the bot input and path components can be switched on and off.
 */
namespace EVP
{
    public class VehicleController : UnityEngine.MonoBehaviour
    {
        public float throttleInput;
        public float brakeInput;
        public float steerInput;
    }
}
