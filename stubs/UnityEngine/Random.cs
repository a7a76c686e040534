// Stand-in for Unity's UnityEngine.Random: Range (min inclusive; int max exclusive) and insideUnitCircle.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random();

        /// <summary>
        /// Never gives max here, as NextDouble stays below 1; Unity's float Range can.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)_rng.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : _rng.Next(min, max);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = _rng.NextDouble() * Math.PI * 2;
                double radius = Math.Sqrt(_rng.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
