/*
 * Starts recording on this object's Transform2Animation component, then pushes the object named
 * Name left when A is pressed and up when S is pressed, with twice the force upward.
 */
using UnityEngine;

public class ApplyForce : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Transform2Animation>().StartRecording();
	}
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.A))
        {
            GameObject.Find("Name").rigidbody.AddForce(Vector3.left *1000);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            GameObject.Find("Name").rigidbody.AddForce(Vector3.up *2000);
        }
	}
}
