// Part of the Unity engine stand-in (working replacement): GameObject with activation, components, messages and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal string m_Tag = "Untagged";
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        internal bool m_InScene = true;

        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool addTransform)
        {
            m_Name = name;
            Engine.s_Objects.Add(this);
            if (addTransform) AddComponentInternal(typeof(Transform));
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any int is kept, whereas Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, whereas Unity throws for a tag that is not defined in its
        /// tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_InScene || m_Destroyed) return false;
                for (var t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Engine.SyncTree(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>
        /// RequireComponent and DisallowMultipleComponent attributes are not honoured here, unlike
        /// Unity, which applies them when adding.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = AddComponentInternal(componentType);
            var mb = c as MonoBehaviour;
            if ((object)mb != null) Engine.Sync(mb);
            return c;
        }

        internal Component AddComponentInternal(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t) && (object)m_Transform != null)
            {
                if (t == typeof(RectTransform) && !(m_Transform is RectTransform)) return ReplaceTransform();
                return m_Transform;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Transform) m_Transform = (Transform)c;
            var mb = c as MonoBehaviour;
            if ((object)mb != null) Engine.s_Behaviours.Add(mb);
            return c;
        }

        Transform ReplaceTransform()
        {
            Transform old = m_Transform;
            var rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var ch in rt.m_Children) ch.m_Parent = rt;
            m_Components[m_Components.IndexOf(old)] = rt;
            old.m_Destroyed = true;
            m_Transform = rt;
            return rt;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { var l = new List<Component>(); Collect(typeof(T), l); return Cast<T>(l); }

        void Collect(Type type, List<Component> into)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add(c);
        }

        static T[] Cast<T>(List<Component> l) { var a = new T[l.Count]; for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i]; return a; }

        // The object it is called on is always searched (active or not); inactive descendants only with includeInactive.
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var l = new List<Component>(); CollectInChildren(type, includeInactive, l, true);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<Component>(); CollectInChildren(typeof(T), includeInactive, l, false); return Cast<T>(l);
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            Collect(type, into);
            foreach (var child in m_Transform.m_Children)
            {
                if (firstOnly && into.Count > 0) return;
                var go = child.m_GameObject;
                if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) continue;
                go.CollectInChildren(type, includeInactive, into, firstOnly);
            }
        }

        /// <summary>
        /// Walks the parent chain without checking whether objects are active, whereas Unity by
        /// default skips components on inactive objects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                var c = t.m_GameObject.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // ---- messages ----
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, options, false); }

        // ---- static lookups (active objects only) ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in Engine.s_Objects)
                    if (go.m_Name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in Engine.s_Objects)
            {
                if (go.m_Name != first || go.m_Destroyed || (rooted && (object)go.m_Transform.m_Parent != null)) continue;
                var t = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
                if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
