// Namespaces that some client files import while using none of their types here.
namespace DraviBex.SharedTimeUtils
{
}

namespace DraviBex.Types
{
}

namespace DraviBex.UI.Popups
{
}
