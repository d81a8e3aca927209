using UnityEngine;

public class Texture2DX : MonoBehaviour
{
	static int factor = 1;

	/// <summary>
	/// Textures loaded afterwards have each side divided by this factor.
	/// </summary>
	public static void SetFactor(int newFactor)
	{
		factor = newFactor;
	}

	public static Texture2D Get(string path, bool mipmap)
	{
		Texture2D source = Resources.Load(path) as Texture2D;
		Texture2D texture = new Texture2D(source.width / factor, source.height / factor, TextureFormat.RGBA32, mipmap);
		texture.name = source.name;
		Resources.UnloadAsset(source);
		return texture;
	}
}
