// Stand-in for UnityEngine (engine): GameObject with active state, tags, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelfField = true, keepOnLoad, isAsset;
        /// <summary>
        /// Any string can be stored as the tag in this stub; Unity throws when a tag that is not
        /// defined in the project's tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// This plain field takes any int; Unity logs an error and does not apply a layer outside 0
        /// to 31.
        /// </summary>
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            EngineHost.NewComponent(this, typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } internal set { activeSelfField = value; } }
        public bool activeInHierarchy { get { return ActiveChain && !transform.root.gameObject.isAsset; } }
        internal bool ActiveChain { get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.ActiveChain); } }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineHost.Activate(this);
            else if (was && !now) EngineHost.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var old = transform;
                var rtf = (RectTransform)EngineHost.NewComponent(this, type);
                comps.RemoveAt(comps.Count - 1); comps[0] = rtf;
                rtf.ReplaceOf(old);
                return rtf;
            }
            if (type == typeof(Transform)) return transform;
            var c = EngineHost.NewComponent(this, type);
            if (activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> r)
        {
            if (!inactive && !go.ActiveChain) return;
            r.AddRange(go.GetComponents<T>());
            foreach (Transform c in go.transform) Collect(c.gameObject, inactive, r);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.ActiveChain)
                {
                    var c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        internal bool Deliver(string methodName, object value)
        {
            bool got = false;
            foreach (var c in comps.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                var m = EngineHost.Method(c.GetType(), methodName, true);
                if (m == null) continue;
                got = true;
                var ps = m.GetParameters();
                object arg = value ?? (ps.Length == 1 && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
                EngineHost.Invoke(m, c, ps.Length == 0 ? null : new[] { arg });
            }
            return got;
        }

        public static GameObject Find(string name)
        {
            var live = EngineHost.objects.Where(g => g.activeInHierarchy);
            if (!name.Contains("/")) return live.FirstOrDefault(g => g.name == name);
            var path = name.TrimStart('/');
            int i = path.IndexOf('/');
            foreach (var g in live)
                if (g.transform.parent == null && g.name == (i < 0 ? path : path.Substring(0, i)))
                {
                    var t = i < 0 ? g.transform : g.transform.Find(path.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined only yields no match in this stub (an empty array, or null
        /// from the single-object finders), unlike Unity, which throws for a tag not in the
        /// project's tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }
}
