/*
 * When doScale is set, Start shrinks the object on screens narrower than 3:4; at 9:16 (0.5625) the
 * scale becomes 0.75 of its value.
 */
using UnityEngine;

public class PositionButton : MonoBehaviour
{

	public Camera guiCamera;
	public bool doScale = false;

	public float yOffset = 50f;

	void Start()
	{
		
		if (doScale)
		{
			float aspect = (float)Screen.width / Screen.height; 
			
			if (aspect < 0.75f)
			{
				transform.localScale = transform.localScale * (aspect / .75f);
				
			}
		}
	}
}
