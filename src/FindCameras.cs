/*
 * On the next gizmo draw after execute is ticked, stores the active cameras in cams and clears the
 * flag.
 */
using UnityEngine;
public class FindCameras : MonoBehaviour 
{
	public bool execute;
	public Camera[] cams;
	void OnDrawGizmos()
	{
		if(execute)
		{
			execute = false;
			cams = FindObjectsOfType(typeof(Camera)) as Camera[];
		}
	}
}
