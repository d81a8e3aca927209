/*
 * Main menu screen. Each frame it hands itself and the GUI camera to
 * ButtonClickAnimation.ProcessInput and watches for Escape, which raises a native yes/no exit
 * dialog. Starting a game asks GameResetDelegate to init, hides this menu and shows the in-game
 * menu; a later game reset reverses that. The remaining actions swap to the shop or settings
 * screen, load the mission scene, show the leaderboard or open a store page.
 */
using UnityEngine;
using CryptographyLib;
using UnionAssets.FLE;

public class MainMenuController : UIScreen
{
	public Camera guiCamera;
	public GameObject InGameMenu;
	public GameObject LeaderBoardScreen;
	public GameObject Shop;

	void Start()
	{
		// The delegate is a plain subscription, so gameReset fires even while this menu object is
		// inactive and can reactivate it.
		GameResetDelegate.Instance.gameReset += gameReset;
		InGameMenu.SetActive(false);
		Shop.SetActive(false);
	}

	void gameReset()
	{
		gameObject.SetActive(true);
		InGameMenu.SetActive(false);
	}

	void Update()
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// A new dialog and listener are created on each Escape press; only a YES result quits,
			// and any other result leaves the menu as it was.
			AndroidDialog dialog = AndroidDialog.Create("Alert", "Are you sure you want to exit?", "Yes", "No");
			
			dialog.addEventListener(
				"complete", 
				delegate(CEvent e)
				{
					var res =(AndroidDialogResult) e.data;
					if(res == AndroidDialogResult.YES)
					{
					Application.Quit();
					}

			});

		}
	}

	void Action_StartGame()
	{
		GameResetDelegate.Instance.InitGame ();

		gameObject.SetActive(false);
		InGameMenu.SetActive(true);

	}
	

	void Action_LeaderBoard()
	{
		CrossPlatformLeaderBoard.Instance.ShowLeaderBoard();

	}

	void Action_Shop()
	{
		Shop.SetActive(true);
		gameObject.SetActive(false);
		GameOverGroup.GameOverScreen.Instance.ShowFullScreen();
	}

	void Action_PlayStore()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ixranex.fateoffreedommelonrun");
	}

	void Action_Settings()
	{
		gameObject.SetActive(false);

		SettingsScreen.Instance.gameObject.SetActive(true);
	}

	void Action_Mission()
	{
		Application.LoadLevel("MissionGamePlay");
	}
}
