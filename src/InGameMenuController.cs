/*
 * Runs the in-game pause button and freezes the game clock. PauseGame(true) saves all 32
 * TimeX.time scales, zeroes them, shows pauseItem and hides this menu. PauseGame(false) restores
 * the saved scales. The pause button and a return from application pause both pause only when:
 * more than one second has passed since startup, the game-over screen is hidden, and
 * PlayerController.gameOver is not set.
 */
using UnityEngine;

public class InGameMenuController : UIScreen 
{
	public Camera guiCamera;
	public GameObject pauseItem;
	
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);
	}
		
	//////////////////////
	//////////////////////
	void Action_PauseBtn()
	{
		if(Time.realtimeSinceStartup > 1.0f && !GameOverGroup.GameOverScreen.isVisible && !PlayerController.gameOver)
			PauseGame(true); 
	}

	//////////////////////
	//////////////////////

	
	//////////////////////
	//////////////////////

	void OnApplicationPause (bool pauseStatus) 
	{
		if(pauseStatus == false && Time.realtimeSinceStartup > 1.0f && !GameOverGroup.GameOverScreen.isVisible && !PlayerController.gameOver)
			PauseGame(true); 		
	}
	
	float[] previousTime = new float[32];
	//////////////////////
	//////////////////////
	public void PauseGame(bool doPause)
	{
		PowerManager.isPaused = doPause;

		if(doPause)
		{   
			for(int i=0;i<32;++i)
			{
				previousTime[i] = TimeX.time[i]; 
				TimeX.time[i] = 0;
			}
			
			pauseItem.SetActive(true);
			gameObject.SetActive(false);
		}
		else
		{
			for(int i=0;i<32;++i)
				TimeX.time[i] = previousTime[i];
		}
	}
}
