// Stand-in for the Unity engine's Screen (UnityEngine), written from the callers in src/: a 1024x768 window unless set.
namespace UnityEngine
{
    public static class Screen
    {
        static Screen() { Engine.OnReset += () => SetResolution(1024, 768, false); }

        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }
}
