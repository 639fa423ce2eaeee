// Replaces the LeanTween plugin (LeanTween, LTDescr, LeanTweenType); a working replacement.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    notUsed,
    linear,
    easeOutQuad,
    easeOutQuart,
    easeInSine,
    easeOutSine,
    easeInOutExpo,
    easeOutBounce,
    easeOutBack,
    easeOutElastic,
    easeInOutElastic,
    easeSpring
}

/// <summary>
/// As in the real plugin, LeanTween is also the component that runs the tweens: it sits on a
/// hidden "~LeanTween" object (kept across scene loads, made again if an engine reset dropped
/// it) whose Update advances every tween by Time.deltaTime, or Time.unscaledDeltaTime for tweens
/// that ignore the time scale.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static LeanTween runner;
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Push(new LTDescr(LTDescr.Kind.Scale, gameObject, time) { to = to });
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Push(new LTDescr(LTDescr.Kind.Move, gameObject, time) { to = to });
    }

    /// <summary>Moves toward the transform's position, following it if it moves meanwhile.</summary>
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.Move, gameObject, time);
        d.toTrans = to;
        if (to != null) d.to = to.position;
        return Push(d);
    }

    /// <summary>Turns the euler angles to the given ones, each axis the short way round.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return Push(new LTDescr(LTDescr.Kind.Rotate, gameObject, time) { to = to });
    }

    /// <summary>Turns by the given degrees about a local axis.</summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        return Push(new LTDescr(LTDescr.Kind.RotateAround, gameObject, time) { axis = axis, amount = add });
    }

    private static LTDescr Push(LTDescr d)
    {
        EnsureRunner();
        tweens.Add(d);
        return d;
    }

    private static void EnsureRunner()
    {
        // A runner dropped by an engine reset compares equal to null; its tweens went with it.
        if (runner == null)
        {
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
    }

    void Update()
    {
        if (runner != this)
            return;
        float dt = Time.deltaTime;
        float udt = Time.unscaledDeltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.Step(d.useEstimatedTime ? udt : dt))
            {
                tweens.Remove(d);
                d.Complete();
            }
        }
    }
}

/// <summary>One tween, set up by the chained setters.</summary>
public class LTDescr
{
    internal enum Kind { Scale, Move, Rotate, RotateAround }

    /// <summary>Seconds to wait before the tween starts (assignable after creation).</summary>
    public float delay;

    internal Kind kind;
    internal GameObject target;
    internal float time;
    internal float passed;
    internal bool started;
    internal LeanTweenType tweenType = LeanTweenType.linear;
    internal bool useEstimatedTime;
    internal int loopCount;
    internal Action onComplete;
    internal Vector3 from, to, axis;
    internal Transform toTrans;
    internal float amount, lastAmount;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        this.kind = kind;
        this.target = target;
        this.time = time;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        useEstimatedTime = useUnScaledTime;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>Plays the tween this many times in all, restarting from its start; -1 forever.</summary>
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Advances the tween; false once it is over (or its object is gone).</summary>
    internal bool Step(float dt)
    {
        if (target == null)
            return false;
        if (delay > 0f)
        {
            delay -= dt;
            return true;
        }
        Transform t = target.transform;
        if (!started)
        {
            started = true;
            from = kind == Kind.Scale ? t.localScale : kind == Kind.Move ? t.position : t.eulerAngles;
            if (kind == Kind.Rotate)
                to = new Vector3(ClosestRot(from.x, to.x), ClosestRot(from.y, to.y), ClosestRot(from.z, to.z));
            lastAmount = 0f;
        }
        passed += dt;
        bool end = time <= 0f || passed >= time;
        float v = end ? 1f : Ease(tweenType, passed / time);
        Apply(t, v);
        if (!end)
            return true;
        if (loopCount < 0 || loopCount > 1)
        {
            if (loopCount > 1) loopCount--;
            passed = 0f;
            Apply(t, 0f);
            return true;
        }
        return false;
    }

    internal void Complete()
    {
        if (onComplete != null && target != null)
            onComplete();
    }

