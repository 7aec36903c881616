// Namespaces that some client files import; only DraviBex.Components holds a type they use.
namespace DraviBex.SharedTimeUtils
{
}

namespace DraviBex.Types
{
}

namespace DraviBex.UI.Popups
{
}

namespace DraviBex.SharedLogic.Events
{
}

namespace DraviBex.SharedLogicClient.Infrastructure.Services
{
}

namespace DraviBex.Components
{
    /// <summary>A tween that plays while the component is enabled.</summary>
    public class TweenAnimation : UnityEngine.MonoBehaviour
    {
    }
}
