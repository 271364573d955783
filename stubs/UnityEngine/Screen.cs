// Stand-in for the Unity engine: the game's window and the monitor it is on.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
