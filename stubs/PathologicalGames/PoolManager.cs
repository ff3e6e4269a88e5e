// Stand-in for Path-o-logical Games' PoolManager (PathologicalGames): named spawn pools that instantiate a
// prefab or reuse a despawned (inactive) instance, sending OnSpawned/OnDespawned to it. Cleared on Engine.Reset.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            Engine.Resetting += () => Pools.Clear();
        }
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key] => pools[key];

        public SpawnPool Create(string poolName)
        {
            var owner = new GameObject(poolName + "Pool");
            var pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        internal void Remove(SpawnPool pool)
        {
            if (pool.poolName != null && pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool))
                pools.Remove(pool.poolName);
        }

        internal void Clear() => pools.Clear();
    }

    /// <summary>
    /// This stub has no instance limit and never culls despawned instances; the real PrefabPool
    /// offers limitInstances and cullDespawned settings for that.
    /// </summary>
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public SpawnPool spawnPool;
        public readonly List<Transform> spawned = new List<Transform>();
        public readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        public int totalCount => spawned.Count + despawned.Count;

        internal Transform SpawnNew(Vector3 pos, Quaternion rot)
        {
            var inst = Object.Instantiate(prefab, pos, rot);
            inst.name = prefab.name + (totalCount + 1).ToString("#000");
            inst.SetParent(spawnPool.group, true);
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            return inst;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public Transform group => transform;
        private readonly List<PrefabPool> prefabPoolList = new List<PrefabPool>();

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (GetPrefabPool(prefabPool.prefab) != null) return;
            prefabPool.spawnPool = this;
            prefabPoolList.Add(prefabPool);
            for (int i = prefabPool.totalCount; i < prefabPool.preloadAmount; i++)
            {
                var inst = prefabPool.SpawnNew(prefabPool.prefab.position, prefabPool.prefab.rotation);
                prefabPool.spawned.Remove(inst);
                prefabPool.despawned.Add(inst);
                inst.gameObject.SetActive(false);
            }
        }

        public PrefabPool GetPrefabPool(Transform prefab) => prefabPoolList.Find(p => p.prefab == prefab);

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            var prefabPool = GetPrefabPool(prefab);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab) { preloadAmount = 0 };
                CreatePrefabPool(prefabPool);
            }
            prefabPool.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (prefabPool.despawned.Count > 0)
            {
                inst = prefabPool.despawned[0];
                prefabPool.despawned.RemoveAt(0);
                prefabPool.spawned.Add(inst);
                inst.position = pos;
                inst.rotation = rot;
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = prefabPool.SpawnNew(pos, rot);
                inst.gameObject.SetActive(true);
            }
            inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            foreach (var prefabPool in prefabPoolList)
            {
                if (!prefabPool.spawned.Remove(instance)) continue;
                prefabPool.despawned.Add(instance);
                instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
                instance.gameObject.SetActive(false);
                return;
            }
            Debug.LogError(string.Format("SpawnPool {0}: {1} not found in SpawnPool", poolName, instance.name));
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }
    }
}
