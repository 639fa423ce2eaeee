// Part of the Unity engine stand-in (working replacement): Time over simulated frames of 1/60 s game time.
namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get { return Engine.s_InFixed ? Engine.s_FixedDelta : Engine.s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameDt; } }
        public static float time { get { return (float)(Engine.s_InFixed ? Engine.s_FixedTime : Engine.s_Time); } }
        public static float timeScale { get { return Engine.s_TimeScale; } set { Engine.s_TimeScale = value < 0f ? 0f : value; } }
    }
}
