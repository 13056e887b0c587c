/*
 * Spawns and despawns objects through the pool named PoolEffect in PoolManager.Pools. When that
 * pool does not exist, spawning loads the prefab from Resources by the same string and
 * instantiates it, and despawning destroys the object. When the pool exists but has no entry for
 * the prefab, spawning logs an error and returns null without trying Resources.
 */
using PathologicalGames;
using UnityEngine;

public static class PoolPrefabHelper
{
    public const string PoolName = "PoolEffect";

    public static Transform SpawnPrefab(string prefab, Vector3 pos)
    {
        return SpawnPrefab(prefab, pos, Quaternion.identity);
    }
    public static Transform SpawnPrefab(string prefab, Vector3 pos, Quaternion rot)
    {
        SpawnPool sp;
        if (!PoolManager.Pools.TryGetValue(PoolName, out sp))
        {
            Debug.LogWarning("找不到资源池[" + PoolName + "] 尝试动态加载资源!");

            // Here the prefab string is used as a path under a Resources folder, while in the pool
            // branch it is looked up as a key of prefabPools.
            GameObject prefabObj = Resources.Load<GameObject>(prefab);
            if (!prefabObj)
            {
                Debug.LogErrorFormat("找不到预设体[{0}]", prefab);
                return null;
            }
            GameObject instance = GameObject.Instantiate(prefabObj, pos, rot) as GameObject;
            return instance.transform;
        }

        if (sp.prefabPools.ContainsKey(prefab))
            return sp.Spawn(prefab, pos, rot);

        Debug.LogErrorFormat("[" + PoolName + "]找不到预设体[{0}]", prefab);
        return null;
    }

    public static Transform SpawnPrefab(string prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        SpawnPool sp;
        if (!PoolManager.Pools.TryGetValue(PoolName, out sp))
        {
            Debug.LogWarning("找不到资源池[" + PoolName + "] 尝试动态加载资源!");

            GameObject prefabObj = Resources.Load<GameObject>(prefab);
            if (!prefabObj)
            {
                Debug.LogErrorFormat("找不到预设体[{0}]", prefab);
                return null;
            }
            GameObject instance = GameObject.Instantiate(prefabObj, pos, rot) as GameObject;
            // The parent is set after instantiation; assigning Transform.parent keeps the world
            // position and rotation, so pos and rot stay world values.
            instance.transform.parent = parent;
            return instance.transform;
        }

        if (sp.prefabPools.ContainsKey(prefab))
            return sp.Spawn(prefab, pos, rot, parent);

        Debug.LogErrorFormat("[" + PoolName + "]找不到预设体[{0}]", prefab);
        return null;
    }


    public static void DespawnPrefab(Transform instance)
    {
        if (instance == null)
            return;

        SpawnPool sp;
        if (!PoolManager.Pools.TryGetValue(PoolName, out sp))
        {
            GameObject.Destroy(instance.gameObject);
            return;
        }

        // Passes the pool's group transform as the parent the instance returns under.
        sp.Despawn(instance, sp.group);
    }

    public static void DespawnPrefab(Transform instance, float delay)
    {
        if (instance == null)
            return;

        SpawnPool sp;
        if (!PoolManager.Pools.TryGetValue(PoolName, out sp))
        {
            // The delay is in seconds in both branches, forwarded to Destroy or to the pool's
            // delayed despawn.
            GameObject.Destroy(instance.gameObject,delay);
            return;
        }

        sp.Despawn(instance, delay, sp.group);
    }

}
