using UnityEngine;

// Spawns prefab from pool poolName (created on first use) under the active object tagged parentTag.
public static class PoolManagerUtility
{
    public static GameObject Spawn(string poolName, GameObject prefab, string parentTag)
    {
        GameObject parent = GameObject.FindGameObjectWithTag(parentTag);
        return PathologicalGames.PoolManager.Pools[poolName].Spawn(prefab, parent != null ? parent.transform : null).gameObject;
    }
}
