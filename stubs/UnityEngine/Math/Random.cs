// Stand-in for Unity's Random (int Range excludes max, float Range and value include it).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        const int Steps = 1 << 24;

        // uniform in [0, 1], both ends included
        public static float value
        {
            get { lock (rng) return rng.Next(Steps + 1) / (float)Steps; }
        }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // [min, max) when min < max, (max, min] when min > max, min when equal
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            lock (rng)
            {
                if (min < max) return (int)(min + (long)(rng.NextDouble() * ((long)max - min)));
                return (int)(min - (long)(rng.NextDouble() * ((long)min - max)));
            }
        }

        // uniform point inside the circle of radius 1
        public static Vector2 insideUnitCircle
        {
            get
            {
                lock (rng)
                {
                    while (true)
                    {
                        float x = (float)(rng.NextDouble() * 2.0 - 1.0), y = (float)(rng.NextDouble() * 2.0 - 1.0);
                        if (x * x + y * y <= 1f) return new Vector2(x, y);
                    }
                }
            }
        }
    }
}
