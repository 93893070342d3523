/*
 * Looks up named resource entries set in the inspector and loads or unloads them through
 * DCResources. Every provider's Awake merges its resourcesList into the static preparedList and
 * preparedDict before deciding whether it survives, so a provider that is then destroyed still
 * contributes its entries. The first entry registered under a name wins. The static calls work
 * only after some provider has woken and created those collections. The InstancePrefab overloads
 * turn a name or prefab, plus a parent given as an object or a tag, into a call to one of two core
 * overloads.
 */
using System.Collections.Generic; 
using UnityEngine; 
using System;

public class DCResourceProvider : MonoBehaviour
{
    [Serializable]
    public class ResourceEntity
    {
        public string name;
        public string assetPath;
        public string path;
        public ResourceType type;
        /// <summary>
        /// Entries sharing a tag are preloaded together, and a non-empty tag also makes Unload
        /// strip the path from the tag lists.
        /// </summary>
        public string tag;
        /// <summary>
        /// Temporary entries are loaded without being added to the cache, though an already cached
        /// copy is still returned.
        /// </summary>
        public bool isTemporary;

        /// <summary>
        /// Types without a case, AudioClip here, return null; the generic Load&lt;T&gt; has no such
        /// limit.
        /// </summary>
        public UnityEngine.Object Load()
        {
            if (isTemporary)
            {
                switch (type)
                {
                    case ResourceType.GameObject:
                        return DCResources.LoadTemporary<GameObject>(path);
                    case ResourceType.Sprite:
                        return DCResources.LoadTemporary<Sprite>(path);
                    case ResourceType.Texture2D:
                        return DCResources.LoadTemporary<Texture2D>(path);
                    case ResourceType.Material:
                        return DCResources.LoadTemporary<Material>(path);
                }
            }
            else
            {
                switch (type)
                {
                    case ResourceType.GameObject:
                        return DCResources.Load<GameObject>(path, tag);
                    case ResourceType.Sprite:
                        return DCResources.Load<Sprite>(path, tag);
                    case ResourceType.Texture2D:
                        return DCResources.Load<Texture2D>(path, tag);
                    case ResourceType.Material:
                        return DCResources.Load<Material>(path, tag);
                }
            }

            return null;
        }

        public T Load<T>() where T : UnityEngine.Object
        {
            if (isTemporary)
                return DCResources.LoadTemporary<T>(path);
            return DCResources.Load<T>(path, tag);
        }

        /// <summary>
        /// This only forgets the cached reference in DCResources, so the next Load calls
        /// Resources.Load again.
        /// </summary>
        public void Unload()
        {
            DCResources.Unload(path, !string.IsNullOrEmpty(tag));
        }
    }

    public enum ResourceType
    {
        GameObject,
        Sprite,
        Texture2D,
        Material,
        AudioClip,
    }

    /// <summary>
    /// Set only by the first provider marked isPrimary; every other provider destroys its own
    /// GameObject in Awake.
    /// </summary>
    public static DCResourceProvider Instance = null;
    public bool isPrimary;

    public List<ResourceEntity> resourcesList;
    public static List<ResourceEntity> preparedList;
    public static Dictionary<string, ResourceEntity> preparedDict;

    private void Awake()
    {
        // Runs before the destroy decision so that entries from non-primary providers are still
        // registered.
        PrepareData();

        if (Instance == null && isPrimary)
            Instance = this;
        else
            Destroy(gameObject);
    }

    public void PrepareData()
    {
        if (preparedDict == null)
            preparedDict = new Dictionary<string, ResourceEntity>();

        if (preparedList == null)
            preparedList = new List<ResourceEntity>();

        for (int i = 0; i < resourcesList.Count; i++)
        {
            // A name already present, from this list or an earlier provider, is skipped, so the
            // first entry wins; resourcesList must not be null.
            if (!preparedDict.ContainsKey(resourcesList[i].name))
            {
                preparedList.Add(resourcesList[i]);
                preparedDict[resourcesList[i].name] = resourcesList[i];
            }
        }
    }

    public static void UnloadTagSet(string tag)
    {
        DCResources.UnloadTagSet(tag);
    }

