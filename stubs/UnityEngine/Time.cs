// Stand-in for the Unity engine: the speed of game time.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
    }
}
