// Stand-in for the Fyber SDK's Fyber and FyberPlugin namespaces: the game only names them in using lines, so each
// holds one empty placeholder class to make the namespace exist.
namespace Fyber
{
	internal static class FyberNamespacePlaceholder
	{
	}
}

namespace FyberPlugin
{
	internal static class FyberPluginNamespacePlaceholder
	{
	}
}
