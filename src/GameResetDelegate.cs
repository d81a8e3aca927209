/*
 * Runs the game session. It holds the score, the gem count and the gameStart, gameEnd and
 * gameReset delegates that other managers subscribe to in their Start. InitGame clears the
 * counters, fires gameStart and enables the player, and Update then adds score while the game
 * runs. GameEnds fires gameEnd and, two seconds later, adds the run's gems to the saved total,
 * then stores and uploads the best score and gem count. GoToHome fires gameReset and then gameEnd,
 * and returns to the idle menu state.
 */
using UnityEngine;
using CryptographyLib;

public class GameResetDelegate : MonoBehaviour
{	
	public static int TotalGems;
	public delegate void GameEnd();
	public delegate void GameReset();
	public delegate void GameStart();
	static GameResetDelegate instance;
	public int CollectedGems = 0;
	public int Multiplier = 1;
	public float Score = 0;
	public GameEnd gameEnd;
	public GameStart gameStart;
	public GameReset gameReset;

	public bool isGameRunning = false;
	
	 
	public static int DoubleCoins = 1;	

 

	public static int ScoreInCurrentSession;
	public static int GemsInCurrentSession;
	public static int HighScore;
	
	public PlayerController plrCntrl;

	 

  	public float PointToFollowYAngle = 180.0f;
  	public float SpeedOfPointToFollow = 0.3f;
  	
  	public Transform PointToFollow;
	void Awake()
	{
		// Runs in Awake, so the parameters are set before the TotalGems read below and before the
		// reads other scripts make in gameStart.
		CryptoPrefs.SetCryptographyParameters(10);
		Application.targetFrameRate = 30;
		// If the key is missing or the read fails, TotalGems keeps its current static value.
		if(PlayerPrefs.HasKey("TotalGems") && CryptoPrefs.GetInt("TotalGems",out TotalGems))
		{
			
		} 
	}

	bool gameStarted;
	bool gameOver;
	public static GameResetDelegate Instance
	{
		get
		{
			if(!instance)
			{
				instance = FindObjectOfType(typeof(GameResetDelegate)) as GameResetDelegate;			
			}			
			return instance;
		}
	}

	
	public void GameEnds()
	{
		gameEnd();				
		isGameRunning = false;
		gameOver = true;
		UploadScoreIfHighScores();		
		SoundManager.Instance.CancelInvoke();
		
	}
	
	void UploadScoreIfHighScores()
	{
		if(GameOverGroup.GameOverScreen.Instance.CanShowFullScreen()){				
			GameOverGroup.GameOverScreen.Instance.LoadFullScreen();	
		}	
		// Saving and uploading wait 2 seconds, after the full-screen check above.
		Invoke("UploadScoreIfHighScoresDelay",2.0f);		
	}
	
	public void SaveTotalGems()
	{
 		CryptoPrefs.SetInt("TotalGems",TotalGems);
 		PlayerPrefs.Save();
	}

	void UploadScoreIfHighScoresDelay()
	{
 		{	
    		// The run's gems are added to the lifetime total once per game end.
    		TotalGems += CollectedGems;
    		CryptoPrefs.SetInt("TotalGems",TotalGems);
    		int HighestGems = CollectedGems;
    		// Each gem adds 2 points; for example, a Score of 523.7 with 12 gems gives 523 + 24 =
    		// 547.
    		int ScoreWithfruitBonus = (int)Score+ (CollectedGems*2);
    		DebugX.Instance.Log("Scored Gems "+CollectedGems);
    		DebugX.Instance.Log("Scored Score "+ScoreWithfruitBonus);

    		ScoreInCurrentSession = ScoreWithfruitBonus;
    		GemsInCurrentSession = CollectedGems;
    		
				// The stored values below replace this run's numbers only when they are larger, so
				// the saved and uploaded bests never go down after a successful read.
				int previousHighScore = 0;

				int previousHighGems = 0;

    			if(PlayerPrefs.HasKey("Gems") && CryptoPrefs.GetInt("Gems",out previousHighGems)) //check if gems already exists
    			{
					if(previousHighGems > CollectedGems) // if yes and gems are more than gem count of this time, assign high gems to this gems collected
					{
						HighestGems = previousHighGems;
					}
    			}

				if(PlayerPrefs.HasKey("Score") && CryptoPrefs.GetInt("Score",out previousHighScore))
    			{
					if(ScoreWithfruitBonus < previousHighScore)
					{
						ScoreWithfruitBonus = previousHighScore;
					}
    			}


				HighScore = ScoreWithfruitBonus;
				CrossPlatformLeaderBoard.Instance.UploadScore(ScoreWithfruitBonus,CrossPlatformLeaderBoard.Instance.HighScoreID);
  				CrossPlatformLeaderBoard.Instance.UploadScore(HighestGems,CrossPlatformLeaderBoard.Instance.HighestGemsID);
				
				CryptoPrefs.SetInt("Gems",HighestGems);
				CryptoPrefs.SetInt("Score",ScoreWithfruitBonus);

    		PlayerPrefs.Save();
   		}


   		
	}
	
