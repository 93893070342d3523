// Stand-in for UnityEngine (engine): Application (Android player), scene loading and SceneManagement.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataFolder;
        /// <summary>
        /// Fixed answers on any host: Android player, not editor, English, LAN reachability.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0.0"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string persistentDataPath
        {
            get { return dataFolder ?? (persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData")); }
            internal set { Directory.CreateDirectory(value); dataFolder = value; PlayerPrefs.Load(); }
        }
        public static bool isLoadingLevel { get { return EngineHost.Loading; } }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.QueueLoad(EngineHost.SceneIndex(name)); }
        /// <summary>
        /// Only logs and sets QuitRequested; Unity closes the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; }
        /// <summary>
        /// Only logs; Unity opens the link.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) { EngineHost.QueueLoad(index); }
    }
}
