/*
 * Keeps the collider switched off except while the renderer is visible; Start also disables this
 * component.
 */
using UnityEngine;

public class ColliderToggle : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		collider.enabled = false;
		enabled = false;
	}
	
	void OnBecameVisible () 
	{
		collider.enabled = true;	
	}

	void OnBecameInvisible () 
	{
		collider.enabled = false;	
	}	
}
