// Stand-in for the Unity UI Extensions community asset's UnityEngine.UI.Extensions namespace: the game only names it
// in using lines, so it holds one empty placeholder class to make the namespace exist.
namespace UnityEngine.UI.Extensions
{
    internal static class UIExtensionsNamespacePlaceholder
    {
    }
}
