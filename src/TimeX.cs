/*
 * Holds 32 global time multipliers, each set to 1 in Awake, which PowerManager and
 * GameResetDelegate read or write.
 */
using UnityEngine;

public class TimeX : MonoBehaviour 
{
	
    public static float[] time = new float[32];

	void Awake ()
	{
		
		for(int i=0;i<32;i++)
		{
			time[i] = 1;
		}
	}
		 
}
