// Stand-in for the Unity engine's Time: the game clock, advanced only by EngineLoop.Step (the stand-in's
// frame driver); realtimeSinceStartup advances with it too, so that runs are repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            timeSinceLevelLoad += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void ResetClock()
        {
            time = 0f;
            deltaTime = 0f;
            timeSinceLevelLoad = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
