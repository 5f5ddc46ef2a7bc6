// Stand-in for UnityEngine.Time, written for this project: a fixed frame time advanced by Host.Frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Length of one frame of the loop, in seconds (the loop runs one fixed step per frame).</summary>
        public const float FrameLength = 0.02f;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get { return FrameLength * timeScale; } set { } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        static float _levelLoadTime;

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameLength;
            deltaTime = FrameLength * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
        internal static void LevelLoaded() { _levelLoadTime = time; }
        internal static void ResetClock()
        {
            frameCount = 0; time = 0f; unscaledTime = 0f; deltaTime = 0f; unscaledDeltaTime = 0f; timeScale = 1f; _levelLoadTime = 0f;
        }
    }
}
