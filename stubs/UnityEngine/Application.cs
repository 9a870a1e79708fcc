// Stand-in for the Unity engine's Application (UnityEngine), written from the callers in src/: no browser and no scenes here.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, NaCl, LinuxPlayer }

    public class AsyncOperation
    {
        /// <summary>
        /// Always reports a finished load, whereas Unity reports the real progress of the load.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;
    }

    public static class Application
    {
        private static readonly RuntimePlatform machine = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        static Application() { Engine.OnReset += () => { IsQuitRequested = false; platform = machine; Record(0, ""); }; }

        public static RuntimePlatform platform { get; private set; } = machine;
        public static void SetPlatform(RuntimePlatform p) => platform = p;
        public static bool IsQuitRequested { get; set; }
        public static void Quit() => IsQuitRequested = true;
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
        public static void ExternalEval(string script) => Console.Out.WriteLine("ExternalEval: " + script);
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        public static bool isLoadingLevel => false;
        public static float GetStreamProgressForLevel(int index) => 1f;
        public static float GetStreamProgressForLevel(string name) => 1f;
        private static AsyncOperation Record(int index, string name) { loadedLevel = index; loadedLevelName = name; return new AsyncOperation(); }
        public static void LoadLevel(int index) => Record(index, "");
        /// <summary>
        /// Loading by name sets loadedLevel to -1 and loads no scene, whereas Unity loads the scene
        /// and reports its build index.
        /// </summary>
        public static void LoadLevel(string name) => Record(-1, name);
        public static void LoadLevelAdditive(int index) => Record(index, "");
        public static void LoadLevelAdditive(string name) => Record(-1, name);
        public static AsyncOperation LoadLevelAsync(int index) => Record(index, "");
        public static AsyncOperation LoadLevelAsync(string name) => Record(-1, name);
        public static AsyncOperation LoadLevelAdditiveAsync(int index) => Record(index, "");
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => Record(-1, name);
    }
}
