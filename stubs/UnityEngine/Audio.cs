// Part of the Unity engine stand-in: audio (plain stand-in: sources keep their state and play nothing).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float time { get; set; }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;
        public static bool pause { get; set; }
        public static float volume { get { return s_Volume; } set { s_Volume = value; } }
    }
}
