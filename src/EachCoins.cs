/*
 * Handles pickup of a single coin. While the coin is visible, Update checks on about half of its
 * frames whether the player is within a summed axis distance of 2. If so, it hides the coin and
 * reports the position to GameResetDelegate.
 */
using UnityEngine;

public class EachCoins : MonoBehaviour 
{
	[HideInInspector]
	public Transform myTransform;
	
	public Transform playerTransform;	
	/// <summary>
	/// Fills missing references when gizmos are drawn, then turns the component off;
	/// OnBecameVisible turns it back on.
	/// </summary>
	void OnDrawGizmos()
	{
		if(!myTransform)
 			myTransform = transform;
		if(!playerTransform)
			playerTransform = GameObject.Find("Melon").transform;	
		
		enabled = false;
	}
	

	void Start () 
	{
		myTransform = transform;
	}	
	
	private float SimpleDistance(Vector3 v,Vector3 v2)
	{
		Vector3 dif = v - v2;
 		// Sums the absolute axis differences; for example, offsets of (1, 0.5, 0.5) give 2, which
 		// still counts as a pickup.
 		return Mathf.Abs( dif.x) + Mathf.Abs( dif.y) + Mathf.Abs( dif.z);
	}
	
	void Update () 
	{
			if(UnityEngine.Random.Range(0,2) == 0)
		{
			if(SimpleDistance(myTransform.position,playerTransform.position) <= 2 )
			{
				gameObject.SetActive(false);
				GameResetDelegate.Instance.GotCoinAt(myTransform.position);
			}
		}
	}
	
	void OnBecameVisible()
	{
		enabled = true;
	}
	 void OnBecameInvisible()
	{
		enabled = false;
	}
}
