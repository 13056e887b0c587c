// Stand-in for PoolManager (PathologicalGames): named spawn pools that reuse despawned instances.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class PrefabPool
    {
        public Transform prefab;
        internal readonly List<Transform> despawned = new List<Transform>();
        internal int count;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }

    /// <summary>
    /// Registers under its GameObject's name; despawned instances wait, inactive, under group.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        readonly Dictionary<Transform, PrefabPool> spawned = new Dictionary<Transform, PrefabPool>();

        public Transform group { get { return transform; } }

        void Awake()
        {
            PoolManager.Pools[gameObject.name] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(gameObject.name, out SpawnPool pool) && pool == this) PoolManager.Pools.Remove(gameObject.name);
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools[prefabPool.prefab.name] = prefabPool;
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefabName, pos, rot, group);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            PrefabPool pool = prefabPools[prefabName];
            Transform instance;
            pool.despawned.RemoveAll(t => t == null);
            if (pool.despawned.Count > 0)
            {
                instance = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else
            {
                instance = ((GameObject)Instantiate(pool.prefab.gameObject, group)).transform;
                instance.name = prefabName + (++pool.count).ToString("000");
                instance.gameObject.SetActive(false);
            }
            instance.parent = parent;
            // The rot argument is ignored here and the instance keeps its rotation, unlike
            // PoolManager, which sets both position and rotation on spawn.
            instance.position = pos;
            instance.gameObject.SetActive(true);
            spawned[instance] = pool;
            return instance;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            if (!spawned.TryGetValue(instance, out PrefabPool pool)) return;
            spawned.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.parent = parent;
            pool.despawned.Add(instance);
        }

        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            StartCoroutine(DespawnLater(instance, seconds, parent));
        }

        IEnumerator DespawnLater(Transform instance, float seconds, Transform parent)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance, parent);
        }
    }
}
