// Part of the Unity engine stand-in: audio (plain stand-in: sources keep their volume and play nothing).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public void Play() { }
        public void Stop() { }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;
        public static bool pause { get; set; }
        public static float volume { get { return s_Volume; } set { s_Volume = value; } }
    }
}
