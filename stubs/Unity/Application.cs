// Stand-in for the Unity engine: Debug, Application and SceneManager. print and Debug.Log write to stdout;
// LoadScene records the scene asked for, and the start acts on it.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    public static class Application
    {
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        public static int targetFrameRate;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The last scene asked for, by name or build index; null when none since the last take.</summary>
        public static string requested;
        public static void LoadScene(string sceneName) => requested = sceneName;
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex.ToString();
        public static string current = "";
    }
}
