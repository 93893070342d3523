using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

// Saved files live under Application.persistentDataPath, written with BinaryFormatter. Each file's
// body is cached so writeCacheFile saves the object the game is holding.
public static class DCFileManager
{
    static Dictionary<string, DCFileData> cache = new Dictionary<string, DCFileData>();

    static string GetPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    public static DCFileData getFileData(string name)
    {
        DCFileData data;
        if (!cache.TryGetValue(name, out data)) cache[name] = data = new DCFileData();
        return data;
    }

    // Reads the saved file into the cache; a fresh T when nothing was saved yet.
    public static T readFileBodyT<T>(string name) where T : new()
    {
        DCFileData data = getFileData(name);
        string path = GetPath(name);
        data.FileBody = File.Exists(path) ? ByteArrayToObject<T>(File.ReadAllBytes(path)) : new T();
        return (T)data.FileBody;
    }

    public static void writeCacheFile(string name)
    {
        File.WriteAllBytes(GetPath(name), ToByteArray(getFileData(name).FileBody));
    }

    public static byte[] ToByteArray(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            new BinaryFormatter().Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    public static T ByteArrayToObject<T>(byte[] bytes)
    {
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            return (T)new BinaryFormatter().Deserialize(ms);
        }
    }
}
