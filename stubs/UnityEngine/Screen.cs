// Stand-in for the Unity engine's screen (UnityEngine.Screen) and random numbers (UnityEngine.Random):
// a phone screen's size in pixels; random numbers from the seed (the same run again after a seed is set).
namespace UnityEngine
{
	public sealed class Screen
	{
		private Screen()
		{
		}

		public static int width
		{
			get { return 800; }
		}

		public static int height
		{
			get { return 480; }
		}
	}

	public sealed class Random
	{
		private static int _seed;

		private Random()
		{
		}

		private static System.Random _random = new System.Random(0);

		// setting the seed starts the same numbers again
		public static int seed
		{
			get { return _seed; }
			set { _seed = value; _random = new System.Random(value); }
		}

		// min to max, both in
		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		// min in, max out
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}
}
