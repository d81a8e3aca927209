/*
 * Spawns obstacles ahead of the player from a pool filled in Start with five copies of each
 * prefab, after which the prefabs themselves are deactivated. Create runs every 0.2 to 0.6
 * seconds. It places a random pooled obstacle 30 to 400 units past the last one, when that point
 * is within the camera's far distance of the player. Game start resets the origin and begins after
 * 10 seconds; game end cancels all scheduled calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : MonoBehaviour 
{
	////////////////////////////
	////////////////////////////
	
	public ObstacleDecenteralized[] AllObstaclePrefabs =  new ObstacleDecenteralized[4];
	public Vector3 LastObstacleCreation;
	Vector3 IdealLastObstacleCreation;
	Vector3 newGeneratedPoint;
	public Transform playerTransform;
	float cameraFar;
	
	public List<ObstacleDecenteralized> pool = new List<ObstacleDecenteralized>();
	public bool used = true;

	public static ObstacleGenerator Instance;
	////////////////////////////
	////////////////////////////
	
	Vector3 NextRandomZPostion(float min, float max)
	{
		if(used)
			newGeneratedPoint = LastObstacleCreation +  Vector3.forward * (Random.Range(min, max));
		return newGeneratedPoint;
	}

	void gameEnd()
	{
		CancelInvoke();
	}
	void gameStart()
	{
		LastObstacleCreation = IdealLastObstacleCreation;
		used = true;
		InitAfterDelay();
	}
	
	void Start () 
	{
		IdealLastObstacleCreation = LastObstacleCreation;

		GameResetDelegate.Instance.gameEnd+= gameEnd;
		GameResetDelegate.Instance.gameStart+=gameStart;
		Instance = this;
		cameraFar = Camera.main.farClipPlane;

		for(int j=0; j<5 ;++j)
			for(int i=0;i<AllObstaclePrefabs.Length ; ++i)
			{
				GameObject go = Instantiate(AllObstaclePrefabs[i].gameObject) as GameObject;
				go.SetActive(true);
				// Copies start far below the level and enter the pool through Deactivate.
				go.transform.position = Vector3.down * 10000;
				ObstacleDecenteralized obs = go.GetComponent<ObstacleDecenteralized>();
				obs.Deactivate();
			}

		for(int i=0;i<AllObstaclePrefabs.Length ; ++i)
			AllObstaclePrefabs[i].gameObject.SetActive(false);
	}
	/////////////////////////
	
	public void InitCreation()
	{
		LastObstacleCreation.z = playerTransform.position.z + 300;
		used = true;
		Invoke("Create", 1);
	}
	
	void InitAfterDelay()
	{
		Invoke("Create", 10);
	}
	
	void Create()
	{
		Vector3 point = NextRandomZPostion(30,400);
		// A point beyond the camera's reach, or an empty pool, leaves used false, so the same
		// point is retried on the next call.
		if( point.z < playerTransform.position.z + cameraFar && pool.Count > 0)
		{
			ObstacleDecenteralized obj = pool[Random.Range(0, pool.Count)];
			obj.ActivateTo(point);
			LastObstacleCreation = point;
			used = true;
		}
		else
		{
			used = false;
		}
		
		Invoke("Create", Random.Range(0.2f,0.6f));		
	}
	
	public void GameReset()
	{
		
	}
	
	
	
	
}
