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
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }

        // Clips are blank, so a played source counts as playing until it is stopped.
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Play(ulong delay) { m_Playing = true; }
        public void PlayDelayed(float delay) { m_Playing = true; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { m_Playing = true; }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;
        public static bool pause { get; set; }
        public static float volume { get { return s_Volume; } set { s_Volume = value; } }
    }
}
