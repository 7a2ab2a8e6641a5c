// Stand-in for the Unity engine's audio (UnityEngine.AudioSource, AudioClip): they hold their clip, volume and
// pitch and whether they play, and sound nothing.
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
		public float volume = 1.0f;
		public float pitch = 1.0f;

		/// <summary>
		/// Stays true until Stop, unlike Unity's, which turns false when the clip ends.
		/// </summary>
		public bool isPlaying
		{
			get { return _isPlaying; }
		}

		public void Play()
		{
			_isPlaying = true;
		}

		// after a delay in samples of 44.1 kHz, which a source that sounds nothing does not wait
		public void Play(ulong delay)
		{
			_isPlaying = true;
		}

		public void Stop()
		{
			_isPlaying = false;
		}
	}
}
