/*
 * Wraps a Google Play connection for leaderboards. Start begins sign-in, and the show and upload
 * calls check the connection state before they reach the GooglePlayManager singleton.
 */
using UnityEngine;

public class CrossPlatformLeaderBoard : MonoBehaviour 
{
	private static CrossPlatformLeaderBoard instance;
	public static CrossPlatformLeaderBoard Instance
	{
		get 
		{
			// The scene is searched only while the cached field is empty, so this returns null
			// while no such component exists.
			if(!instance)
				instance = FindObjectOfType(typeof(CrossPlatformLeaderBoard)) as CrossPlatformLeaderBoard;
			return instance;
		}
	}

	public string HighScoreID;
	public string HighestGemsID = "HighestGemsCollected";

	// Use this for initialization
	void Start () 
	{
		Login();
	}
	
	private void Login () 
	{
		GooglePlayConnection.instance.connect(LoginCallBack);
	}
	private void LoginCallBack(bool success)
	{
		Debug.Log("Login : " + success);
	}

	public bool isLoggedIn()
	{
		return(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED);
	}

	public void ShowLeaderBoard()
	{
		// Signs in first when needed.
		if(!isLoggedIn())
			Login();
		// Connecting finishes through a callback, so the board appears in this call only if the
		// state already reads connected after Login returns.
		if(isLoggedIn())
			SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(HighScoreID);
	}
	public void UploadScore (int score, string leaderBoardID)
	{
		// A score submitted while disconnected is dropped, not queued.
		if(isLoggedIn())
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderBoardID, score);
	}
	public bool isAuthenticated()
	{
		// Reads the Unity Social API, which is separate from the connection state that isLoggedIn
		// checks.
		return Social.Active.localUser.authenticated;
	}
}
