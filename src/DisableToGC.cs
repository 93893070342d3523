/*
 * On disable, unloads unused assets and, when gcExecute is set, forces a garbage collection.
 */
using UnityEngine;

public class DisableToGC : MonoBehaviour {
    public bool gcExecute = false;

    void OnDisable()
    {
        Resources.UnloadUnusedAssets();
        if (gcExecute) 
            System.GC.Collect();
        
    }

}
