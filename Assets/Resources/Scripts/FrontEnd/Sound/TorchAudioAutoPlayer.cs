/*
 * Each time the object is enabled, plays or stops its AudioSource according to the saved
 * background sound setting.
 */
using UnityEngine;

public class TorchAudioAutoPlayer : MonoBehaviour 
{
	void OnEnable () 
	{
		AudioSource audioSrc = transform.GetComponent<AudioSource>();
		
		if(null != audioSrc)
		{			
			if(PridaRix.JDGameData.Settings_BgSound)
			{
				audioSrc.Play();
			}
			else
			{
				audioSrc.Stop();
			}
		}
	}
}
