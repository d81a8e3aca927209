/*
 * Plays one-shot clips at the world origin. Once GameResetDelegate schedules it, PlayTaunt picks a
 * random TauntSounds pair. It plays the pair's Knife clip at once and the Melon clip two seconds
 * later through a coroutine, then schedules itself again in 10 to 20 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CryptographyLib;

/// <summary>
/// Serializable, so the clip pairs can be filled in through the inspector array.
/// </summary>
[System.Serializable]
public class TauntSounds
{
	public AudioClip Knife;	
	public AudioClip Melon;	
}

public class SoundManager : MonoBehaviour 
{
	static SoundManager instance;
	public AudioClip fruitSmash;
	
	public AudioClip CannotEscapeFate;
	public TauntSounds[] tauntSounds;
	public AudioClip JumpSound;
	
	public bool isSoundOn = true;
	
	 public static SoundManager Instance
	 {
		 get
		 {
			if(!instance)
			{
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;			
			}			
			return instance;
		 }
	 }
	 
	  
	// Use this for initialization
	void Start () 
	{ 
	}
	
	public void PlayFruitSmash()
	{
		// PlayClipAtPoint makes a temporary source at the origin, so a clip keeps playing even if
		// the manager stops its invokes.
		AudioSource.PlayClipAtPoint(fruitSmash,UnityEngine.Vector3.zero);
	}
	
	public void PlayJumpSound()
	{
		AudioSource.PlayClipAtPoint(JumpSound,UnityEngine.Vector3.zero);
	}
	
	void PlayTaunt()
	{
 		// The integer Range excludes its maximum, so the index stays from 0 to Length - 1.
 		int randomNumber = UnityEngine.Random.Range(0,tauntSounds.Length);
 		AudioSource.PlayClipAtPoint(tauntSounds[randomNumber].Knife,UnityEngine.Vector3.zero);
 		StartCoroutine(PlayMelon(tauntSounds[randomNumber].Melon));
		// Runs until something calls CancelInvoke on this manager; GameEnds and GoToHome do.
		Invoke("PlayTaunt",UnityEngine.Random.Range(10f,20f));
	}
	
	IEnumerator PlayMelon(AudioClip clip)
	{
		yield return new WaitForSeconds(2f);
		AudioSource.PlayClipAtPoint(clip,UnityEngine.Vector3.zero);
	}
}
