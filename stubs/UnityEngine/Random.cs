// Stand-in for Unity's Random: a seedable pseudo-random source (Range(int, int) excludes max, Range(float, float) includes it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)source.NextDouble(); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return source.Next(min, max);
        }
    }
}
