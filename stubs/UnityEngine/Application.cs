// Stand-in for Unity's Application, Time, Screen, SleepTimeout and Network (plain: simulated time,
// fixed 1280x720 screen, paths given to Engine.Reset).
namespace UnityEngine
{

    public static class Application
    {
        public static string streamingAssetsPath { get { return Engine.streamingAssets; } }
        public static string persistentDataPath { get { return Engine.persistentData; } }
        public static string dataPath { get { return System.IO.Path.GetDirectoryName(Engine.resources.TrimEnd('/', '\\')); } }
        public static bool isPlaying { get { return true; } }
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// No scene is loaded: the returned operation only turns done on the next frame, whereas
        /// Unity's LoadLevelAsync loads the named level.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string levelName) { return new AsyncOperation { doneFrame = Time.frameCount + 1 }; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
