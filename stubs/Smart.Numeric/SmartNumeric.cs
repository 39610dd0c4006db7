// Stand-in for the Smart.Numeric namespace (a number formatting library): the game only names it in a using line,
// so it holds one empty placeholder class to make the namespace exist.
namespace Smart.Numeric
{
    internal static class SmartNumericNamespacePlaceholder
    {
    }
}
