// Stands in for UnityEngine.Time: frame time fed by PlayerLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        // Fed by the frame loop like time, so timeouts follow the frames the host runs.
        public static float realtimeSinceStartup
        {
            get { return time; }
        }

        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
            frameCount = 0;
        }
    }
}
