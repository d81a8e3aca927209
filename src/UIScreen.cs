/*
 * Base for menu screens; its own Start and Update are empty.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour {

	void Start()
	{
	}
	
	void Update()
	{
	}
}
