/*
 * Settings screen, reached by other screens through the static Instance and the static isSoundOn
 * flag. On each enable it snaps both groups back to the origin, shows the log-out button only when
 * a Facebook handler exists and reports a login, and reapplies the sound state. Credits and Back
 * only set target x positions, which Update eases toward.
 */
using UnityEngine;
using Facebook;
using CryptographyLib;

public class SettingsScreen : UIScreen
{
	
	public Camera guiCamera;
	public GameObject loggedoutBtn;

	public static SettingsScreen Instance;

	public GameObject mainUI;
	public Transform Group;
	public Transform FullGroup;

	Vector3 TargetGroup;
	Vector3 TargetFullGroup;

	public TextMesh soundText;
	public static bool isSoundOn = true;

	void Start()
	{
		// Instance stays null until this object's Start has run.
		Instance = this;
		gameObject.SetActive(false);
	}

	void Update()
	{
		ButtonClickAnimation.ProcessInput(this, guiCamera);

		// Lerp with deltaTime times 10 closes about a sixth of the remaining gap per frame at 60
		// fps.
		Group.localPosition = Vector3.Lerp(Group.localPosition, TargetGroup, Time.deltaTime * 10);
		FullGroup.localPosition = Vector3.Lerp(FullGroup.localPosition, TargetFullGroup, Time.deltaTime * 10);
	}

	void Action_GoHome()
	{
		gameObject.SetActive(false);

		mainUI.SetActive(true);
	}

	void Action_FacebookLogOut()
	{
		FacebookHandleNew.Instance.LogOut ();
		loggedoutBtn.SetActive(false);
	}

	void Action_RateUs()
	{
		Application.OpenURL (GameOverGroup.GameOverScreen.LinkFeed);
	}

	void OnEnable()
	{
		Group.localPosition = Vector3.zero;
		FullGroup.localPosition = Vector3.zero;
		if(FacebookHandleNew.Instance)loggedoutBtn.SetActive(FacebookHandleNew.Instance.isLoggedIn);
	
		SetSound ();
	}

	void Action_Credits()
	{
		TargetGroup.x = -50;
		TargetFullGroup.x = -29.87851f;


	}

	void Action_Back()
	{
		TargetGroup.x = 0;
		TargetFullGroup.x = 0;
	}

	public void Action_Sound()
	{
		isSoundOn = !isSoundOn;
		SetSound ();
	}

	void SetSound()
	{
		soundText.text = isSoundOn ? "On" : "Off";
		// Sound is muted globally through AudioListener.volume, set to 0 or 1.
		AudioListener.volume = isSoundOn?1:0;
	}

}
