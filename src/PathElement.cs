/*
 * Serializable record pairing a target Transform with a three-axis curve, a duration and a delay.
 */
using UnityEngine;

[System.Serializable]
public class PathElement 
{
    public Transform target;
    public AnimationCurveXYZ pathOfMotion;
    public float TimeLength;
    public float Delay;
}
