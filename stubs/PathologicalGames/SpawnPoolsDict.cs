// Stand-in for the PoolManager asset's PathologicalGames.SpawnPoolsDict: the pools by name. A pool is removed when its
// GameObject is destroyed (as with a scene change), as in PoolManager.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // The engine stand-in's reset drops every object without OnDestroy, so the pools are forgotten with them.
        public SpawnPoolsDict()
        {
            Engine.OnReset += () => pools.Clear();
        }

        // Makes a GameObject named poolName + "Pool" holding a new SpawnPool, and registers it. As in PoolManager, a
        // second pool of the same name is not registered (an error is logged).
        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool spawnPool = owner.AddComponent<SpawnPool>();
            spawnPool.poolName = poolName;
            Add(spawnPool);
            return spawnPool;
        }

        public bool ContainsKey(string poolName)
        {
            return pools.ContainsKey(poolName);
        }

        // Throws KeyNotFoundException for a name with no pool.
        public SpawnPool this[string key]
        {
            get { return pools[key]; }
        }

        private void Add(SpawnPool spawnPool)
        {
            if (ContainsKey(spawnPool.poolName))
            {
                Debug.LogError(string.Format("A pool with the name '{0}' already exists.", spawnPool.poolName));
                return;
            }
            pools.Add(spawnPool.poolName, spawnPool);
        }

        internal void Remove(SpawnPool spawnPool)
        {
            SpawnPool registered;
            if (pools.TryGetValue(spawnPool.poolName, out registered) && registered == spawnPool)
                pools.Remove(spawnPool.poolName);
        }
    }
}
