/*
 * Controls one pooled obstacle owned by ObstacleGenerator. ActivateTo removes it from the pool,
 * moves it to the given position, hides one random ToHide child and starts polling. Once the
 * obstacle is more than 10 units behind the player, Deactivate returns it to the pool and shows
 * all ToHide children again. Start deactivates it after half a second, and reset or power-manager
 * deactivation also park it at z -1000.
 */
using UnityEngine;

public class ObstacleDecenteralized : MonoBehaviour 
{
	//////////////////////////
	//////////////////////////
	public GameObject[] ToHide;
	public int minimumHide = 0;

	//////////////////////////
	//////////////////////////
	
	//////////////////////////
	//////////////////////////
	Transform myTransform;
	Transform _plrTransform;
	void gameEnd()
	{
		CancelInvoke();
	}
	
	void gameStart()
	{
	}
	public Transform playerTransform
	{get{
			if(!_plrTransform)
				_plrTransform = ObstacleGenerator.Instance.playerTransform;
			return _plrTransform;
		}}

	void Start () 
	{
		myTransform = transform;
		GameResetDelegate.Instance.gameEnd+= gameEnd;
		GameResetDelegate.Instance.gameStart+=gameStart;
		GameResetDelegate.Instance.gameReset += gameReset;
		PowerManager.Instance.doActivate += doActivate ;
		Invoke("DelayDeactivate", 0.5f);	
	}

	void DelayDeactivate()
	{
		Deactivate();
	}

	void doActivate(bool activate)
	{
		if(!activate)
		{
			CancelInvoke();
			Deactivate();
			Vector3 pos = transform.position;
			pos.z = -1000;
			transform.position = pos;
		}
	}

	void gameReset()
	{
		Deactivate();
		Vector3 pos = transform.position;
		pos.z = -1000;
		transform.position = pos;
	}
	
	//////////////////////////
	//////////////////////////
	
	public void Deactivate()
	{
		// The Contains check keeps repeated Deactivate calls from adding the obstacle to the pool
		// twice.
		if(!ObstacleGenerator.Instance.pool.Contains(this))
			ObstacleGenerator.Instance.pool.Add(this);
		CancelInvoke("CheckIfAlreadyPassed");
		foreach(GameObject go in ToHide)
			if(!go.activeInHierarchy)
				go.SetActive(true);

	}
	
	public void ActivateTo(Vector3 pos)
	{
		ObstacleGenerator.Instance.pool.Remove(this);
		
		myTransform.position = pos;
		
		// With an empty ToHide nothing is hidden; otherwise one random child is hidden per
		// activation.
		if(ToHide.Length > 0)
			ToHide[ Random.Range(0, ToHide.Length) ].SetActive(false);

		Invoke("CheckIfAlreadyPassed", Random.Range(0.2f,1) );
	}
	
	//////////////////////////
	//////////////////////////
	
	void CheckIfAlreadyPassed()
	{
		if(myTransform.position.z + 10 < playerTransform.position.z)
			Deactivate();
		else
			Invoke("CheckIfAlreadyPassed", Random.Range(0.2f,1) );
	}
}
