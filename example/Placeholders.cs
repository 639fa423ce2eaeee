// Part of the host that plays Unity's part: the one helper that gives every reference a builder left empty a blank placeholder, as missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Placeholders
    {
        const string Holder = "[placeholders]", ScriptHolder = "[placeholder scripts]";

        /// <summary>
        /// Fills the serialized fields (public or [SerializeField]) of the game's MonoBehaviours on these objects, as Unity deserialises a scene:
        /// a null UnityEngine.Object reference gets a blank placeholder of its type, a null array or List an empty one, a null string "".
        /// Runs inside the builder phase, so before any Awake.
        /// </summary>
        public static List<string> Fill(IEnumerable<GameObject> objects)
        {
            var made = new List<string>();
            var queue = new Queue<MonoBehaviour>();
            foreach (var go in objects.ToList())
                if (go != null)
                    foreach (var mb in go.GetComponents<MonoBehaviour>()) if (IsGame(mb)) queue.Enqueue(mb);
            var done = new HashSet<MonoBehaviour>();
            var depth = new Dictionary<MonoBehaviour, int>();
            while (queue.Count > 0)
            {
                var mb = queue.Dequeue();
                if (!done.Add(mb)) continue;
                foreach (var f in SerializedFields(mb.GetType()))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(mb) is object v && !(v is UnityEngine.Object uo && uo == null)) continue;
                    if (ft == typeof(string)) f.SetValue(mb, "");
                    else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
                    {
                        var p = Make(ft, f.Name, mb);
                        if (p == null) continue;
                        f.SetValue(mb, p);
                        made.Add(mb.GetType().Name + "." + f.Name);
                        // a placeholder of a game script has its own references filled too (it stays inactive: it never runs)
                        int d = depth.TryGetValue(mb, out var dd) ? dd : 0;
                        if (p is MonoBehaviour pm && IsGame(pm) && d < 2) { depth[pm] = d + 1; queue.Enqueue(pm); }
                    }
                }
            }
            return made;
        }

        static bool IsGame(MonoBehaviour mb)
        {
            return mb != null && mb.GetType().Assembly != typeof(MonoBehaviour).Assembly;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.Name.Contains("<")) continue; // backing fields of properties
                    yield return f;
                }
        }

        /// <summary>A blank object of type t: GameObjects and components live on a blank object under a holder child of the owner's root.</summary>
        static object Make(Type t, string field, MonoBehaviour owner)
        {
            string name = "[placeholder] " + field;
            if (t == typeof(GameObject)) return Blank(name, owner, false, false);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
                bool script = typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly;
                var go = Blank(name, owner, t == typeof(RectTransform), script);
                if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
                var c = go.GetComponent(t) ?? go.AddComponent(t);
                if (c is Canvas cv) cv.enabled = false; // a blank canvas shows nothing until a script enables it
                return c;
            }
            if (t.IsAbstract || t == typeof(UnityEngine.Object)) return null;
            try
            {
                var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            catch (Exception) { return null; }
        }

        static GameObject Blank(string name, MonoBehaviour owner, bool rect, bool inactiveHolder)
        {
            var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.SetParent(HolderOf(owner, inactiveHolder), false);
            return go;
        }

        /// <summary>The holder sits under the owner's root (under the prefab itself for a prefab), so it lives and dies with it.</summary>
        static Transform HolderOf(MonoBehaviour owner, bool scripts)
        {
            var root = owner.transform;
            while (root.parent != null && root.parent.name != "[prefabs]") root = root.parent;
            string n = scripts ? ScriptHolder : Holder;
            for (int i = 0; i < root.childCount; i++)
                if (root.GetChild(i).name == n) return root.GetChild(i);
            var h = new GameObject(n);
            h.transform.SetParent(root, false);
            if (scripts) h.SetActive(false); // game scripts as placeholders never run
            return h.transform;
        }
    }
}
