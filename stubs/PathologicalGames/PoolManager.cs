// Stand-in for the PoolManager asset's PathologicalGames.PoolManager: the static dictionary of the live spawn pools.
namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
