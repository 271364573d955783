// Stand-in for the Unity engine: game time, which runs at timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float time
        {
            get { return (float)Engine.clock; }
        }
    }
}
