// Plain stand-in for Unity's UnityEngine.UI namespace: the project names it in a using and uses none of its types.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
