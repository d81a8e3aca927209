/*
 * Streams map segments ahead of the player. While enabled, which is between gameStart and gameEnd,
 * Update runs on about one frame in three. Each time it advances a placement cursor by MapLength
 * while the cursor is less than twice the camera far distance ahead of the player. It then places
 * a segment at the cursor, taken from the pool or newly made from a random prefab. Segments come
 * back through Deactivate.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfiniteMapManager : MonoBehaviour 
{
	 
	 
	public GameObject[] MapPrefabs;
	public Transform playerTransform;
	public float MapLength = 10;
	public float CameraFar;
 	
 	public Vector3 IdealCreationPoint;
 	public Vector3 lastCreatedPostion;
 	
 	int mapCount = 0;
 	public static InfiniteMapManager Instance;	
	
	
	public void Deactivate(MapDecentralized g)
	{
		AddToPool(g);
 	}
 	
 	
 	
 	
 	public void AddToPool(MapDecentralized script)
 	{
 		if(!pool.Contains(script))
	 		pool.Add(script);
 	}

	List<MapDecentralized> pool = new List<MapDecentralized>();
	 
	public MapDecentralized GetMap()
	{ 	
		 
			// A new segment is made only when the pool is empty, so the number of instances grows
			// to the most ever in use at once.
			if(pool.Count == 0)
			{	//make new one
			GameObject newMap =	Instantiate(MapPrefabs[UnityEngine.Random.Range(0,MapPrefabs.Length)] ) as GameObject;
			newMap.SetActive(true);
			 
				mapCount++;
			newMap.name = "Map_"+mapCount;
	 		
	 		MapDecentralized md  = newMap.GetComponent<MapDecentralized>();
	 		 
			md.StartCheck();
 	 	 return md;
			}
			else
			{//use used one
			  // The first pooled entry is reused first.
			  MapDecentralized md  = pool[0];
 			  pool.RemoveAt(0);
			   md.StartCheck();
			  return md;
			}
	 
	}

	void Start () 
	{
		Instance = this;
		CameraFar = Camera.main.farClipPlane;
		IdealCreationPoint = lastCreatedPostion =  transform.position;
		mapCount = 0;
		 
		GameResetDelegate.Instance.gameEnd += this.gameEnd;		
		GameResetDelegate.Instance.gameStart += this.gameStart;
 		
		// Stays disabled until gameStart, so no segments are placed before a run begins.
		enabled = false;
 	
	}
	
	void gameEnd()
	{
		 enabled = false;
		CancelInvoke();
		ResetData();
	}
	
	
	public void ResetData()
	{
		   lastCreatedPostion = IdealCreationPoint;
	}
	
	void gameStart()
	{
		ResetData();
 		
		enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
 		  
		 if(UnityEngine.Random.Range(0,3) == 0)
		if(ShouldCreateNewMap())
		{
			MapDecentralized map = GetMap();
	 		
			map.transform.position = lastCreatedPostion;	
		}
	}
	
	
	bool ShouldCreateNewMap()
	{
		// The cursor advances before placement, so the first segment lands one MapLength past the
		// start. Example: with CameraFar 100, a player at z 0 and MapLength 10, segments go in at
		// 10, 20 and so on up to 200, at most one per Update.
		if(lastCreatedPostion.z < playerTransform.position.z + CameraFar*2)
		{
 				lastCreatedPostion.z+=MapLength;
	 		return true; 
		}
		return false;
	}
}
