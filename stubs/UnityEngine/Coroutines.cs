// Part of the Unity engine stand-in (working replacement): yield instructions and the coroutine scheduler driven by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal Coroutines.Wait m_Wait;
        internal object m_WaitObj;
        internal int m_Frame;      // frame in which it last yielded
        internal long m_Seq;       // order of its last yield
        internal double m_Until;   // WaitForSeconds: scaled time to reach
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    internal static class Coroutines
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Fixed, Custom, Child }

        internal static readonly List<Coroutine> s_All = new List<Coroutine>();
        static long s_Seq;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = name };
            s_All.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartByName(MonoBehaviour owner, string name, object value, bool hasValue)
        {
            var m = Messages.FindMethod(owner.GetType(), name, hasValue ? value : null, hasValue);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)Messages.Invoke(owner, m, value);
            return e == null ? null : Start(owner, e, name);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_All)
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner) && match(c)) c.m_Done = true;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                bool more;
                try { more = co.m_Routine.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); more = false; }
                if (co.m_Done) return;
                if (!more) { Finish(co); return; }
                object y = co.m_Routine.Current;
                co.m_Frame = Engine.s_Frame;
                co.m_Seq = ++s_Seq;
                co.m_WaitObj = null;
                if (y is WaitForSeconds) { co.m_Wait = Wait.Seconds; co.m_Until = Engine.s_Time + ((WaitForSeconds)y).m_Seconds; return; }
                if (y is WaitForEndOfFrame) { co.m_Wait = Wait.EndOfFrame; return; }
                if (y is WaitForFixedUpdate) { co.m_Wait = Wait.Fixed; return; }
                if (y is CustomYieldInstruction) { co.m_Wait = Wait.Custom; co.m_WaitObj = y; return; }
                var child = y as Coroutine;
                if (child == null && y is IEnumerator) child = Start(co.m_Owner, (IEnumerator)y, null);
                if (child != null)
                {
                    if (child.m_Done) continue;
                    co.m_Wait = Wait.Child; co.m_WaitObj = child; return;
                }
                // Any other yielded value, null included, waits exactly one frame here; Unity
                // waits on some other yield instructions, such as an AsyncOperation, until they
                // complete.
                co.m_Wait = Wait.Frame;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            foreach (var c in s_All.ToArray())
                if (!c.m_Done && c.m_Wait == Wait.Child && c.m_WaitObj == co) { c.m_Wait = Wait.None; Step(c); }
        }

        // Resumes, in start order, the coroutines that yielded before this call and whose wait is over.
        internal static void Resume(bool endOfFrame, bool fixedStep)
        {
            long seq = s_Seq;
            foreach (var co in s_All.ToArray())
            {
                if (co.m_Done || co.m_Seq > seq) continue;
                if (!co.m_Owner || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                bool ready;
                bool later = Engine.s_Frame > co.m_Frame;
                switch (co.m_Wait)
                {
                    case Wait.EndOfFrame: ready = endOfFrame; break;
                    case Wait.Fixed: ready = fixedStep; break;
                    case Wait.Frame: ready = later && !endOfFrame && !fixedStep; break;
                    case Wait.Seconds: ready = later && !endOfFrame && !fixedStep && Engine.s_Time >= co.m_Until - 1e-6; break;
                    case Wait.Child: ready = !endOfFrame && !fixedStep && ((Coroutine)co.m_WaitObj).m_Done; break;
                    case Wait.Custom:
                        if (!later || endOfFrame || fixedStep) { ready = false; break; }
                        try { ready = !((CustomYieldInstruction)co.m_WaitObj).keepWaiting; }
                        catch (Exception e) { Engine.LogException(e); co.m_Done = true; ready = false; }
                        break;
                    default: ready = false; break;
                }
                if (!ready) continue;
                co.m_Wait = Wait.None;
                Step(co);
            }
        }

        internal static void Compact() { s_All.RemoveAll(c => c.m_Done); }
        internal static void Clear() { foreach (var c in s_All) c.m_Done = true; s_All.Clear(); }
    }
}
