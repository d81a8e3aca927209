/*
 * Turns off occlusion culling on this object's camera once, when the component starts.
 */
using UnityEngine;

[AddComponentMenu("BRIRITOR brivirix/Camera/DisableOcclusionCulling")]
public class DisableOcclusionCulling : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		camera.useOcclusionCulling = false;
	}
}
