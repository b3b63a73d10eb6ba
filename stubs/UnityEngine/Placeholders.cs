// Stand-in for Unity's namespaces UnityEngine.Rendering and UnityEngine.Assertions (the engine is
// not available here). The game only names them in `using` directives and uses nothing from them;
// a namespace must hold a type to exist, hence one internal placeholder each.
namespace UnityEngine.Rendering
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Assertions
{
    internal static class NamespacePlaceholder
    {
    }
}
