// Stand-in for the Modern UI Pack asset's Michsky.UI.ModernUIPack namespace: the game only names it in a using line,
// so it holds one empty placeholder class to make the namespace exist.
namespace Michsky.UI.ModernUIPack
{
    internal static class ModernUIPackNamespacePlaceholder
    {
    }
}
