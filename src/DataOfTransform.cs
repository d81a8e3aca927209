/*
 * Snapshot of a transform's local position, rotation and scale, tagged with a time.
 */
using UnityEngine;

public struct DataOfTransform
{
	public Vector3 LocalPosition;
	public Quaternion LocalRotation;
	public Vector3 LocalScale;
	public float time;
}
