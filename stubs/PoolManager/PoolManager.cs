// Stand-in for PathologicalGames PoolManager (object pooling plug-in): named pools that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // A pool lives on its own object; when that object is destroyed (scene load) the pool is gone.
        public bool ContainsKey(string name) => pools.TryGetValue(name, out var pool) && pool != null;

        public SpawnPool Create(string name)
        {
            var pool = new GameObject(name + "Pool").AddComponent<SpawnPool>();
            pool.poolName = name;
            pools[name] = pool;
            return pool;
        }

        public SpawnPool this[string name] => ContainsKey(name) ? pools[name] : Create(name);

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        readonly List<Transform> spawned = new List<Transform>();
        readonly Dictionary<GameObject, List<Transform>> despawned = new Dictionary<GameObject, List<Transform>>();
        readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) => Spawn(prefab, transform, true, pos, rot);
        public Transform Spawn(GameObject prefab, Transform parent) => Spawn(prefab, parent != null ? parent : transform, false, default, default);

        // Reuses a despawned instance of the prefab, else makes a new one.
        Transform Spawn(GameObject prefab, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            Transform inst = null;
            if (despawned.TryGetValue(prefab, out var free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0) { inst = free[0]; free.RemoveAt(0); }
            }
            if (inst == null)
            {
                inst = Instantiate(prefab).transform;
                prefabOf[inst] = prefab;
            }
            inst.SetParent(parent, false);
            if (place) { inst.position = pos; inst.rotation = rot; }
            else { inst.localPosition = prefab.transform.localPosition; inst.localRotation = prefab.transform.localRotation; }
            spawned.Add(inst);
            // No OnSpawned message is sent to the instance here, while the real pool sends one on
            // each spawn.
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance)) return;
            // Likewise, no OnDespawned message is sent here, unlike the real pool.
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            var prefab = prefabOf[instance];
            if (!despawned.TryGetValue(prefab, out var free)) despawned[prefab] = free = new List<Transform>();
            free.Add(instance);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }
    }
}
