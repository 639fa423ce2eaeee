// Part of the Unity engine stand-in (working replacement): the host API (Engine) and the player loop: lifecycle, frames, destroys, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static int s_Suppress;
        static readonly List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();

        sealed class SceneInfo { public string name; public int index; public Action build; }
        static readonly List<SceneInfo> s_Scenes = new List<SceneInfo>();
        static string s_PendingLoad;
        internal static string s_SceneName = "";

        /// <summary>
        /// Each Step advances unscaled time by exactly this much, unlike Unity, where frame time
        /// follows the real clock.
        /// </summary>
        internal const float FrameDt = 1f / 60f;
        internal static double s_Time, s_UnscaledTime, s_FixedTime;
        internal static float s_DeltaTime = FrameDt, s_TimeScale = 1f, s_FixedDelta = 0.02f;
        internal static bool s_InFixed;
        internal static int s_Frame;

        internal static string s_DataPath = "";
        static bool s_Quit;

        internal static readonly HashSet<KeyCode> s_KeysQueued = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> s_ButtonsQueued = new HashSet<string>(), s_Buttons = new HashSet<string>();
        static bool s_PointerOverUI, s_PointerOverUISet;

        // ---------------- host API ----------------
        public static event Action<string> SceneLoaded;
        public static event Action<string, LogType> Logged;

        public static string SceneName { get { return s_SceneName; } }
        public static bool QuitRequested { get { return s_Quit; } }
        public static bool PointerOverUI { get { return s_PointerOverUI; } }

        public static void Reset(string dataPath, int seed)
        {
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear(); s_Behaviours.Clear(); s_PendingAwake.Clear(); s_DestroyQueue.Clear();
            Coroutines.Clear();
            s_Suppress = 0; s_PendingLoad = null; s_SceneName = "";
            s_Time = s_UnscaledTime = s_FixedTime = 0; s_DeltaTime = FrameDt; s_TimeScale = 1f; s_FixedDelta = 0.02f; s_InFixed = false; s_Frame = 0;
            s_Quit = false;
            s_KeysQueued.Clear(); s_Keys.Clear(); s_ButtonsQueued.Clear(); s_Buttons.Clear(); s_PointerOverUI = s_PointerOverUISet = false;
            Input.multiTouchEnabled = true;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            s_DataPath = dataPath ?? "";
            if (s_DataPath.Length > 0) System.IO.Directory.CreateDirectory(s_DataPath);
            PlayerPrefs.Load();
            Random.rng = new System.Random(seed);
            Resources.s_Cache.Clear();
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            s_Scenes.RemoveAll(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            s_Scenes.Add(new SceneInfo { name = name, index = buildIndex, build = build });
        }

        public static void LoadScene(string nameOrIndex)
        {
            SceneInfo scene = null;
            int index;
            foreach (var s in s_Scenes)
                if (string.Equals(s.name, nameOrIndex, StringComparison.OrdinalIgnoreCase)) scene = s;
            if (scene == null && int.TryParse(nameOrIndex, out index))
                foreach (var s in s_Scenes) if (s.index == index && index >= 0) scene = s;
            if (scene == null)
            {
                Debug.LogError("Scene '" + nameOrIndex + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            var roots = new List<GameObject>();
            foreach (var go in s_Objects)
                if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && !go.m_KeepOnLoad) roots.Add(go);
            DestroyTrees(roots);
            Compact();
            s_SceneName = scene.name;
            s_Suppress++;
            try { scene.build(); }
            catch (Exception e) { LogException(e); }
            finally { s_Suppress--; }
            FlushPending();
            SceneLoaded?.Invoke(scene.name);
        }

        /// <summary>
        /// OnGUI runs exactly once per Step here with no GUI events, whereas Unity can call it
        /// several times in one frame, once per event.
        /// </summary>
        public static void Step()
        {
            s_Frame++;
            // input of this frame
            s_Keys.Clear(); s_Keys.UnionWith(s_KeysQueued); s_KeysQueued.Clear();
            s_Buttons.Clear(); s_Buttons.UnionWith(s_ButtonsQueued); s_ButtonsQueued.Clear();
            s_PointerOverUISet = false;
            // time
            s_UnscaledTime += FrameDt;
            s_DeltaTime = FrameDt * s_TimeScale;
            s_Time += s_DeltaTime;
            // fixed steps
            while (s_FixedTime + s_FixedDelta <= s_Time + 1e-7)
            {
                RunStarts();
                s_FixedTime += s_FixedDelta;
                s_InFixed = true;
                try
                {
                    RunPhase(Phase.FixedUpdate);
                    try { Physics.Simulate(s_FixedDelta); } catch (Exception e) { LogException(e); }
                }
                finally { s_InFixed = false; }
                Coroutines.Resume(false, true);
            }
            RunStarts();
            RunPhase(Phase.Update);
            Coroutines.Resume(false, false);
            try { Animator.StepAll(s_DeltaTime); } catch (Exception e) { LogException(e); }
            try { Physics.AfterFrame(); } catch (Exception e) { LogException(e); }
            RunPhase(Phase.LateUpdate);
            RunPhase(Phase.OnGUI);
            Coroutines.Resume(true, false);
            ProcessDestroys();
            if (s_PendingLoad != null) { string s = s_PendingLoad; s_PendingLoad = null; LoadScene(s); }
            s_Keys.Clear(); s_Buttons.Clear();
            if (!s_PointerOverUISet) s_PointerOverUI = false;
            Compact();
        }

        public static List<GameObject> AllGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in s_Objects) if (!go.m_Destroyed) l.Add(go);
            return l;
        }

        /// <summary>
        /// A queued key counts only during the next Step and is cleared after it, so unlike Unity
        /// no key stays held across frames.
        /// </summary>
        public static void PressKey(KeyCode key) { s_KeysQueued.Add(key); }
        public static void PressButton(string name) { s_ButtonsQueued.Add(name); }
        // Holds from now until the end of the next frame.
        public static void SetPointerOverUI(bool over) { s_PointerOverUI = over; s_PointerOverUISet = true; }

        // ---------------- internals ----------------
        internal static void RequestQuit() { s_Quit = true; }
        internal static void QueueLoad(string nameOrIndex) { s_PendingLoad = nameOrIndex; }

        internal static void Log(string message, LogType type) { Logged?.Invoke(message, type); }
        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log(e.ToString(), LogType.Exception);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            var go = mb.m_GameObject;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                if (s_Suppress > 0)
                {
                    if (!mb.m_Pending) { mb.m_Pending = true; s_PendingAwake.Add(mb); }
                    return;
                }
                mb.m_Awoken = true;
                Messages.Call(mb, Messages.Of(mb).Awake);
                if (mb.m_Destroyed) return;
                active = go.activeInHierarchy;
            }
            bool want = active && mb.m_Enabled && mb.m_Awoken;
            if (want && !mb.m_EnabledState) { mb.m_EnabledState = true; Messages.Call(mb, Messages.Of(mb).OnEnable); }
            else if (!want && mb.m_EnabledState) { mb.m_EnabledState = false; Messages.Call(mb, Messages.Of(mb).OnDisable); }
            if (!go.activeInHierarchy) Coroutines.Stop(mb, c => true);
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb != null) Sync(mb);
            }
            foreach (var t in go.m_Transform.m_Children.ToArray()) SyncTree(t.m_GameObject);
        }

        internal static void FlushPending()
        {
            if (s_Suppress > 0) return;
            while (s_PendingAwake.Count > 0)
            {
                var list = s_PendingAwake.ToArray();
                s_PendingAwake.Clear();
                foreach (var mb in list) { mb.m_Pending = false; Sync(mb); }
            }
        }

        static void RunStarts()
        {
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                var mb = s_Behaviours[i];
                if (mb.m_Started || mb.m_Destroyed || !mb.m_EnabledState) continue;
                mb.m_Started = true;
                var start = Messages.Of(mb).Start;
                if (start == null) continue;
                var r = Messages.Call(mb, start) as IEnumerator;
                if (r != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Coroutines.Start(mb, r, null);
            }
        }

        enum Phase { FixedUpdate, Update, LateUpdate, OnGUI }

        static void RunPhase(Phase phase)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_EnabledState) continue;
                var m = Messages.Of(mb);
                Messages.Call(mb, phase == Phase.Update ? m.Update : phase == Phase.FixedUpdate ? m.FixedUpdate : phase == Phase.LateUpdate ? m.LateUpdate : m.OnGUI);
            }
        }

        // ---- destroying ----
        internal static void QueueDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, t > 0f ? s_Time + t : double.NegativeInfinity));
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = new List<Object>();
                for (int i = 0; i < s_DestroyQueue.Count; i++)
                    if (s_DestroyQueue[i].Value <= s_Time + 1e-6) { due.Add(s_DestroyQueue[i].Key); s_DestroyQueue.RemoveAt(i--); }
                if (due.Count == 0) return;
                foreach (var o in due) if (!o.m_Destroyed) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if ((object)go != null) { DestroyTrees(new List<GameObject> { go }); return; }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            var c = obj as Component;
            if ((object)c == null) { obj.m_Destroyed = true; return; }
            var mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                if (mb.m_EnabledState) { mb.m_EnabledState = false; Messages.Call(mb, Messages.Of(mb).OnDisable); }
                if (mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, Messages.Of(mb).OnDestroy);
                Coroutines.Stop(mb, x => true);
            }
            c.m_Destroyed = true;
            if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
        }

        // OnDisable for the whole set, then OnDestroy, then the objects are gone.
        static void DestroyTrees(List<GameObject> roots)
        {
            var all = new List<GameObject>();
            foreach (var r in roots) CollectTree(r, all);
            foreach (var go in all)
                foreach (var c in go.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.m_EnabledState && !mb.m_Destroyed) { mb.m_EnabledState = false; Messages.Call(mb, Messages.Of(mb).OnDisable); }
                }
            foreach (var go in all)
                foreach (var c in go.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, Messages.Of(mb).OnDestroy);
                }
            foreach (var go in all)
            {
                foreach (var c in go.m_Components)
                {
                    c.m_Destroyed = true;
                    var mb = c as MonoBehaviour;
                    if ((object)mb != null) Coroutines.Stop(mb, x => true);
                }
                go.m_Destroyed = true;
            }
            foreach (var r in roots)
            {
                var p = r.m_Transform.m_Parent;
                if ((object)p != null) p.m_Children.Remove(r.m_Transform);
            }
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            if (go.m_Destroyed || into.Contains(go)) return;
            into.Add(go);
            foreach (var t in go.m_Transform.m_Children) CollectTree(t.m_GameObject, into);
        }

        static void Compact()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            Coroutines.Compact();
        }

        // ---- messages ----
        internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options, bool broadcast)
        {
            int received = 0;
            var targets = new List<GameObject>();
            if (broadcast) CollectTree(go, targets); else targets.Add(go);
            foreach (var target in targets)
            {
                if (!target.activeInHierarchy) continue;
                foreach (var c in target.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_Destroyed) continue;
                    var m = Messages.FindMethod(mb.GetType(), methodName, value, value != null);
                    if (m == null) continue;
                    received++;
                    try { Messages.Invoke(mb, m, value); }
                    catch (Exception e) { LogException(e); }
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    // Finds and calls a script's messages by name (private ones too), cached per type.
    internal sealed class Messages
    {
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy;

        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_ByName = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Messages Of(MonoBehaviour mb)
        {
            Messages m;
            var t = mb.GetType();
            if (!s_Cache.TryGetValue(t, out m))
            {
                m = new Messages
                {
                    Awake = NoArgs(t, "Awake"), OnEnable = NoArgs(t, "OnEnable"), Start = NoArgs(t, "Start"),
                    Update = NoArgs(t, "Update"), FixedUpdate = NoArgs(t, "FixedUpdate"), LateUpdate = NoArgs(t, "LateUpdate"),
                    OnGUI = NoArgs(t, "OnGUI"), OnDisable = NoArgs(t, "OnDisable"), OnDestroy = NoArgs(t, "OnDestroy"),
                };
                s_Cache[t] = m;
            }
            return m;
        }

        static MethodInfo NoArgs(Type t, string name)
        {
            foreach (var m in Named(t, name)) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        static MethodInfo[] Named(Type t, string name)
        {
            MethodInfo[] found;
            var key = new KeyValuePair<Type, string>(t, name);
            if (s_ByName.TryGetValue(key, out found)) return found;
            var l = new List<MethodInfo>();
            for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
                foreach (var m in b.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition) l.Add(m);
            found = l.ToArray();
            s_ByName[key] = found;
            return found;
        }

        // With a value: a one-parameter method that takes it, else a method without parameters.
        internal static MethodInfo FindMethod(Type t, string name, object value, bool hasValue)
        {
            var ms = Named(t, name);
            if (hasValue || value != null)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            if (!hasValue)
                foreach (var m in ms) { var ps = m.GetParameters(); if (ps.Length == 1 && !ps[0].ParameterType.IsValueType) return m; }
            return null;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            var args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return null;
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Engine.LogException(e); return null; }
        }
    }
}
