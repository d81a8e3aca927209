/*
 * Pause screen. On each enable it shows a random quote from the game over screen's list, and each
 * frame it passes taps to ButtonClickAnimation. Every action returns early while the game over
 * screen is visible. Home unpauses, hides the pause item, zeroes the first timer slot and goes
 * home; resume hides the pause item and runs a countdown on one-second Invoke calls before
 * unpausing.
 */
using UnityEngine;


public class PauseScreenController : MonoBehaviour {

	public Camera guiCamera;
	public InGameMenuController inGameMenuCntrl;
	public UILabel quoteLabel;
	public TextMesh soundText;

	int Counter;
	public TextMesh CounterText;

	void OnEnable()
	{
		quoteLabel.text = GameOverGroup.GameOverScreen.Instance.quoteList.GetRandom ();
	}

	void Start () {
	}
	
	void Update ()
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);

	}

	void Action_Home()
	{
		if(GameOverGroup.GameOverScreen.isVisible)return;

		inGameMenuCntrl.PauseGame (false);
		inGameMenuCntrl.pauseItem.SetActive (false);
		TimeX.time [0] = 0;

		GameResetDelegate.Instance.GoToHome();
	}

	void Action_ResumeGame()
	{
		if(GameOverGroup.GameOverScreen.isVisible)return;

		inGameMenuCntrl.pauseItem.SetActive (false);
		// Counter starts at 3 and "3" shows at once; RunCounter then steps it down.
		Counter = 3;
		CounterText.gameObject.SetActive (true);
		CounterText.text = Counter.ToString ();
		Invoke ("RunCounter", 1f);
	}

	void Action_Sound()
	{
		if(GameOverGroup.GameOverScreen.isVisible)return;

		SettingsScreen.Instance.Action_Sound ();
		// The label is read from the static flag after the toggle, so it always matches the
		// settings screen's state.
		soundText.text = SettingsScreen.isSoundOn ? "On" : "Off";
	}

	void RunCounter()
	{
		Counter--;
		// Trace: 3 becomes 2, then 1, then 0 ("GO"), and at -1 play resumes without rescheduling,
		// so resuming takes four seconds after the tap.
		if (Counter == -1) {
			inGameMenuCntrl.PauseGame (false);
			CounterText.gameObject.SetActive (false);
			inGameMenuCntrl.gameObject.SetActive (true);
			return;
		} else if (Counter == 0) {
			CounterText.text = "GO";
		} else {
			CounterText.text = Counter.ToString ();
		}
		Invoke ("RunCounter", 1f);
	}
}
