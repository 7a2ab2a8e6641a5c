// Stand-in for the Unity engine's scene render settings (UnityEngine.RenderSettings): they hold their
// values and draw nothing.
namespace UnityEngine
{
	public sealed class RenderSettings
	{
		private RenderSettings()
		{
		}

		public static bool fog = false;
	}
}
