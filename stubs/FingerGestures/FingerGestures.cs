// Replaces the FingerGestures plugin (its static gesture events and SwipeDirection); a working replacement, fed by the host through the Raise* methods.
using System;
using UnityEngine;

/// <summary>
/// The gesture events the game subscribes to. Nothing reads the touch screen here: the host
/// raises the gestures with the public Raise* methods (finger index 0 unless given).
/// Handlers whose component or object has been destroyed are skipped, and an exception in one
/// handler is logged without stopping the others.
/// </summary>
public static class FingerGestures
{
    [Flags]
    public enum SwipeDirection
    {
        None = 0,
        Right = 1 << 0,
        Left = 1 << 1,
        Up = 1 << 2,
        Down = 1 << 3
    }

    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
    public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
    public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerDragMoveEventHandler OnFingerDragMove;
    public static event FingerSwipeEventHandler OnFingerSwipe;
    public static event SwipeEventHandler OnSwipe;

    /// <summary>Speed given to swipes raised without one (pixels per second).</summary>
    public const float DefaultSwipeVelocity = 1500f;

    /// <summary>Length of the finger path of a raised swipe (pixels), for where the finger lifts.</summary>
    public const float SwipeLength = 200f;

    // ---- host-facing raise methods ----

    public static void RaiseFingerDown(Vector2 pos, int fingerIndex = 0)
    {
        Raise(OnFingerDown, h => ((FingerDownEventHandler)h)(fingerIndex, pos));
    }

    public static void RaiseFingerUp(Vector2 pos, float timeHeldDown = 0.1f, int fingerIndex = 0)
    {
        Raise(OnFingerUp, h => ((FingerUpEventHandler)h)(fingerIndex, pos, timeHeldDown));
    }

    /// <summary>A tap: finger down, then finger up at the same place (held 0.1 s).</summary>
    public static void RaiseTap(Vector2 pos, int fingerIndex = 0)
    {
        RaiseFingerDown(pos, fingerIndex);
        RaiseFingerUp(pos, 0.1f, fingerIndex);
    }

    /// <summary>A drag step: OnFingerDragMove with the finger now at pos, moved by delta.</summary>
    public static void RaiseDrag(Vector2 pos, Vector2 delta, int fingerIndex = 0)
    {
        Raise(OnFingerDragMove, h => ((FingerDragMoveEventHandler)h)(fingerIndex, pos, delta));
    }

    /// <summary>
    /// A swipe: finger down at start, then OnFingerSwipe and OnSwipe, then finger up where the
    /// swipe ends (SwipeLength pixels along the direction; screen y grows upward).
    /// </summary>
    public static void RaiseSwipe(SwipeDirection direction, Vector2 start, float velocity = DefaultSwipeVelocity, int fingerIndex = 0)
    {
        RaiseFingerDown(start, fingerIndex);
        Raise(OnFingerSwipe, h => ((FingerSwipeEventHandler)h)(fingerIndex, start, direction, velocity));
        Raise(OnSwipe, h => ((SwipeEventHandler)h)(start, direction, velocity));
        Vector2 end = start;
        if ((direction & SwipeDirection.Right) != 0) end.x += SwipeLength;
        if ((direction & SwipeDirection.Left) != 0) end.x -= SwipeLength;
        if ((direction & SwipeDirection.Up) != 0) end.y += SwipeLength;
        if ((direction & SwipeDirection.Down) != 0) end.y -= SwipeLength;
        RaiseFingerUp(end, velocity > 0f ? SwipeLength / velocity : 0.1f, fingerIndex);
    }

    /// <summary>Drops every subscriber (for a host that resets the engine between runs).</summary>
    public static void ClearHandlers()
    {
        OnFingerDown = null;
        OnFingerUp = null;
        OnFingerDragMove = null;
        OnFingerSwipe = null;
        OnSwipe = null;
    }

    private static void Raise(Delegate handlers, Action<Delegate> call)
    {
        if (handlers == null)
            return;
        foreach (Delegate h in handlers.GetInvocationList())
        {
            if (h.Target is UnityEngine.Object && (UnityEngine.Object)h.Target == null)
                continue; // its component was destroyed
            try
            {
                call(h);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
