using UnityEngine;

/// <summary>
/// Both Unity messages have empty bodies.
/// </summary>
public class LulPlaceHai : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
