using UnityEngine;

/// <summary>
/// Shows the running power and counts its seconds down; hides itself when the count reaches 0.
/// </summary>
public class CurrentPowerStatus : MonoBehaviour
{
	public enum CurrentPower
	{
		TIMESLOW,
		BLACKHOLE,
		HIGH
	}

	public static CurrentPowerStatus Instance;
	public TextMesh statusText;

	CurrentPower currentPower;
	float secondsLeft;

	void Awake()
	{
		Instance = this;
	}

	public void PowerActivated(CurrentPower power, float seconds)
	{
		currentPower = power;
		secondsLeft = seconds;
		gameObject.SetActive(true);
		ShowCount();
	}

	public void HideSelf()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		secondsLeft -= Time.deltaTime;
		if(secondsLeft <= 0)
			HideSelf();
		else
			ShowCount();
	}

	void ShowCount()
	{
		statusText.text = currentPower + " " + Mathf.CeilToInt(secondsLeft);
	}
}
