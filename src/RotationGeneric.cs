/*
 * Spins the object by directionWithSpeed degrees per second on each axis, scaled by TimeX.time[1],
 * only while its renderer is visible. Start disables it until the first visibility callback.
 */
using UnityEngine;

[AddComponentMenu("Example Tools/Transform/Rotation Generic")]
public class RotationGeneric : MonoBehaviour 
{
	Transform myTransform;
	public Vector3 directionWithSpeed = Vector3.one * 100;
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		myTransform.Rotate( directionWithSpeed * Time.deltaTime * TimeX.time[ 1 ]  );
	}
	
	void OnBecameVisible () 
	{
		enabled = true;	
	}

	void OnBecameInvisible () 
	{
		enabled = false;	
	}
	

}
