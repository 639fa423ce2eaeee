// Part of the Unity engine stand-in (working replacement): Application and SceneManager; loads are queued for the end of the frame (Engine).
namespace UnityEngine
{
    public sealed class Application
    {
        public static void LoadLevel(string name) { Engine.QueueLoad(name); }
        public static void LoadLevel(int index) { Engine.QueueLoad(index.ToString()); }
        public static void Quit() { Engine.RequestQuit(); }
        public static string persistentDataPath { get { return Engine.s_DataPath; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.QueueLoad(sceneName); }
    }
}
