// Stand-in for Unity's UnityEngine.Time (the engine is not available here).
// The clock of the frame loop: each EngineLoop.Step is one frame of EngineLoop.FrameTime seconds.

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;           // scaled seconds since start (or Reset)
        internal static double s_unscaledTime;
        static float s_timeScale = 1f;

        /// Scaled seconds since the start, at the beginning of this frame.
        public static float time { get { return (float)s_time; } }

        /// Seconds of this frame, scaled by timeScale.
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime { get; set; } = EngineLoop.FrameTime;

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            fixedDeltaTime = EngineLoop.FrameTime;
            frameCount = 0;
        }
    }
}
