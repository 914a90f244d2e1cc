// Stand-in for UnityEngine.Time: the clock of the stand-in frame loop (frames of 1/60 s, fixed steps of 0.02 s).
namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta, scale = 1;

        /// <summary>The scaled length of this frame; fixedDeltaTime inside FixedUpdate.</summary>
        public static float deltaTime => StubEngine.InFixed ? fixedDeltaTime : frameDelta;
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }

        internal static void Reset()
        {
            scale = 1;
            fixedDeltaTime = 0.02f;
            time = timeSinceLevelLoad = 0;
            frameDelta = 1f / 60;
            frameCount = 0;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            frameDelta = dt * scale;
            time += frameDelta;
            timeSinceLevelLoad += frameDelta;
        }
    }
}
