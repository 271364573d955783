// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The int form excludes max; with max not above min it returns min.
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        // The float form includes both ends.
        public static float Range(float min, float max)
        {
            return min + (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }
    }
}
