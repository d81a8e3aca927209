/*
 * Serializable pairing of a material with a list of shader property names, editable in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class MaterialProperties{
	
	public Material material;
	public string[] ShaderProperties;
}
