// Stand-in for the Unity engine's screen (UnityEngine.Screen) and random numbers (UnityEngine.Random):
// a phone screen's size in pixels; the seed of the random numbers, held.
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

		public static int seed
		{
			get { return _seed; }
			set { _seed = value; }
		}
	}
}