    public static void Unload(string name)
    {
        // Unknown names do nothing here and make Load return null; these lookups throw if no
        // provider has woken yet.
        if (!preparedDict.ContainsKey(name))
        {
            return;
        }

        preparedDict[name].Unload();
    }

    public static UnityEngine.Object Load(string name)
    {
        if (!preparedDict.ContainsKey(name))
        {
            return null;
        }
        return preparedDict[name].Load();
    }

    public static T Load<T>(string name) where T : UnityEngine.Object
    {
        if (!preparedDict.ContainsKey(name))
        {
            return null;
        }
        return preparedDict[name].Load<T>();
    }

    /// <summary>
    /// Loading each entry with the tag fills the cache, so later loads of those names skip
    /// Resources.Load; temporary entries gain nothing because they are not cached.
    /// </summary>
    public static void PreloadResources(string tag)
    {
        if (string.IsNullOrEmpty(tag))
            return;

        for (int i = 0; i < preparedList.Count; i++)
        {
            if (!string.IsNullOrEmpty(preparedList[i].tag) && preparedList[i].tag == tag)
            {
                preparedList[i].Load();
            }
        }
    }

    public static GameObject InstancePrefab(string oType, object arg = null, GameObject parentObject = null)
    {
        return InstancePrefab(DCResourceProvider.Load<GameObject>(oType), arg,parentObject);
    }

    public static GameObject InstancePrefab(string oType,Vector3 pos,Quaternion rot, object arg = null, GameObject parentObject = null)
    {
        return InstancePrefab(DCResourceProvider.Load<GameObject>(oType), pos, rot, arg, parentObject);
    }

    /// <summary>
    /// Here parentObject is a tag, and FindGameObjectWithTag picks one active object carrying it as
    /// the parent.
    /// </summary>
    public static GameObject InstancePrefab(string oType,  object arg = null, string parentObject = null)
    {
        return InstancePrefab(DCResourceProvider.Load<GameObject>(oType), arg, GameObject.FindGameObjectWithTag(parentObject));
    }

    public static GameObject InstancePrefab(string oType, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
    {
        return InstancePrefab(DCResourceProvider.Load<GameObject>(oType), pos, rot, arg, GameObject.FindGameObjectWithTag(parentObject));
    }

    public static GameObject InstancePrefab(GameObject obj, object arg = null, string parentObject = null)
    {
        return InstancePrefab(obj, arg, GameObject.FindGameObjectWithTag(parentObject));
    }

    public static GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
    {
        return InstancePrefab(obj, pos, rot, arg, GameObject.FindGameObjectWithTag(parentObject));
    }

    /// <summary>
    /// Returns null for a null prefab, which is also what an unknown name leads to.
    /// </summary>
    public static GameObject InstancePrefab(GameObject obj, object arg = null, GameObject parentObject = null)
    {
        if (obj != null)
        {
            GameObject ret = GameObject.Instantiate(obj);
            if (parentObject != null)
                DCUtility.setToChild(ret, parentObject, true);

            // Startup runs after parenting, so the new object already sits under its parent;
            // without arg it is not called at all.
            if (arg != null)
            {
                DCObject dcobj = ret.GetComponent<DCObject>();
                if (dcobj != null)
                    dcobj.Startup(arg);
                else
                    DCDebug.Log("obj has not dcobject");
            }
            return ret;

        }
        return null;
    }

    /// <summary>
    /// Like the overload above, but places the copy at pos and rot and passes them with unit scale
    /// to setToChild.
    /// </summary>
    public static GameObject InstancePrefab(GameObject obj, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
    {
        if (obj != null)
        {
            GameObject ret = GameObject.Instantiate(obj, pos, rot);
            if (parentObject != null)
                DCUtility.setToChild(ret, parentObject, pos, rot, Vector3.one, true);

            if (arg != null)
            {
                DCObject dcobj = ret.GetComponent<DCObject>();
                if (dcobj != null)
                    dcobj.Startup(arg);
                else
                    DCDebug.Log("obj has not dcobject");
            }
            return ret;
        }

        return null;
    }
}