 	public void StartGame()
    {
		
    	plrCntrl.enabled = true;
 	
    	// Update eases the follow point toward this angle; GoToHome sets it back to 180.
    	PointToFollowYAngle = 0;	
    	CollectedGems = 0;	
 		AssignText(GemsText,CollectedGems.ToString());
 			
		// The first taunt plays 10 seconds after the start; PlayTaunt then reschedules itself
		// until GameEnds or GoToHome cancels the SoundManager invokes.
		SoundManager.Instance.Invoke("PlayTaunt",10);


    }


    public void InitGame()
    {
    	Score = 0;
 		CollectedGems = 0;
 			

		// gameStart fires before StartGame, so subscribers reset their coins, maps and powers
		// before the player is enabled.
		gameStart();			

		
		gamePlayTime = 0;
    	StartGame();
		isGameRunning = gameStarted = true;
    }
    
    public void GoToHome()
    {
    	gameOver = false;
    	gameStarted = false;
    	PointToFollowYAngle = 180;
    	plrCntrl.ResetPosition();
    	
		// gameReset fires before gameEnd, so coin groups are moved to z -1000 before they
		// deactivate.
		gameReset();			

		gameEnd();
		isGameRunning = false;
		SoundManager.Instance.CancelInvoke();

		ShowGameOver(false);
    	plrCntrl.enabled = false;
    	BackGroundSoundController.Instance.PlayBackGroundSound();

    }

	void Update()
	{
		var rot =PointToFollow.eulerAngles;
		// Dividing by Time.timeScale cancels the scaling in Time.deltaTime, so the turn rate does
		// not change with game speed.
		rot.y = Mathf.LerpAngle(rot.y,PointToFollowYAngle,(Time.deltaTime*SpeedOfPointToFollow)/Time.timeScale);		
		PointToFollow.eulerAngles = rot;
		
		if(isGameRunning && !PowerManager.isPaused)
		{
			 
				// Adds 20 points per second times Multiplier; with a Multiplier of 2, a 10-second
				// stretch adds 400.
				Score += Time.deltaTime*20*Multiplier;
				 
			   // The score text refreshes on about one frame in ten.
			   if(Random.Range(0,10) == 0)
				{
					AssignText(ScoreText,((int)Score).ToString());			
				}
		}
	}
	
	

	public void GotCoinAt(Vector3 pos)
	{
		 
		
		audio.Play();
		// DoubleCoins is 1 by default; a value of 2 counts each coin twice.
		CollectedGems += 1*DoubleCoins;
		AssignText(GemsText,CollectedGems.ToString());
	}
	
	
	public TextMesh[] GemsText;
	public TextMesh[] ScoreText;
	
	
	/// <summary>
	/// Writes the same string into every TextMesh in the array.
	/// </summary>
	void AssignText(TextMesh[] txt, string str)
	{
		for(int i=0;i<txt.Length;i++)
		{
			txt[i].text = str;
		}
	}
	
	public GameObject GameOverScreen;
	
	public void ShowGameOver(bool show)	
	{
		GameOverScreen.SetActive(show);
	}
	
	static float gamePlayTime;
	public static void IncrementGamePlayTime()
	{		
		// Play time grows faster as TimeX.time[0], which PowerManager raises during a run, grows.
		gamePlayTime += Time.deltaTime * TimeX.time[0];
	}
	
	public static void UploadGamePlayTimeToGA()
	{
	}
	
	
	void Start()
	{
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ShowGameOver(false);
	}

}
