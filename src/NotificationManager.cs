using UnityEngine;
using System.Collections;

/// <summary>
/// Waits one second on start and does nothing else.
/// </summary>
public class NotificationManager : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

		yield return new WaitForSeconds(1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	 
}
