/*
 * Caches Resources.Load results by path, and for each tag records the paths first loaded under it,
 * so a whole tag set can later be dropped from the cache at once. Load fills the cache,
 * LoadTemporary reuses it without adding to it, and Unload and UnloadTagSet only remove dictionary
 * entries.
 */
using System.Collections.Generic; 
using UnityEngine;

public static class DCResources
{
    public static Dictionary<string, Object> cache;
    public static Dictionary<string, List<string>> tagCache;

    public static T Load<T>(string path,string tag = null) where T : Object
    {
       if (cache == null)
            cache = new Dictionary<string, Object>();

        if (tagCache == null)
            tagCache = new Dictionary<string, List<string>>();

        if (!cache.ContainsKey(path))
        {
            // A missing asset is cached as null, so later loads of that path return null without
            // trying again.
            cache[path] = Resources.Load<T>(path);

            // The tag is recorded only on the first load of a path; a path first loaded untagged
            // never joins a tag later.
            if(!string.IsNullOrEmpty(tag))
            {
                if (!tagCache.ContainsKey(tag))
                    tagCache[tag] = new List<string>();

                tagCache[tag].Add(path);
            }
        }

        // If the path was cached as another type, this cast throws InvalidCastException.
        return (T)cache[path];
    }

    public static T LoadTemporary<T>(string path) where T : Object
    {
        if (cache == null)
            cache = new Dictionary<string, Object>();

        if (tagCache == null)
            tagCache = new Dictionary<string, List<string>>();

        if (!cache.ContainsKey(path))
        {
            return Resources.Load<T>(path);
        }

        return (T)cache[path];
    }

    public static void Unload(string path,bool removeInTagSetToo = false)
    {
        if (cache == null)
            cache = new Dictionary<string, Object>();

        if (tagCache == null)
            tagCache = new Dictionary<string, List<string>>();

        if (cache.ContainsKey(path))
            cache.Remove(path);

        if(removeInTagSetToo)
        {
            foreach (var pair in tagCache)
            {
                if (pair.Value == null)
                    continue;

                // Walking backwards keeps RemoveAt from skipping the element that slides into
                // index i.
                for (int i = pair.Value.Count - 1; i >= 0; i--)
                {
                    if (pair.Value[i] == path)
                        pair.Value.RemoveAt(i);
                }
            }
        }
    }

    public static void UnloadTagSet(string tag)
    {
        if (cache == null)
            cache = new Dictionary<string, Object>();

        if (tagCache == null)
            tagCache = new Dictionary<string, List<string>>();

        if (!tagCache.ContainsKey(tag) || tagCache[tag] == null)
            return;

        for (int i = 0; i < tagCache[tag].Count; i++)
        {
            if (cache.ContainsKey(tagCache[tag][i]))
                cache.Remove(tagCache[tag][i]);
        }

        // The tag's key stays in tagCache with an empty list.
        tagCache[tag].Clear();
    }
  
}
