using UnityEngine;

/// <summary>
/// Runs the player forward while enabled, changes lane on a left or right swipe, jumps on an up
/// swipe, and ends the run on a knife hit.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController Instance;
	public static bool gameOver;

	public Transform playerTransform;
	public float speed = 20;
	public float maxJumpHeight = 30;
	public float jumpTime = 1;
	// Pixels a finger must travel for a swipe.
	public float swipeLength = 50;

	Vector3 startPosition;
	int lane;
	float jumpElapsed = -1;
	Vector3 swipeStart;

	void Awake()
	{
		Instance = this;
		gameOver = false;
		startPosition = playerTransform.position;
	}

	void Update()
	{
		// Slot 0 scales the player's time, so a pause, which zeroes it, stops the player.
		if(gameOver || TimeX.time[0] == 0)
			return;

		Vector3 position = playerTransform.position;
		position.z += speed * Time.deltaTime * TimeX.time[0];

		if(jumpElapsed >= 0)
		{
			jumpElapsed += Time.deltaTime * TimeX.time[0];
			float t = Mathf.Min(jumpElapsed / jumpTime, 1);
			// A parabola that peaks at maxJumpHeight halfway through and lands at t = 1.
			position.y = startPosition.y + maxJumpHeight * 4 * t * (1 - t);
			if(t >= 1)
				jumpElapsed = -1;
		}

		if(InputX.GetMouseButtonDown(0))
		{
			swipeStart = Input.mousePosition;
		}
		else if(InputX.GetMouseButtonUp(0))
		{
			Vector3 swipe = Input.mousePosition - swipeStart;
			if(Mathf.Abs(swipe.x) > swipeLength && Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
				lane = Mathf.Clamp(lane + (swipe.x > 0 ? 1 : -1), -1, 1);
			else if(swipe.y > swipeLength)
				InitJump();
		}
		// Lanes are x = -5, 0 and 5, as coins, knives and power-ups use.
		position.x = lane * 5;
		playerTransform.position = position;
	}

	/// <summary>
	/// Starts a jump from the ground; a jump already under way goes on.
	/// </summary>
	public void InitJump()
	{
		if(jumpElapsed >= 0)
			return;
		jumpElapsed = 0;
		SoundManager.Instance.PlayJumpSound();
	}

	/// <summary>
	/// A knife hit: acts once per run. Knives fly past the menu too, so hits count only while
	/// the controller is enabled, from StartGame to GoToHome.
	/// </summary>
	public void Burst()
	{
		if(gameOver || !enabled)
			return;
		gameOver = true;
		SoundManager.Instance.PlayFruitSmash();
		GameResetDelegate.Instance.GameEnds();
		// GameEnds saves the score 2 seconds later; the screen opens after that to show it.
		Invoke("ShowGameOverScreen", 2.5f);
	}

	void ShowGameOverScreen()
	{
		GameResetDelegate.Instance.ShowGameOver(true);
	}

	public void ResetPosition()
	{
		lane = 0;
		jumpElapsed = -1;
		playerTransform.position = startPosition;
		gameOver = false;
	}
}
