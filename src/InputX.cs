using UnityEngine;

public class InputX : MonoBehaviour
{
	/// <summary>
	/// Mouse button or touch, read from the engine's Input.
	/// </summary>
	public static bool GetMouseButtonDown(int button)
	{
		return Input.GetMouseButtonDown(button);
	}

	public static bool GetMouseButtonUp(int button)
	{
		return Input.GetMouseButtonUp(button);
	}

	public static bool GetMouseButton(int button)
	{
		return Input.GetMouseButton(button);
	}
}
