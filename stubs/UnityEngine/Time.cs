// Stand-in for the Unity engine's Time (UnityEngine): frames of Engine.FrameTime, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; } = Engine.FrameTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)now;
        /// <summary>
        /// Advances by a fixed Engine.FrameTime each frame here, not with the wall clock as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }

        internal static void Step()
        {
            frameCount++;
            deltaTime = Engine.FrameTime * timeScale;
            now += deltaTime;
            real += Engine.FrameTime;
        }

        internal static void Reset()
        {
            now = real = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = Engine.FrameTime;
        }
    }
}
