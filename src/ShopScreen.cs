/*
 * Shop for lengthening three timed power-ups with gems. LoadData reads each stored duration from
 * CryptoPrefs (10 if absent) and writes a multiplier and cost into its row; row 0 is bullet time,
 * 1 black hole (bought via Action_Buy_UltimateMagnet) and 2 mega jump. Each buy handler parses the
 * displayed cost back from its row, deducts it from GameResetDelegate.TotalGems and saves, adds 10
 * to the duration, then reloads. If there are too few gems, a play-more message slides in and out
 * instead. Action_GetCoins and Action_GoBack swap between the gem view and the upgrade view.
 */
using UnityEngine;
using CryptographyLib;

/// <summary>
/// One shop row: multiplier label, cost label, and the button that is hidden once the row is maxed.
/// </summary>
[System.Serializable]
public class MutiplierText_CostText_ButtonObject
{
	public TextMesh MutiplierText;
	public TextMesh CostText;
	public GameObject ButtonObject;
}

public class ShopScreen : MonoBehaviour
{
	
	public Camera guiCamera;

	
	public GameObject MainMenu;
	public TextMesh totalCoinsText;
	public GameObject PowerUpgradeView;
	public GameObject GetCoinsView;
	public Transform PlayMoreMsg;
	public AnimationCurveXYZ curveXYZ;
	bool isAnimating;

	/// <summary>
	/// LoadData and the buy handlers index entries 0, 1 and 2, so the array needs at least three
	/// filled entries.
	/// </summary>
	public MutiplierText_CostText_ButtonObject[] _mutiplierText_CostText_ButtonObject = new MutiplierText_CostText_ButtonObject[3];

	/// <summary>
	/// The first LoadData call only refreshes the gem total and leaves the row labels as authored;
	/// later calls recompute them.
	/// </summary>
	bool firstTime = true;

	void LoadData()
	{

		totalCoinsText.text = GameResetDelegate.TotalGems.ToString ();

		if (firstTime) {
			firstTime = false;
			return;
		}

		int Time_BulletTime = 10;
		int Time_BlackHole = 10;
		int Time_MegaJump = 10;
		int Multiply = 0;

		if (!CryptoPrefs.GetInt ("Time_BulletTime", out Time_BulletTime))
			Time_BulletTime = 10;
		// A duration of 10 gives 1x at a cost of 3000; after one purchase, 20 gives 2x at 6000.
		Multiply = (int)(Time_BulletTime / 10f);

		// A duration of 300 or more gives a multiplier of 30, which hides the button, though the
		// labels still update.
		if (Multiply >= 30) {
			_mutiplierText_CostText_ButtonObject [0].ButtonObject.SetActive(false);
		}
		_mutiplierText_CostText_ButtonObject [0].MutiplierText.text = Multiply + "x";
		// The cost is kept only as label text, which the buy handlers parse back.
		_mutiplierText_CostText_ButtonObject [0].CostText.text = (Multiply * 3000) + string.Empty;

		if (!CryptoPrefs.GetInt ("Time_BlackHole", out Time_BlackHole))
			Time_BlackHole = 10;
		Multiply = (int)(Time_BlackHole / 10f);

		if (Multiply >= 30) {
			_mutiplierText_CostText_ButtonObject [1].ButtonObject.SetActive(false);
		}
		_mutiplierText_CostText_ButtonObject [1].MutiplierText.text = Multiply + "x";
		_mutiplierText_CostText_ButtonObject [1].CostText.text = (Multiply * 3000) + string.Empty;

		if (!CryptoPrefs.GetInt ("Time_MegaJump", out Time_MegaJump))
			Time_MegaJump = 10;
		Multiply = (int)(Time_MegaJump / 10f);

		if (Multiply >= 30) {
			_mutiplierText_CostText_ButtonObject [2].ButtonObject.SetActive(false);
		}
		_mutiplierText_CostText_ButtonObject [2].MutiplierText.text = Multiply + "x";
		_mutiplierText_CostText_ButtonObject [2].CostText.text = (Multiply * 3000) + string.Empty;


	}
	
	void OnEnable()
	{
		// Each enable resets to the upgrade view with the message hidden, then refreshes the
		// labels.
		PlayMoreMsg.gameObject.SetActive (false);
		GetCoinsView.SetActive (false);
		PowerUpgradeView.SetActive (true);
		LoadData ();
	}
	
