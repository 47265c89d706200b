// Stand-in for UnityEngine's Random: static random numbers, backed by an unseeded System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        // Random float in 0..1, both ends included.
        public static float value
        {
            get { return (float)rng.NextDouble(); }
        }

        // min inclusive, max inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // A random point inside a circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * Mathf.PI);
                float radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        // min inclusive, max exclusive; min when they are equal; swapped when max is below min.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return rng.Next(min, max);
            }
            return max + 1 + rng.Next(0, min - max);
        }
    }
}