    private void Apply(Transform t, float v)
    {
        switch (kind)
        {
            case Kind.Scale:
                t.localScale = Lerp(from, to, v);
                break;
            case Kind.Move:
                if (toTrans != null) to = toTrans.position;
                t.position = Lerp(from, to, v);
                break;
            case Kind.Rotate:
                t.eulerAngles = Lerp(from, to, v);
                break;
            case Kind.RotateAround:
                float now = amount * v;
                t.Rotate(axis, now - lastAmount);
                lastAmount = now;
                break;
        }
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float v)
    {
        // Unclamped, so back/elastic/spring curves overshoot as they do in the plugin.
        return new Vector3(a.x + (b.x - a.x) * v, a.y + (b.y - a.y) * v, a.z + (b.z - a.z) * v);
    }

    private static float ClosestRot(float from, float to)
    {
        float minusWhole = 0f - (360f - to);
        float plusWhole = 360f + to;
        float toDiffAbs = Math.Abs(to - from);
        float minusDiff = Math.Abs(minusWhole - from);
        float plusDiff = Math.Abs(plusWhole - from);
        if (toDiffAbs < minusDiff && toDiffAbs < plusDiff) return to;
        if (minusDiff < plusDiff) return minusWhole;
        return plusWhole;
    }

    /// <summary>The eased fraction of the way (0 at the start, 1 at the end).</summary>
    internal static float Ease(LeanTweenType type, float x)
    {
        const float PI = (float)Math.PI;
        switch (type)
        {
            case LeanTweenType.easeOutQuad:
                return -x * (x - 2f);
            case LeanTweenType.easeOutQuart:
                x -= 1f;
                return -(x * x * x * x - 1f);
            case LeanTweenType.easeInSine:
                return 1f - (float)Math.Cos(x * PI / 2f);
            case LeanTweenType.easeOutSine:
                return (float)Math.Sin(x * PI / 2f);
            case LeanTweenType.easeInOutExpo:
                if (x <= 0f) return 0f;
                if (x >= 1f) return 1f;
                x *= 2f;
                if (x < 1f) return 0.5f * (float)Math.Pow(2, 10 * (x - 1f));
                x -= 1f;
                return 0.5f * (2f - (float)Math.Pow(2, -10 * x));
            case LeanTweenType.easeOutBounce:
                return Bounce(x);
            case LeanTweenType.easeOutBack:
            {
                const float s = 1.70158f;
                x -= 1f;
                return x * x * ((s + 1f) * x + s) + 1f;
            }
            case LeanTweenType.easeOutElastic:
            {
                if (x <= 0f) return 0f;
                if (x >= 1f) return 1f;
                const float p = 0.3f, s = p / 4f;
                return (float)Math.Pow(2, -10 * x) * (float)Math.Sin((x - s) * (2f * PI) / p) + 1f;
            }
            case LeanTweenType.easeInOutElastic:
            {
                if (x <= 0f) return 0f;
                if (x >= 1f) return 1f;
                const float p = 0.3f * 1.5f, s = p / 4f;
                x = x * 2f - 1f;
                if (x < 0f)
                    return -0.5f * (float)Math.Pow(2, 10 * x) * (float)Math.Sin((x - s) * (2f * PI) / p);
                return (float)Math.Pow(2, -10 * x) * (float)Math.Sin((x - s) * (2f * PI) / p) * 0.5f + 1f;
            }
            case LeanTweenType.easeSpring:
                x = Math.Max(0f, Math.Min(1f, x));
                return ((float)Math.Sin(x * PI * (0.2f + 2.5f * x * x * x)) * (float)Math.Pow(1f - x, 2.2f) + x) * (1f + 1.2f * (1f - x));
            default:
                return x;
        }
    }

    private static float Bounce(float x)
    {
        if (x < 1f / 2.75f) return 7.5625f * x * x;
        if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
        if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
        x -= 2.625f / 2.75f;
        return 7.5625f * x * x + 0.984375f;
    }
}
