// Stand-in for the en.leancode.core namespace (a third-party library): the game only names it in a using line, so it
// holds one empty placeholder class to make the namespace exist.
namespace en.leancode.core
{
    internal static class LeanCodeCoreNamespacePlaceholder
    {
    }
}
