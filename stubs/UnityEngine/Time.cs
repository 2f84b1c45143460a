// Stand-in for Unity's engine (UnityEngine): simulated time, a fixed frame of 0.02 s scaled by timeScale, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Frame = 0.02f;

        public static float time { get; private set; }

        // Whether game time has come to t (within float rounding of the summed frames).
        internal static bool Reached(float t) => t <= time + 1e-5f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime => Frame;
        public static float fixedDeltaTime { get; set; } = Frame;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            fixedDeltaTime = Frame;
            timeScale = 1f;
            realtimeSinceStartup = 0f;
        }

        internal static void Advance()
        {
            deltaTime = Frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Frame;
        }
    }
}
