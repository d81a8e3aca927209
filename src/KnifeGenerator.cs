/*
 * Spawns knives ahead of the player from a pool filled in Start with ten copies of each of the
 * first two prefabs. Create reschedules itself every 0.2 to 0.6 seconds. Each call proposes a
 * point 3 to 40 units past the last placed knife and activates a random pooled knife there. Game
 * start resets the spawn origin and begins after 10 seconds. InitCreation starts 300 units ahead
 * of the player after 1 second, and game end cancels all scheduled calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnifeGenerator : MonoBehaviour 
{
	///////////////////////////
	///////////////////////////

	static KnifeGenerator instance;
	public static KnifeGenerator Instance
	{
		get
		{
			if(!instance)
				instance = FindObjectOfType( typeof(KnifeGenerator) ) as KnifeGenerator;
			return instance;
		}
	}

	///////////////////////////
	///////////////////////////

	public GameObject[] KnifePrefab;
	Vector3 IdealLastCreation;
	Vector3 newGeneratedPoint;
	public Vector3 LastCreation;
	public Transform playerTransform;
	float cameraFar;
	
	public List<KnifeDecenteralized> pool = new List<KnifeDecenteralized>();
	public bool used = true;

	///////////////////////////
	///////////////////////////
	
	// Use this for initialization
	void Start () 
	{
		instance = this;
		cameraFar = Camera.main.farClipPlane;
		IdealLastCreation = LastCreation;

		for(int j=0;j<10;++j)
		{
			for(int i=0;i<2 ; ++i)
			{
				GameObject go = Instantiate(KnifePrefab[i].gameObject, KnifePrefab[i].transform.position, KnifePrefab[i].transform.rotation) as GameObject;
				KnifeDecenteralized knife = go.GetComponent<KnifeDecenteralized>();
				pool.Add(knife);
			}
		}

		GameResetDelegate.Instance.gameEnd += gameEnd;
		GameResetDelegate.Instance.gameStart+= gameStart;
	}

	/////////////////////////
	
	public void InitCreation()
	{
		LastCreation.z = playerTransform.position.z + 300;
		used = true;
		Invoke("Create", 1);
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
		Invoke("Create", 10);
	}
	
	Vector3 NextRandomZPostion(float min, float max)
	{
		// When the previous proposal was not used, the same point is returned, so a deferred spot
		// is retried rather than redrawn.
		if(used)
			newGeneratedPoint = LastCreation +  Vector3.forward * (Random.Range(min, max));
		return newGeneratedPoint;
	}
	
	void Create()
	{
		Vector3 point = NextRandomZPostion(3,40);
		// Points past the camera far plane wait until the player gets closer, and any point waits
		// while every knife is in flight.
		if( point.z < playerTransform.position.z + cameraFar && pool.Count > 0)
		{
			KnifeDecenteralized obj = pool[Random.Range(0,pool.Count)];
			obj.ActivateTo(point);
			LastCreation = point;
			used = true;
		}
		else
		{
			used = false;
		}
		
		Invoke("Create", Random.Range(0.2f,0.6f));		
	}
	
}
