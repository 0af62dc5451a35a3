// Stand-in for Unity's Random: a seedable, repeatable source on System.Random (seed 0).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random(0);

		// min..max, both included.
		public static float Range(float min, float max) => min + (max - min) * (float)_random.NextDouble();

		// min..max-1; min when max <= min.
		public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;

		public static Vector3 onUnitSphere
		{
			get
			{
				// Uniform on the sphere: z uniform in -1..1, angle uniform around it.
				double z = _random.NextDouble() * 2.0 - 1.0;
				double phi = _random.NextDouble() * 2.0 * Math.PI;
				double r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double r = Math.Sqrt(_random.NextDouble());
				double phi = _random.NextDouble() * 2.0 * Math.PI;
				return new Vector2((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)));
			}
		}
	}
}
