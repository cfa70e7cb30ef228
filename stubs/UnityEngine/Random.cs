// Stand-in for the Unity engine's Random: Range (int: the upper bound excluded; float: both bounds
// included) and insideUnitCircle, from a generator seeded at start-up.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // min <= result < max; with max below min, max < result <= min; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return min + (int)(generator.NextDouble() * ((long)max - min));
            }
            if (min > max)
            {
                return min - (int)(generator.NextDouble() * ((long)min - max));
            }
            return min;
        }

        // min <= result <= max.
        public static float Range(float min, float max)
        {
            float t = (float)(generator.Next(0, 16777217) / 16777216.0);
            return min + (max - min) * t;
        }

        // A point chosen evenly within the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = generator.NextDouble() * 2.0 * System.Math.PI;
                double radius = System.Math.Sqrt(generator.NextDouble());
                return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
            }
        }
    }
}
