// Stand-in for the Unity engine's audio (UnityEngine.AudioSource, AudioClip): they hold their clip and
// whether they play, and sound nothing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		protected AudioClip()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		private bool _isPlaying;

		public AudioClip clip;

		public bool isPlaying
		{
			get { return _isPlaying; }
		}

		public void Play()
		{
			_isPlaying = true;
		}

		public void Stop()
		{
			_isPlaying = false;
		}
	}
}
