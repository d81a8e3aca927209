/*
 * Runs the leaderboard screen. Start registers the static Instance, scales the button group on
 * narrow screens and hides the screen until it is opened. Each frame, taps go through
 * ButtonClickAnimation.ProcessInput to Action_ methods, which return to the main menu or open the
 * platform leaderboard.
 */
using UnityEngine;

public class LeaderBoardScreen : UIScreen 
{
	public Camera guiCamera;
	public Transform btnGroup;
	public static LeaderBoardScreen Instance;
	public bool isLoggedIn;
	
	public GameObject mainMenu;

	public GameObject FacebookButton;
	public GameObject WhenLogin;
	public GameObject WhenNotLogin;

	private float timeLastFetched = -1000f;
	
	public string linkToAppstore = "Play this unique game of Run for Freedom, mazes and Inspiration";
	public string Message = "Play This Unique Game of Infinite Run for Freedom, Mazes and Inspiration in your Mobiles!!";

	void OnEnable () 
	{
	}
	
	void Start () 
	{
		Instance = this;
		if(Camera.main.aspect < 0.75f)
			btnGroup.localScale = Vector3.one * 0.7476393f * Camera.main.aspect/0.75f;;
		gameObject.SetActive(false);
	}

	void OnInitComplete()
	{
	}

	void OnHideUnity(bool status)
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);
	}
	
	void Action_GoHome()
	{
		gameObject.SetActive(false);
		mainMenu.SetActive(true);
	}

	void Action_GameCenter()
	{
		CrossPlatformLeaderBoard.Instance.ShowLeaderBoard();
	}
}
