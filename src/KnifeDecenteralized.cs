/*
 * Moves one pooled knife toward the player and triggers the player's burst on contact.
 * KnifeGenerator owns the pool. ActivateTo takes the knife out, places it at the given z in one of
 * three lanes and starts a per-frame distance check. Deactivate puts it back, disables Update and
 * stops the check. Becoming invisible, game end and power-manager deactivation all return it to
 * the pool; reset and power-manager deactivation also park it at z -1000.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/////////////////////////////////////////
/////////////////////////////////////////
/// dont use ref playerTransform till awake
public class KnifeDecenteralized : MonoBehaviour
{
	/// <summary>
	/// Static, so all knives share one cached player reference; the property fetches it again
	/// whenever the cached object is missing or destroyed.
	/// </summary>
	static Transform _plrTransform;
	Transform myTransform;
	public Bounds bounds;
	IEnumerator checkRoutine;
	public static Transform playerTransform
	{
		get
		{
			if(!_plrTransform)
				_plrTransform = InfiniteMapManager.Instance.playerTransform;
			return _plrTransform;
		}
	}

	void Start()
	{
		myTransform = transform;
		bounds = renderer.bounds;

		GameResetDelegate.Instance.gameEnd += gameEnd;
		GameResetDelegate.Instance.gameReset += gameReset;
		PowerManager.Instance.doActivate += doActivate ;
		Deactivate();
	}

	void doActivate(bool activate)
	{
		if(!activate)
		{
			CancelInvoke();
			Deactivate();
			Vector3 pos = myTransform.position;
			pos.z = -1000;
			myTransform.position = pos;
		}
	}

	void gameEnd()
	{
		CancelInvoke("Check");
		Deactivate();
	}

	void gameReset()
	{
		Vector3 pos = myTransform.position;
		pos.z = -1000;
		myTransform.position = pos;
	}
	
	////////////////////////////////////////
	////////////////////////////////////////

	void Update()
	{
		// Moves back along world z at 50 units per second scaled by TimeX.time[1], so a zeroed
		// slot during pause stops it.
		myTransform.Translate(Vector3.back * Time.deltaTime * TimeX.time[ 1 ] * 50f, Space.World );
	}
	
	////////////////////////////////////////
	////////////////////////////////////////
	
	public void Deactivate()
	{
		if(!KnifeGenerator.Instance.pool.Contains(this))
			KnifeGenerator.Instance.pool.Add(this);
		enabled = false;
		if(checkRoutine != null)
		{
			StopCoroutine(checkRoutine);
			checkRoutine = null;
		}
	}
	
	public void ActivateTo(Vector3 v)
	{
		KnifeGenerator.Instance.pool.Remove(this);
		
		Vector3 pos = myTransform.position;
		pos.z = v.z;
		// Random.Range(0,100) gives 0..99; modulo 3 minus 1 yields -1, 0 or 1, and times 5 gives x
		// of -5, 0 or 5, e.g. 47 → 2 → 1 → 5.
		pos.x = (Random.Range(0, 100)%3 - 1 ) * 5 ;
		myTransform.position = pos;

		enabled = true;
		// A running check is stopped first so only one coroutine tracks this knife.
		if(checkRoutine != null)
			StopCoroutine(checkRoutine);
		checkRoutine = Check_Coroutine();
		StartCoroutine(checkRoutine);
	}
	
	void OnBecameInvisible()
	{
		Deactivate();
	}

	///////////////////////////////////////
	///////////////////////////////////////

	float SimpleDistance(Vector3 v, Vector3 v2)
	{
		Vector3 posDif = v - v2;
		// Sums absolute axis differences; offsets (1, 0.2, 0.2) give 1.4, which is inside the 1.5
		// hit range.
		return Mathf.Abs(posDif.x) + Mathf.Abs(posDif.y) + Mathf.Abs(posDif.z);
	}

	void Check()
	{
		bounds.center = myTransform.position;
		float dist = SimpleDistance(myTransform.position, playerTransform.position);

		if(!PowerManager.isInvinsibles && dist < 1.5f)
		{
			PlayerController.Instance.Burst();
		}
		else
		{
			Invoke("Check", Random.Range(0.0f, 0.03f));
		}

	}

	/// <summary>
	/// Checks once per frame end and stops after a hit, so the burst fires at most once per
	/// activation.
	/// </summary>
	IEnumerator Check_Coroutine()
	{
		while(true)
		{
			bounds.center = myTransform.position;
			float dist = SimpleDistance(myTransform.position, playerTransform.position);
			
			if(!PowerManager.isInvinsibles && dist < 1.5f)
			{
				PlayerController.Instance.Burst();
				yield break;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
}
