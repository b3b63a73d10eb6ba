// Stand-in for Unity's UnityEngine.Application, RuntimePlatform and NetworkReachability
// (the engine is not available here). The player is an Android device; scenes (levels) are not
// written, so loading one completes over the next frames and loads nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_persistentDataPath;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// The folder of the program (where the build output and its Resources folder are).
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        /// Env var UNITY_PERSISTENT_DATA_PATH if set, else <program folder>/persistent. Created on first use.
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "persistent");
                    s_persistentDataPath = p.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    Directory.CreateDirectory(s_persistentDataPath);
                }
                return s_persistentDataPath;
            }
        }

        /// The server the game talks to runs on this machine, reached over the local network.
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// The name of the level whose (empty) load completed last.
        public static string loadedLevelName { get; internal set; } = "";

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineLoop.LoadLevel(levelName, true); }

        internal static void Reset()
        {
            s_persistentDataPath = null;
            loadedLevelName = "";
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}
