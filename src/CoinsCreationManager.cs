/*
 * Keeps a pool of coin groups and places one ahead of the player on a timer that reschedules
 * itself. Start fills the pool with five copies of each prefab and subscribes to game start and
 * end. gameStart resets the spawn cursor and schedules Create for 10 seconds later. Create then
 * invokes itself again every 0.2 to 0.6 seconds until gameEnd cancels all invokes. A group leaves
 * the pool when it is placed and puts itself back once the player has passed it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinsCreationManager : MonoBehaviour 
{
	static CoinsCreationManager instance;
	 public GameObject[] CoinsPrefab;
	 /// <summary>
	 /// Copy of the inspector value of LastCreation, taken in Start and restored on every
	 /// gameStart, so each run spawns from the same starting point.
	 /// </summary>
	 Vector3 IdealLastCreation;
	 Vector3 newGeneratedPoint;
	 public Vector3 LastCreation;
	 public  Transform playerTransform;
	 
	 public List<CoinsDecentralized> pool = new List<CoinsDecentralized>();
	float cameraFar ;
	

		
		/// <summary>
		/// While false, NextRandomZPostion returns the previous candidate instead of drawing a new
		/// one. A spawn that was skipped is therefore retried at the same spot.
		/// </summary>
		public bool used = true;
	
    public static CoinsCreationManager Instance
	{
		get
		{
			if(!instance)
			{
				instance = FindObjectOfType(typeof(CoinsCreationManager)) as CoinsCreationManager;			
			}			
			return instance;
		}
	}
	
	 
 	
	void Start () 
	{
		instance = this;
		cameraFar = Camera.main.farClipPlane;
		IdealLastCreation = LastCreation;
		
		// With three prefabs, for example, the pool starts with 15 groups.
		for(int c=0;c<5;c++)
		{
			for(int i=0;i<CoinsPrefab.Length;i++)
			{
				GameObject go = Instantiate(CoinsPrefab[i].gameObject,CoinsPrefab[i].transform.position,CoinsPrefab[i].transform.rotation) as GameObject;
				CoinsDecentralized script = go.GetComponent<CoinsDecentralized>();
				pool.Add(script);
			 
			}
		}
		
		 
		GameResetDelegate.Instance.gameEnd += this.gameEnd;		
		GameResetDelegate.Instance.gameStart += this.gameStart;
	}	
	 

	 
	void gameEnd()
	{
		CancelInvoke();	
	}	
	
	void gameStart()
	{
		LastCreation = IdealLastCreation;
		used = true;
		InitDelay();
	}
	
	void InitDelay()
	{
		Invoke("Create",10);
	}
	
	/// <summary>
	/// Places the candidate min to max units past the last placed group, in one of three lanes. For
	/// example, LastCreation.z of 100 with the range 70 to 100 gives z between 170 and 200.
	/// Random.Range(0,100) yields 0 to 99, and (n % 3 - 1) * 5 gives an x of -5, 0 or 5.
	/// </summary>
	Vector3 NextRandomZPostion(float min,float max)
	{
 			if(used)
			{
			
				newGeneratedPoint =LastCreation + (Vector3.forward * UnityEngine.Random.Range(min,max));
				newGeneratedPoint.x = (UnityEngine.Random.Range(0,100)%3 - 1 )*5;	
			}	
		
		return  newGeneratedPoint;
		 
	}
	void Create()
	{
		Vector3 v = NextRandomZPostion(70,100);
 		// Only places a group within the camera's far plane of the player, and only when one is in
 		// the pool; otherwise it retries in 0.2 to 0.6 seconds.
 		if(v.z < playerTransform.position.z + cameraFar && pool.Count > 0)
		{
			CoinsDecentralized coinGroup = pool[UnityEngine.Random.Range(0,pool.Count)];
 			coinGroup.ActivateTo(v);
			// Only a successful placement moves the cursor, so the next group is measured from
			// this one.
			LastCreation = v;
			used = true;
		}
		else
		{
			used = false;
		}
		
		Invoke("Create",UnityEngine.Random.Range(0.2f,0.6f));
	}

}
