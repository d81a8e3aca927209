using UnityEngine;

/// <summary>
/// Plays the background music from this object's AudioSource.
/// </summary>
public class BackGroundSoundController : MonoBehaviour
{
	static BackGroundSoundController instance;
	public static BackGroundSoundController Instance
	{
		get
		{
			if(!instance)
				instance = FindObjectOfType(typeof(BackGroundSoundController)) as BackGroundSoundController;
			return instance;
		}
	}

	public void PlayBackGroundSound()
	{
		audio.Play();
	}
}
