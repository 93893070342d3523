using UnityEngine;

// Spawns prefab from pool poolName (created on first use) under the active object tagged parentTag.
public static class PoolManagerUtility
{
    public static GameObject Spawn(string poolName, GameObject prefab, string parentTag)
    {
        if (!PathologicalGames.PoolManager.Pools.ContainsKey(poolName)) PathologicalGames.PoolManager.Pools.Create(poolName);
        return PathologicalGames.PoolManager.Pools[poolName].Spawn(prefab, GameObject.FindGameObjectWithTag(parentTag).transform).gameObject;
    }
}
