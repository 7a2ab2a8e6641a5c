using UnityEngine;

// the game's sounds: a one-shot sound at a point in the stage plays from an object of its own there
// (SoundOneShot, with its AudioSource) that goes when the sound is over
public class AudioManager
{
	/// <summary>
	/// Clips longer than this are cut off, because the object is destroyed after the delay plus
	/// this time.
	/// </summary>
	private const float ONE_SHOT_LIFE_TIME = 2.0f;

	private static AudioManager _instance = null;
	/// <summary>
	/// A plain class, not a component, so it is created on first use and needs no object in the
	/// scene.
	/// </summary>
	public static AudioManager Instance
	{
		get {
			if (null == _instance)
				_instance = new AudioManager();
			return _instance;
		}
	}

	public void Play3DSound(AudioClip clip, Vector3 position, float volumeScale, float pitch, float delay)
	{
		if (null == clip)
			return;

		GameObject go = new GameObject("SoundOneShot");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volumeScale;
		source.pitch = pitch;
		source.Play((ulong)(delay * 44100));	// the delay in samples of 44.1 kHz
		// For example, a delay of 0.5 s keeps the object alive for 2.5 s.
		Object.Destroy(go, delay + ONE_SHOT_LIFE_TIME);
	}

	// every sound that plays stops (the game goes away)
	public void Pause()
	{
		foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
			source.Stop();
	}

	// the sound settings apply to the scene: its background music (the sources TorchAudioAutoPlayer plays) plays
	// while the background sound is on, and stops when it is off
	public void ApplySettings()
	{
		foreach (TorchAudioAutoPlayer player in Object.FindObjectsOfType(typeof(TorchAudioAutoPlayer))) {
			AudioSource source = player.GetComponent<AudioSource>();
			if (null == source)
				continue;
			// Music that is already playing is left alone rather than restarted. With the setting
			// off, every such source is stopped.
			if (!PridaRix.JDGameData.Settings_BgSound)
				source.Stop();
			else if (!source.isPlaying)
				source.Play();
		}
	}
}