	void Update()
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);
		
	}
	
	void Action_GoHome()
	{
		gameObject.SetActive(false);
		
		MainMenu.SetActive(true);

		
	}

	void NotEnoughCoins()
	{
		// The isAnimating flag blocks overlapping runs until the message is hidden again.
		if (isAnimating) return;
		isAnimating = true;
		PlayMoreMsg.gameObject.SetActive(true);
		// The start position is captured first so that the second Animate call returns the message
		// to it.
		Vector3 OriginalPosition = PlayMoreMsg.localPosition;
		Vector3 TargetPos = OriginalPosition;
		TargetPos.y = -9.93f;
		PlayMoreMsg.Animate (Velrevia_TweenConstants.Mode.LocalPosition, TargetPos, 0.5f, 0f, false, curveXYZ, Vector3.one, null);
		// After the return move completes, a 3-second WaitAndCall hides the message and clears
		// isAnimating.
		PlayMoreMsg.Animate (Velrevia_TweenConstants.Mode.LocalPosition, OriginalPosition, 0.5f, 0.6f, false, curveXYZ, Vector3.one, delegate {
			VelreviaMethodInvoker.Instance.WaitAndCall(3f, delegate {isAnimating = false; PlayMoreMsg.gameObject.SetActive(false);});
		});

	}
	
	void Action_Buy_BulletTime()
	{
		int Time_BulletTime =0;
		if (!CryptoPrefs.GetInt ("Time_BulletTime", out Time_BulletTime))
			Time_BulletTime = 10;

		// int.Parse throws if the cost label is not a plain integer, such as a non-numeric
		// authored label before LoadData has rewritten it.
		int Cost = int.Parse( _mutiplierText_CostText_ButtonObject[0].CostText.text);
		// Having exactly enough is allowed: 3000 gems minus a 3000 cost is zero, not negative.
		if( GameResetDelegate.TotalGems - Cost <0 )
		{
			NotEnoughCoins();
			return;
		}
		// The gems are deducted and saved before the new duration is written; PlayerPrefs.Save
		// then writes pending prefs to disk.
		GameResetDelegate.TotalGems = GameResetDelegate.TotalGems - Cost;
		GameResetDelegate.Instance.SaveTotalGems ();
		Time_BulletTime += 10;
		CryptoPrefs.SetInt ("Time_BulletTime", Time_BulletTime);
		PlayerPrefs.Save ();
		// Reloading shows the reduced gem total and the row's new multiplier and cost, such as 2x
		// at 6000.
		LoadData ();
	}

	void Action_Buy_MegaJump()
	{
		int Time_MegaJump =0;
		if (!CryptoPrefs.GetInt ("Time_MegaJump", out Time_MegaJump))
			Time_MegaJump = 10;

		// Mega jump reads its cost from row 2, not row 1.
		int Cost = int.Parse( _mutiplierText_CostText_ButtonObject[2].CostText.text);
		if( GameResetDelegate.TotalGems - Cost <0 )
		{
			NotEnoughCoins();
			return;
		}
		GameResetDelegate.TotalGems = GameResetDelegate.TotalGems - Cost;
		GameResetDelegate.Instance.SaveTotalGems ();
		Time_MegaJump += 10;
		CryptoPrefs.SetInt ("Time_MegaJump", Time_MegaJump);
		PlayerPrefs.Save ();
		LoadData ();
	}

	void Action_Buy_UltimateMagnet()
	{
		int Time_BlackHole =0;
		if (!CryptoPrefs.GetInt ("Time_BlackHole", out Time_BlackHole))
			Time_BlackHole = 10;

		// The magnet purchase uses the Time_BlackHole key and row 1.
		int Cost = int.Parse( _mutiplierText_CostText_ButtonObject[1].CostText.text);
		if( GameResetDelegate.TotalGems - Cost <0 )
		{
			NotEnoughCoins();
			return;
		}
		GameResetDelegate.TotalGems = GameResetDelegate.TotalGems - Cost;
		GameResetDelegate.Instance.SaveTotalGems ();
		Time_BlackHole += 10;
		CryptoPrefs.SetInt ("Time_BlackHole", Time_BlackHole);
		PlayerPrefs.Save ();
		LoadData ();
	}

	void Action_GetCoins ()
	{
		GetCoinsView.SetActive (true);
		PowerUpgradeView.SetActive (false);
	}

	void Action_GoBack ()
	{
		GetCoinsView.SetActive (false);
		PowerUpgradeView.SetActive (true);
	}
}
