// Stand-in for the PoolManager asset's PathologicalGames.SpawnPool: spawns clones of a prefab under the pool's
// GameObject, reusing despawned ones (deactivated and kept) before instantiating new ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        // The instances of each prefab, spawned and despawned.
        private readonly Dictionary<Transform, List<Transform>> spawnedByPrefab = new Dictionary<Transform, List<Transform>>();
        private readonly Dictionary<Transform, List<Transform>> despawnedByPrefab = new Dictionary<Transform, List<Transform>>();

        // An active instance of the prefab under this pool: a despawned one if there is one, else a new clone.
        public Transform Spawn(Transform prefab)
        {
            List<Transform> spawned;
            List<Transform> despawned;
            if (!spawnedByPrefab.TryGetValue(prefab, out spawned))
            {
                spawned = new List<Transform>();
                despawned = new List<Transform>();
                spawnedByPrefab.Add(prefab, spawned);
                despawnedByPrefab.Add(prefab, despawned);
            }
            else
            {
                despawned = despawnedByPrefab[prefab];
            }

            // Instances destroyed by someone else are dropped.
            despawned.RemoveAll(t => t == null);
            spawned.RemoveAll(t => t == null);

            Transform inst;
            if (despawned.Count > 0)
            {
                inst = despawned[0];
                despawned.RemoveAt(0);
                inst.position = Vector3.zero;
                inst.rotation = Quaternion.identity;
            }
            else
            {
                inst = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
                inst.name = prefab.name + (spawned.Count + despawned.Count + 1).ToString("#000");
            }
            inst.SetParent(transform, true);
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        // Deactivates the instance and keeps it under the pool for a later Spawn.
        public void Despawn(Transform instance)
        {
            foreach (KeyValuePair<Transform, List<Transform>> entry in spawnedByPrefab)
            {
                if (entry.Value.Remove(instance))
                {
                    despawnedByPrefab[entry.Key].Add(instance);
                    instance.SetParent(transform, true);
                    instance.gameObject.SetActive(false);
                    return;
                }
            }
            Debug.LogError(string.Format("SpawnPool {0}: {1} not found in SpawnPool", poolName, instance.name));
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }
    }
}
