// Stand-in for 2D Toolkit's tk2dRuntime and tk2dRuntime.TileMap namespaces: the game only names them in using lines,
// so each holds one empty placeholder class to make the namespace exist.
namespace tk2dRuntime
{
    internal static class tk2dRuntimeNamespacePlaceholder
    {
    }
}

namespace tk2dRuntime.TileMap
{
    internal static class tk2dRuntimeTileMapNamespacePlaceholder
    {
    }
}
