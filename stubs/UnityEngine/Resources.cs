// Part of the Unity engine stand-in (plain stand-in): Resources.Load gives a blank placeholder of the asked type, named after its path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Resources
    {
        internal static readonly Dictionary<KeyValuePair<string, Type>, Object> s_Cache = new Dictionary<KeyValuePair<string, Type>, Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // The same path and type give the same placeholder, as an asset would be. GameObjects are detached, like prefabs.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = new KeyValuePair<string, Type>(path, systemTypeInstance);
            Object o;
            if (s_Cache.TryGetValue(key, out o) && o) return o;
            try
            {
                if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    var go = new GameObject(path);
                    go.m_InScene = false;
                    Engine.s_Objects.Remove(go);
                    o = systemTypeInstance == typeof(GameObject) ? go : go.AddComponent(systemTypeInstance);
                }
                else
                {
                    o = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    o.name = path;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Resources.Load: no placeholder of type " + systemTypeInstance.Name + " for " + path + ": " + e.Message);
                return null;
            }
            s_Cache[key] = o;
            return o;
        }
    }
}
