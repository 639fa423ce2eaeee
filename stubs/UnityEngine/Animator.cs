// Part of the Unity engine stand-in: Animator and clips (working, plain: parameters, current state and time; clips are blank placeholders the host may give a length and animation events, fired by SendMessage as the clip plays).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Motion : Object
    {
        protected Motion() { }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public sealed class AnimationClip : Motion
    {
        internal float m_Length = 1f;
        internal bool m_Loop;
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length { get { return m_Length; } }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
            m_Events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    // The state machine of the absent controller asset: state name -> placeholder clip, plus the host's transitions.
    public class RuntimeAnimatorController : Object
    {
        internal sealed class Transition { public string from, parameter, to; }

        internal Dictionary<string, AnimationClip> m_States = new Dictionary<string, AnimationClip>();
        internal List<Transition> m_Transitions = new List<Transition>();

        protected internal RuntimeAnimatorController() { }

        public AnimationClip[] animationClips
        {
            get
            {
                List<AnimationClip> clips = new List<AnimationClip>();
                foreach (AnimationClip c in m_States.Values) if (!clips.Contains(c)) clips.Add(c);
                return clips.ToArray();
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;

        public bool IsName(string name) { return m_Name != null && Animator.ShortName(name) == m_Name; }
        public float normalizedTime { get { return m_NormalizedTime; } }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
    }

    public class Animator : Behaviour
    {
        private string m_State;
        private float m_Time;          // seconds into the current state's clip
        private int m_Serial;          // counts state changes
        private Dictionary<string, float> m_Params = new Dictionary<string, float>();
        private HashSet<string> m_Triggers = new HashSet<string>();
        private RuntimeAnimatorController m_Controller;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { if (m_Controller == null) m_Controller = new RuntimeAnimatorController(); return m_Controller; }
            set { m_Controller = value; }
        }

        // ---- host API: placeholders for the absent controller and clips ----

        /// <summary>Gives state <paramref name="state"/> a blank clip named after it, of <paramref name="length"/> seconds (not looping), with animation events (time in seconds, method name) sent by SendMessage to this GameObject as the clip plays.</summary>
        public AnimationClip AddClip(string state, float length, params (float time, string function)[] events)
        {
            return AddClip(state, state, length, false, events);
        }

        /// <summary>As above, with the clip's own name (as GetCurrentAnimatorClipInfo and animationClips report it) and looping (events then fire every cycle).</summary>
        public AnimationClip AddClip(string state, string clipName, float length, bool loop, params (float time, string function)[] events)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = clipName;
            clip.m_Length = length;
            clip.m_Loop = loop;
            foreach ((float time, string function) e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
            runtimeAnimatorController.m_States[ShortName(state)] = clip;
            return clip;
        }

        /// <summary>A transition of the absent controller: from <paramref name="fromState"/> (null: any state) to <paramref name="toState"/>
        /// when bool/trigger/number <paramref name="parameter"/> is set (true or non-zero; a trigger is consumed),
        /// or, with <paramref name="parameter"/> null, when the from-state's clip has played to its end.</summary>
        public void AddTransition(string fromState, string parameter, string toState)
        {
            runtimeAnimatorController.m_Transitions.Add(new RuntimeAnimatorController.Transition
            {
                from = fromState == null ? null : ShortName(fromState), parameter = parameter, to = ShortName(toState)
            });
        }

        // ---- Unity API ----

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        // Without a normalized time, playing the current state again does not restart it (as in Unity).
        public void Play(string stateName, int layer, float normalizedTime)
        {
            string s = ShortName(stateName);
            bool restart = !float.IsNegativeInfinity(normalizedTime);
            if (s == m_State && !restart) return;
            m_State = s;
            m_Serial++;
            m_Time = restart ? normalizedTime * StateLength() : 0f;
        }

        public void SetBool(string name, bool value) { m_Params[name] = value ? 1f : 0f; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { float v; return m_Params.TryGetValue(name, out v) ? v : 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = StateLength();
            return new AnimatorStateInfo
            {
                m_Name = m_State,
                m_NormalizedTime = len > 0f ? m_Time / len : 0f
            };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = CurrentClip();
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = clip } };
        }

        // ---- player loop ----

        // Advances every enabled Animator on an active object by deltaTime * speed, firing the clips' events.
        internal static void StepAll(float deltaTime)
        {
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
                if (a != null && a.isActiveAndEnabled) a.Step(deltaTime);
        }

        private void Step(float deltaTime)
        {
            TakeTransition(false);
            if (m_State == null) return;
            AnimationClip clip = CurrentClip();
            float prev = m_Time;
            m_Time += deltaTime * Mathf.Max(0f, speed);
            if (clip != null && clip.m_Events.Count > 0 && clip.m_Length > 0f && !FireEvents(clip, prev, m_Time)) return;
            TakeTransition(true);
        }

        // Fires the events whose time falls in [prev, now); stops when an event changes the state or disables this Animator.
        private bool FireEvents(AnimationClip clip, float prev, float now)
        {
            int serial = m_Serial;
            float len = clip.m_Length;
            int first = clip.m_Loop ? Mathf.FloorToInt(prev / len) : 0, last = clip.m_Loop ? Mathf.FloorToInt(now / len) : 0;
            AnimationEvent[] evs = clip.m_Events.ToArray();
            for (int k = first; k <= last; k++)
            {
                foreach (AnimationEvent e in evs)
                {
                    float t = k * len + e.time;
                    if (t < prev || t >= now || string.IsNullOrEmpty(e.functionName)) continue;
                    gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
                    if (this == null || m_Serial != serial || !isActiveAndEnabled) return false;
                }
            }
            return true;
        }

        private void TakeTransition(bool atEnd)
        {
            foreach (RuntimeAnimatorController.Transition t in runtimeAnimatorController.m_Transitions)
            {
                if (t.from != null && t.from != m_State) continue;
                if (t.parameter == null)
                {
                    if (!atEnd || m_State == null || t.from == null) continue;
                    AnimationClip clip = CurrentClip();
                    if ((clip != null && clip.m_Loop) || m_Time < StateLength()) continue;
                }
                else
                {
                    if (GetFloat(t.parameter) == 0f || t.to == m_State) continue;
                    if (m_Triggers.Remove(t.parameter)) m_Params[t.parameter] = 0f;
                }
                Play(t.to, -1, 0f);
                return;
            }
        }

        private AnimationClip CurrentClip()
        {
            AnimationClip clip;
            return m_State != null && m_Controller != null && m_Controller.m_States.TryGetValue(m_State, out clip) ? clip : null;
        }

        // A state without a clip lasts 1 s.
        private float StateLength()
        {
            AnimationClip clip = CurrentClip();
            return clip != null ? clip.m_Length : 1f;
        }

        internal static string ShortName(string name)
        {
            if (name == null) return null;
            return name.StartsWith("Base Layer.") ? name.Substring("Base Layer.".Length) : name;
        }
    }
}
