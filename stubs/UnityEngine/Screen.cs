// Stands in for UnityEngine.Screen: a portrait phone screen that the host may turn; the orientation and sleep
// settings the game makes are held and change nothing.
namespace UnityEngine
{
    public static class Screen
    {
        // The host sets them when the device turns (its "screen W H" command).
        public static int width { get; set; } = 640;

        public static int height { get; set; } = 1136;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; }

        public static bool autorotateToLandscapeRight { get; set; }

        public static int sleepTimeout { get; set; }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
