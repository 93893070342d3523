// Stand-in for Firebase Realtime Database (Firebase.Database): an in-process tree shared by every client in the process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        /// <summary>
        /// The whole tree lives in process memory, with no server, persistence or sync between
        /// devices, unlike Firebase, where it is held in the cloud database.
        /// </summary>
        internal static Dictionary<string, object> root = new Dictionary<string, object>();
        internal static Dictionary<string, EventHandler<ChildChangedEventArgs>> childChanged = new Dictionary<string, EventHandler<ChildChangedEventArgs>>();

        // Test knob: empties the tree and drops every listener.
        public static void StandInReset()
        {
            root = new Dictionary<string, object>();
            childChanged.Clear();
        }

        public DatabaseReference RootReference { get { return new DatabaseReference(new string[0]); } }

        public DatabaseReference GetReference(string path) { return new DatabaseReference(Split(path)); }

        internal static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static object Get(string[] path)
        {
            object node = root;
            foreach (var key in path)
            {
                var dict = node as Dictionary<string, object>;
                if (dict == null || !dict.TryGetValue(key, out node)) return null;
            }
            return node;
        }

        internal static void Set(string[] path, object value)
        {
            value = Normalize(value);
            if (path.Length == 0) { root = value as Dictionary<string, object> ?? new Dictionary<string, object>(); return; }
            var chain = new List<Dictionary<string, object>> { root };
            for (int i = 0; i < path.Length - 1; i++)
            {
                object next;
                var dict = chain[i].TryGetValue(path[i], out next) ? next as Dictionary<string, object> : null;
                if (dict == null)
                {
                    if (value == null) return;
                    dict = new Dictionary<string, object>();
                    chain[i][path[i]] = dict;
                }
                chain.Add(dict);
            }
            if (value == null) chain[path.Length - 1].Remove(path[path.Length - 1]);
            else chain[path.Length - 1][path[path.Length - 1]] = value;
            // A node left without children no longer exists.
            for (int i = path.Length - 1; i > 0 && chain[i].Count == 0; i--) chain[i - 1].Remove(path[i - 1]);
        }

        static object Normalize(object value)
        {
            var map = value as IDictionary;
            if (map != null)
            {
                var dict = new Dictionary<string, object>();
                foreach (DictionaryEntry e in map)
                {
                    var v = Normalize(e.Value);
                    if (v != null) dict[e.Key.ToString()] = v;
                }
                return dict.Count == 0 ? null : dict;
            }
            if (value is int || value is long || value is short || value is byte || value is uint || value is sbyte || value is ushort) return Convert.ToInt64(value);
            if (value is float || value is double || value is decimal) return Convert.ToDouble(value);
            return value;
        }

        internal static object Copy(object value)
        {
            var dict = value as Dictionary<string, object>;
            return dict == null ? value : dict.ToDictionary(kv => kv.Key, kv => Copy(kv.Value));
        }

        internal static bool Same(object a, object b)
        {
            var da = a as Dictionary<string, object>;
            var db = b as Dictionary<string, object>;
            if (da == null || db == null) return Equals(a, b);
            return da.Count == db.Count && da.All(kv => db.ContainsKey(kv.Key) && Same(kv.Value, db[kv.Key]));
        }
    }

    public class DatabaseReference
    {
        readonly string[] path;

        internal DatabaseReference(string[] path) { this.path = path; }

        string PathKey { get { return string.Join("/", path); } }

        public string Key { get { return path.Length == 0 ? null : path[path.Length - 1]; } }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(path.Concat(FirebaseDatabase.Split(pathString)).ToArray());
        }

        public event EventHandler<ChildChangedEventArgs> ChildChanged
        {
            add
            {
                EventHandler<ChildChangedEventArgs> h;
                FirebaseDatabase.childChanged.TryGetValue(PathKey, out h);
                FirebaseDatabase.childChanged[PathKey] = h + value;
            }
            remove
            {
                EventHandler<ChildChangedEventArgs> h;
                if (FirebaseDatabase.childChanged.TryGetValue(PathKey, out h)) FirebaseDatabase.childChanged[PathKey] = h - value;
            }
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            // This completes at once from the local tree, unlike Firebase, which may wait on a
            // round trip to the server.
            return Task.FromResult(new DataSnapshot(Key, FirebaseDatabase.Copy(FirebaseDatabase.Get(path))));
        }

        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            // Watched nodes are remembered before the write so that each changed child raises ChildChanged afterwards.
            var before = FirebaseDatabase.childChanged.Keys.ToDictionary(k => k, k => FirebaseDatabase.Copy(FirebaseDatabase.Get(FirebaseDatabase.Split(k))));
            foreach (var kv in update) FirebaseDatabase.Set(path.Concat(FirebaseDatabase.Split(kv.Key)).ToArray(), kv.Value);
            foreach (var watched in before)
            {
                var oldNode = watched.Value as Dictionary<string, object>;
                var newNode = FirebaseDatabase.Get(FirebaseDatabase.Split(watched.Key)) as Dictionary<string, object>;
                if (oldNode == null || newNode == null) continue;
                foreach (var child in newNode)
                {
                    if (!oldNode.ContainsKey(child.Key) || FirebaseDatabase.Same(oldNode[child.Key], child.Value)) continue;
                    var listenerPath = watched.Key;
                    var args = new ChildChangedEventArgs(new DataSnapshot(child.Key, FirebaseDatabase.Copy(child.Value)));
                    var sender = new DatabaseReference(FirebaseDatabase.Split(listenerPath));
                    EngineHost.Post(() =>
                    {
                        EventHandler<ChildChangedEventArgs> h;
                        if (FirebaseDatabase.childChanged.TryGetValue(listenerPath, out h) && h != null) h(sender, args);
                    });
                }
            }
            // The task is already complete when returned, whereas in Firebase it completes only
            // once the server accepts the write.
            return Task.CompletedTask;
        }
    }

    public class DataSnapshot
    {
        public string Key { get; }
        public object Value { get; }

        internal DataSnapshot(string key, object value) { Key = key; Value = value; }

        public override string ToString() { return "DataSnapshot { key = " + Key + ", value = " + Value + " }"; }
    }

    public class DatabaseError
    {
        public string Message { get; }
    }

    public class ChildChangedEventArgs : EventArgs
    {
        public DataSnapshot Snapshot { get; }
        public DatabaseError DatabaseError { get; }

        internal ChildChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }
    }
}
