// Replaces the iTween plugin (the iTween component, Hash, MoveTo/MoveFrom/MoveBy/ValueTo/FadeFrom/ColorUpdate/FloatUpdate); a working replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As in the real plugin, each tween is an iTween component added to the tweened object. It
/// waits its "delay", runs in its Update over "time" seconds (unscaled with "ignoretimescale"),
/// sends "onupdate" by name (SendMessage) to "onupdatetarget" or its own object every frame,
/// then destroys itself and sends "oncomplete" to "oncompletetarget" or its own object.
/// Defaults as in the plugin: time 1 s, ease easeOutExpo, no delay.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInSine,
        easeOutSine,
        easeOutExpo
    }

    public enum LoopType
    {
        none
    }

    // Live tweens, for the plugin's rule that a new move (or colour) tween replaces a running one
    // of the same kind on the same object.
    private static readonly List<iTween> tweens = new List<iTween>();

    private Hashtable tweenArguments;
    private string type;   // "move", "value", "color"
    private string method; // "to", "by"
    private float time = 1f;
    private float delay;
    private EaseType easeType = EaseType.easeOutExpo;
    private bool useRealTime;
    private bool isRunning;
    private bool disposed;
    private float runningTime;
    private float percentage;
    private Vector3 fromV, toV, lastV;
    private float fromF, toF, valueF;
    private Color fromC, toC;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogWarning("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
            hashTable[args[i]] = args[i + 1];
        return hashTable;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "to");
    }

    /// <summary>Puts the object at the given place at once, then moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        if (target == null) return;
        args = Clean(args);
        Vector3 original = target.transform.position;
        target.transform.position = Target(original, args);
        args["position"] = original;
        args.Remove("x");
        args.Remove("y");
        args.Remove("z");
        Launch(target, args, "move", "to");
    }

    /// <summary>Moves by the given amounts along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "by");
    }

    /// <summary>Tweens a float from "from" to "to"; "onupdate" receives the value each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value", "to");
    }

    /// <summary>Sets the object's alpha to "alpha" at once, then fades back to its colour.</summary>
    public static void FadeFrom(GameObject target, Hashtable args)
    {
        if (target == null) return;
        args = Clean(args);
        Color original;
        if (!GetColor(target, out original))
            return;
        Color start = original;
        if (args.Contains("alpha")) start.a = ToFloat(args["alpha"]);
        SetColor(target, start);
        iTween t = Launch(target, args, "color", "to");
        if (t != null)
            t.toC = original;
    }

    /// <summary>
    /// Called every frame: moves the object's colour toward "color" by a smooth damp over 5% of
    /// "time", as the plugin does (children included).
    /// </summary>
    public static void ColorUpdate(GameObject target, Hashtable args)
    {
        if (target == null) return;
        args = Clean(args);
        for (int i = 0; i < target.transform.childCount; i++)
            ColorUpdate(target.transform.GetChild(i).gameObject, args);
        Color current;
        if (!GetColor(target, out current))
            return;
        Color to = args.Contains("color") ? (Color)args["color"] : current;
        float smooth = (args.Contains("time") ? ToFloat(args["time"]) : 1f) * 0.05f;
        float dt = Time.deltaTime;
        SetColor(target, new Color(SmoothDamp(current.r, to.r, smooth, dt), SmoothDamp(current.g, to.g, smooth, dt),
            SmoothDamp(current.b, to.b, smooth, dt), SmoothDamp(current.a, to.a, smooth, dt)));
    }

    /// <summary>Moves a value toward the target by (difference × speed × Time.deltaTime).</summary>
    public static float FloatUpdate(float currentValue, float targetValue, float speed)
    {
        float diff = targetValue - currentValue;
        currentValue += diff * speed * Time.deltaTime;
        return currentValue;
    }

    private static iTween Launch(GameObject target, Hashtable args, string type, string method)
    {
        if (target == null) return null;
        args = Clean(args);
        iTween t = target.AddComponent<iTween>();
        t.tweenArguments = args;
        t.type = type;
        t.method = method;
        if (args.Contains("time")) t.time = ToFloat(args["time"]);
        if (args.Contains("delay")) t.delay = ToFloat(args["delay"]);
        if (args.Contains("ignoretimescale")) t.useRealTime = (bool)args["ignoretimescale"];
        if (args.Contains("easetype"))
        {
            object e = args["easetype"];
            if (e is EaseType) t.easeType = (EaseType)e;
            else if (e is string) Enum.TryParse((string)e, true, out t.easeType);
        }
        tweens.RemoveAll(x => x == null); // dropped by an engine reset
        tweens.Add(t);
        return t;
    }

    // Keys lower-cased, numbers as floats (ints and doubles are common in the callers).
    private static Hashtable Clean(Hashtable args)
    {
        Hashtable clean = new Hashtable();
        if (args == null) return clean;
        foreach (DictionaryEntry e in args)
        {
            object v = e.Value;
            if (v is int || v is double || v is long) v = Convert.ToSingle(v);
            clean[e.Key is string ? ((string)e.Key).ToLowerInvariant() : e.Key] = v;
        }
        return clean;
    }

    private static float ToFloat(object o)
    {
        return Convert.ToSingle(o);
    }

    private static Vector3 Target(Vector3 current, Hashtable args)
    {
        Vector3 to = current;
        if (args.Contains("position"))
        {
            object p = args["position"];
            if (p is Transform) to = ((Transform)p).position;
            else if (p is Vector3) to = (Vector3)p;
        }
        if (args.Contains("x")) to.x = ToFloat(args["x"]);
        if (args.Contains("y")) to.y = ToFloat(args["y"]);
        if (args.Contains("z")) to.z = ToFloat(args["z"]);
        return to;
    }

    void Update()
    {
        if (disposed) return;
        float dt = useRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!isRunning)
        {
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
            }
            TweenStart();
            if (disposed) return;
        }
        if (percentage < 1f)
        {
            Apply(Ease(easeType, percentage));
            CallBack("onupdate");
            runningTime += dt;
            percentage = time > 0f ? runningTime / time : 1f;
        }
        else
        {
            TweenComplete();
        }
    }

    void OnDestroy()
    {
        disposed = true;
        tweens.Remove(this);
    }

    private void TweenStart()
    {
        ConflictCheck();
        if (disposed) return;
        isRunning = true;
        Transform t = transform;
        switch (type)
        {
            case "move":
                if (method == "by")
                {
                    fromV = Vector3.zero;
                    toV = Target(Vector3.zero, tweenArguments);
                    lastV = Vector3.zero;
                }
                else
                {
                    fromV = t.position;
                    toV = Target(fromV, tweenArguments);
                }
                break;
            case "value":
                fromF = tweenArguments.Contains("from") ? ToFloat(tweenArguments["from"]) : 0f;
                toF = tweenArguments.Contains("to") ? ToFloat(tweenArguments["to"]) : 0f;
                break;
            case "color":
                GetColor(gameObject, out fromC);
                break;
        }
    }

    private void TweenComplete()
    {
        isRunning = false;
        Apply(1f);
        if (type == "value") CallBack("onupdate");
        Dispose();
        CallBack("oncomplete");
    }

    private void Dispose()
    {
        disposed = true;
        tweens.Remove(this);
        Destroy(this);
    }

    private void Apply(float v)
    {
        Transform t = transform;
        switch (type)
        {
            case "move":
                Vector3 p = new Vector3(fromV.x + (toV.x - fromV.x) * v, fromV.y + (toV.y - fromV.y) * v, fromV.z + (toV.z - fromV.z) * v);
                if (method == "by")
                {
                    t.Translate(new Vector3(p.x - lastV.x, p.y - lastV.y, p.z - lastV.z));
                    lastV = p;
                }
                else
                {
                    t.position = p;
                }
                break;
            case "value":
                valueF = fromF + (toF - fromF) * v;
                break;
            case "color":
                SetColor(gameObject, new Color(fromC.r + (toC.r - fromC.r) * v, fromC.g + (toC.g - fromC.g) * v,
                    fromC.b + (toC.b - fromC.b) * v, fromC.a + (toC.a - fromC.a) * v));
                break;
        }
    }

    private void CallBack(string callbackType)
    {
        if (!tweenArguments.Contains(callbackType))
            return;
        string name = tweenArguments[callbackType] as string;
        if (name == null)
        {
            Debug.LogWarning("iTween Error: Callback method references must be passed as a String!");
            return;
        }
        GameObject target = tweenArguments.Contains(callbackType + "target")
            ? tweenArguments[callbackType + "target"] as GameObject
            : gameObject;
        if (target == null)
            return;
        object param = type == "value" && callbackType == "onupdate"
            ? valueF
            : tweenArguments[callbackType + "params"];
        target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
    }

    // A new tween of the same kind and method on the object replaces the running one; an
    // identical one is dropped instead. Value tweens stack.
    private void ConflictCheck()
    {
        if (type == "value") return;
        foreach (iTween item in tweens.ToArray())
        {
            if (item == this || item == null || item.disposed || !item.isRunning) continue;
            if (item.gameObject != gameObject || item.type != type || item.method != method) continue;
            if (SameArguments(item.tweenArguments, tweenArguments))
            {
                Dispose();
                return;
            }
            item.Dispose();
        }
    }

    private static bool SameArguments(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in b)
        {
            if (!a.Contains(e.Key)) return false;
            if ((string)e.Key != "id" && !Equals(a[e.Key], e.Value)) return false;
        }
        return true;
    }

    private static bool GetColor(GameObject go, out Color c)
    {
        Graphic g = go.GetComponent<Graphic>();
        if (g != null) { c = g.color; return true; }
        Renderer r = go.GetComponent<Renderer>();
        if (r != null && r.material != null) { c = r.material.color; return true; }
        c = new Color(1f, 1f, 1f, 1f);
        return false;
    }

    private static void SetColor(GameObject go, Color c)
    {
        Graphic g = go.GetComponent<Graphic>();
        if (g != null) { g.color = c; return; }
        Renderer r = go.GetComponent<Renderer>();
        if (r != null && r.material != null) r.material.color = c;
    }

    private static float SmoothDamp(float current, float target, float smoothTime, float dt)
    {
        // Unity's SmoothDamp with a zero starting velocity, as the plugin calls it each frame.
        smoothTime = Math.Max(0.0001f, smoothTime);
        float omega = 2f / smoothTime;
        float x = omega * dt;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target;
        float temp = omega * change * dt;
        float output = target + (change + temp) * exp;
        if (target - current > 0f == output > target) output = target;
        return output;
    }

    private static float Ease(EaseType type, float x)
    {
        const float PI = (float)Math.PI;
        switch (type)
        {
            case EaseType.easeInQuad: return x * x;
            case EaseType.easeOutQuad: return -x * (x - 2f);
            case EaseType.easeInSine: return 1f - (float)Math.Cos(x * PI / 2f);
            case EaseType.easeOutSine: return (float)Math.Sin(x * PI / 2f);
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * x);
            default: return x;
        }
    }
}
