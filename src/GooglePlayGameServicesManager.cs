/*
 * Starts Google Play sign-in when the scene begins, keeps the screen awake, and exposes itself
 * through a static Instance for showing the score leaderboard and submitting score and gem totals.
 * The boolean result of each submission is logged through DebugX, so a DebugX component must be in
 * the scene. isFirstRun keeps its own marker in CryptoPrefs, apart from the rest.
 */
using UnityEngine;

public class GooglePlayGameServicesManager : MonoBehaviour {

	public static GooglePlayGameServicesManager Instance;

	public string ScoreLeaderBoardId = "YOUR_SCORE_LEADERBOARD_ID";
	public string GemsLeaderBoardId = "YOUR_GEMS_LEADERBOARD_ID";

	public static bool isSignedIn = false;

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Set in Start, so it stays null until this component has started.
		Instance = this;
		SignIn();
	}
	
	private void SignIn () {
		GooglePlayConnection.instance.connect(OnAuthentication);
	}

	public void ShowLeaderBoard()
	{
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(ScoreLeaderBoardId);
	}
	public void SubmitHighScore(int score)
	{
		OnScoreUpload(SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(ScoreLeaderBoardId, score));
	}
	public void SubmitHighGems(int score)
	{
		OnGemsUpload(SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(GemsLeaderBoardId, score));
	}
	
	public void OnScoreUpload(bool data)
	{
		DebugX.Instance.Log("Score : " + data);
	}
	public void OnGemsUpload(bool data)
	{
		DebugX.Instance.Log("Gems : " + data);
	}

	private void OnAuthentication(bool success) 
	{
		// A failed sign-in also writes the flag, setting it back to false.
		isSignedIn = success;
	}

	/// <summary>
	/// The first call writes 999 and returns true; later calls return false once 999 is stored.
	/// </summary>
	public static bool isFirstRun ()
	{
		int firstRun = 0;
		// Any other stored value, or a failed read, falls through and counts as a first run.
		if(CryptographyLib.CryptoPrefs.GetInt("IsFirstRun", out firstRun) && firstRun == 999)
		{
			return false;
		}
		CryptographyLib.CryptoPrefs.SetInt("IsFirstRun", 999);
		return true;
	}
}
