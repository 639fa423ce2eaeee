// Part of the Unity engine stand-in (working replacement): UnityEngine.Object with null semantics, Instantiate (deep clone), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_Id = ++s_NextId;
        internal string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { var c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public override int GetHashCode() { return m_Id; }
        public override string ToString() { return (name ?? "null") + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (o == null && other != null) return false;
            return Compare(this, o);
        }

        static bool Compare(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.m_Destroyed;
            if (an) return b.m_Destroyed;
            return ReferenceEquals(a, b);
        }

        public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, true, position, rotation); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null && !obj.m_Destroyed) Engine.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if ((object)go == null) return;
            if ((object)go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_KeepOnLoad = true;
        }

        // ---- Find (active objects only) ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { var l = FindAll(typeof(T)); var a = new T[l.Count]; for (int i = 0; i < a.Length; i++) a[i] = (T)l[i]; return a; }
        public static Object FindObjectOfType(Type type) { var l = FindAll(type); return l.Count > 0 ? l[0] : null; }

        static List<Object> FindAll(Type type)
        {
            var result = new List<Object>();
            foreach (var go in Engine.s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        // ---- Cloning ----
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if ((object)srcGo == null)
            {
                // An object that is neither a GameObject nor a Component gets a shallow member
                // copy here, so its lists and other reference fields are shared with the original;
                // Unity's Instantiate copies the object's serialised data into new storage
                // instead.
                var o = (Object)original.MemberwiseClone();
                o.m_Id = ++s_NextId;
                o.m_Name = original.m_Name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Engine.s_Suppress++;
            try
            {
                copy = CloneTree(srcGo, null, map);
                copy.m_Name = srcGo.m_Name + "(Clone)";
                Transform st = srcGo.transform, ct = copy.transform;
                ct.m_LocalScale = st.m_LocalScale;
                ct.m_LocalPosition = place ? position : st.position;
                ct.m_LocalRotation = place ? rotation : st.rotation;
                foreach (var kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
                foreach (var c in copy.GetComponentsInChildren<MonoBehaviour>(true)) Engine.Sync(c);
            }
            finally { Engine.s_Suppress--; }
            Engine.FlushPending();
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_Name, false);
            go.m_Tag = src.m_Tag; go.layer = src.layer; go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            foreach (var c in src.m_Components)
                if (!c.m_Destroyed) map[c] = go.AddComponentInternal(c.GetType());
            Transform st = src.transform, t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if ((object)parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            foreach (var child in st.m_Children.ToArray())
                if (!child.m_Destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == s_EngineAssembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f)) continue;
                    f.SetValue(dst, DeepCopy(f.GetValue(src), map));
                }
            }
        }

        // A game script's field is copied when Unity would serialise it.
#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] flags are what Unity reads
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            // Jagged arrays such as int[][] pass this test, and so do nested lists such as
            // List<List<int>>, so such fields are copied; Unity does not serialise nested
            // containers, so it does not copy them.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.Assembly == s_EngineAssembly) return true;
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsGenericType) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }
#pragma warning restore SYSLIB0050

        static object DeepCopy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object done;
            if (v is Object) return map.TryGetValue(v, out done) ? done : v;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type || v is MemberInfo) return v;
            // The map keeps shared references and cycles, so two fields that point to one plain
            // object still share a single copy; Unity's serialised copy gives each field its own
            // instance.
            if (map.TryGetValue(v, out done)) return done;
            var arr = v as Array;
            if (arr != null)
            {
                if (arr.Rank != 1) { var c = arr.Clone(); map[v] = c; return c; }
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(DeepCopy(arr.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(DeepCopy(e, map));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[DeepCopy(e.Key, map)] = DeepCopy(e.Value, map);
                return nd;
            }
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, DeepCopy(f.GetValue(v), map));
            return copy;
        }
    }
}
