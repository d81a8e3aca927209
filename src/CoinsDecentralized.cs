/*
 * Runs one pooled coin group. ActivateTo takes the group out of the manager's pool, moves it and
 * starts a coroutine that checks every frame. Once the group is more than the camera far distance
 * behind the player, Deactivate re-enables its coins, stops the check and returns the group to the
 * pool. On game end it deactivates, and on reset its z is set to -1000.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinsDecentralized : MonoBehaviour 
{
	Transform myTransform;
	IEnumerator checkRoutine;
	// Use this for initialization
	
	void Start () 
	{
		myTransform = transform;
		GameResetDelegate.Instance.gameEnd += this.gameEnd;		
		GameResetDelegate.Instance.gameReset += this.gameReset;		
	}
	
	void gameEnd()
	{
		enabled = false;
	 	CancelInvoke("Check");
	 	Deactivate();
	}
		
	
	void Deactivate()
	{
		CancelInvoke("Check");
			// The Contains check keeps a group from being pooled twice, because gameEnd also
			// deactivates groups that are already in the pool.
			if(!CoinsCreationManager.Instance.pool.Contains(this))
				CoinsCreationManager.Instance.pool.Add(this);
			
			// Collected coins hide themselves one by one, so this restores the whole group before
			// it is reused.
			foreach(GameObject g in allCoins)
			if(!g.activeInHierarchy)
					g.SetActive(true);
	 		
 			if(checkRoutine != null)
 				StopCoroutine(checkRoutine);
	}
	
	void gameReset()
	{
			Vector3 v= myTransform.position;
			v.z = -1000;
			myTransform.position = v;
	}
	
	public void ActivateTo(Vector3 pos)
	{
			
			CoinsCreationManager.Instance.pool.Remove(this);
			myTransform.position = pos;
			enabled = true;
			// The coroutine is stored so Deactivate can stop this exact instance.
			StartCoroutine(checkRoutine = Check_Coroutine());
	}
	
	
		void Check()
	{
	   if(myTransform.position.z+InfiniteMapManager.Instance.CameraFar < InfiniteMapManager.Instance.playerTransform.position.z)
	  {
	  	Deactivate();
	  }
	  else
		{	
				Invoke("Check",UnityEngine.Random.Range(0.2f,0.7f));		
		}
	}
	

	IEnumerator Check_Coroutine()
	{
		for(;;)
		{
			 // Example: with CameraFar 1000, a group at z 500 is released once the player passes z
			 // 1500.
			 if(myTransform.position.z+InfiniteMapManager.Instance.CameraFar < InfiniteMapManager.Instance.playerTransform.position.z)
			  {
			  	Deactivate();
			  	yield break;
			  }
			yield return new WaitForEndOfFrame();
			 
		}
	}
	
	public GameObject[] allCoins;
}
