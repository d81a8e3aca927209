/*
 * Gives the scene one logging point whose virtual Log forwards to Unity's console, so a subclass
 * can send messages elsewhere.
 */
using UnityEngine;

public class DebugX : MonoBehaviour {


	private static string _url;
	public string url = string.Empty;

	private static string platform;
	private static string time;
	private static string fileName;
	
	private static DebugX instance;
	public static DebugX Instance
	{
		get 
		{
			// Found on first access and cached afterwards.
			if(!instance)
				instance = FindObjectOfType(typeof(DebugX)) as DebugX;
			return instance;
		}
	}

	public virtual void Log(string data)
	{
		Debug.Log(data);
	}
}
