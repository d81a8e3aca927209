/*
 * Keeps a reflected copy of this object. On start it clones itself, then every frame it copies its
 * rotation to the clone and places the clone with its y position and y scale negated, mirroring it
 * across the y = 0 plane.
 */
using UnityEngine;

public class MirrorController : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        // Instantiate gives the copy a name containing (Clone), so the copy removes this component
        // instead of cloning itself again without end.
        if (gameObject.name.Contains("Clone"))
        {
            Destroy(this);
            Resources.UnloadUnusedAssets();
            return;
        }

        myTransform = transform;

        myMirror = ((GameObject)Instantiate(gameObject)).transform;
	}
	
    Transform myMirror;
    Transform myTransform;

	// Update is called once per frame
	void Update () 
    {
        myMirror.eulerAngles = myTransform.eulerAngles;
        Vector3 _position = myTransform.position;
        _position.y *= -1;

        myMirror.position = _position;

        Vector3 _localScale = myTransform.lossyScale;
        _localScale.y *= -1;
        myMirror.localScale = _localScale;
	}
}
