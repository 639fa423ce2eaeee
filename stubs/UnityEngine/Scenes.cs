// Part of the Unity engine stand-in (working replacement): Application and SceneManager; loads are queued for the end of the frame (Engine).
namespace UnityEngine
{
    public sealed class Application
    {
        public static void LoadLevel(string name) { Engine.QueueLoad(name); }
        public static void LoadLevel(int index) { Engine.QueueLoad(index.ToString()); }
        public static int loadedLevel { get { return Engine.s_SceneIndex; } }
        public static string loadedLevelName { get { return Engine.s_SceneName; } }
        public static void Quit() { Engine.RequestQuit(); }
        public static string persistentDataPath { get { return Engine.s_DataPath; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        internal int m_Index;
        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_Index; } }
        public bool IsValid() { return m_Name != null; }
    }

    public class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.QueueLoad(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.QueueLoad(sceneBuildIndex.ToString()); }
        public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_SceneName, m_Index = Engine.s_SceneIndex }; }
    }
}
