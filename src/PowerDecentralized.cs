/*
 * Runs one power-up pickup. Each frame it checks whether the pickup is more than 20 units behind
 * the player. If it is, it schedules the next spawn in 10 to 30 seconds and hides itself.
 * Otherwise, when the player is within a summed axis distance of 3, it has PowerManager run
 * MethodToCall at once and hides itself.
 */
using UnityEngine;

public class PowerDecentralized : MonoBehaviour 
{
	public Transform playerTransform;
	private Transform myTransform;
 
	public string MethodToCall;
	public PowerManager powerManager;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myTransform.position.z + 20 < playerTransform.position.z)
		{
			powerManager.Invoke("CreatePower",Random.Range(10f,30f));
			gameObject.SetActive(false);
		}
		else
		if(SimpleDistance(myTransform.position,playerTransform.position) < 3)
		{
			// A delay of 0 runs the named method on PowerManager by name, so MethodToCall must
			// match one of its method names.
			powerManager.Invoke(MethodToCall,0);
			gameObject.SetActive(false);
		}
	}
	
	private float SimpleDistance(Vector3 v,Vector3 v2)
	{
		Vector3 dif = v - v2;
 		return Mathf.Abs( dif.x) + Mathf.Abs( dif.y) + Mathf.Abs( dif.z);
	}
}
