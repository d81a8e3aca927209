/*
 * Returns a map piece to InfiniteMapManager once the player has moved more than the camera's far
 * distance past it. StartCheck begins polling after 1 to 3 seconds and rechecks every 0.2 to 0.7
 * seconds. Game end deactivates the piece at once, and reset parks it at z -1000.
 */
using UnityEngine;

public class MapDecentralized : MonoBehaviour 
{
	//////////////////////////////
	//////////////////////////////
	Transform myTransform;
	
	void Start () 
	{
		GameResetDelegate.Instance.gameEnd += gameEnd;
		GameResetDelegate.Instance.gameReset += gameReset;
		myTransform = transform;
	}

	void gameReset()
	{
		myTransform.position = Vector3.forward * -1000;
	}

	void gameEnd()
	{
		InfiniteMapManager.Instance.Deactivate(this);
		CancelInvoke("Check");
	}
	
	//////////////////////////////
	//////////////////////////////
	
	public void StartCheck()
	{
		Invoke("Check", Random.Range(1f, 3f));
	}
	
	//////////////////////////////
	//////////////////////////////
	
	void Check()
	{
		if(myTransform.position.z + InfiniteMapManager.Instance.CameraFar < InfiniteMapManager.Instance.playerTransform.position.z)
		{
			InfiniteMapManager.Instance.Deactivate(this);
			CancelInvoke("Check");
		}
		else
			Invoke("Check", Random.Range(0.2f,0.7f) );
	}
	
}
