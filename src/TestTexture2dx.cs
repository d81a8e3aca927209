/*
 * Loads a texture through Texture2DX with factor 4 and assigns it to the shared material.
 */
using UnityEngine;

public class TestTexture2dx : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		Texture2DX.SetFactor(4);
		Texture2D t2d = Texture2DX.Get("Textures/village-2xContrast2xBrightness", false);
		renderer.sharedMaterial.mainTexture = t2d;
	}		
}
