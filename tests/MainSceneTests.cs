/*
 * Plays the main scene as a player would, through the Play base class: Load opens the scene, Scene
 * taps named buttons, swipes and reads texts, Host steps frames and seconds, Player is the
 * runner's transform, and RunUntil steps time until a condition holds or a time limit passes. Most
 * tests tap StartGame, often make the runner invincible so that knives cannot end the run, and
 * then check what they test. That covers the track pieces and their pools, score and gems, the
 * menu screens, values stored in CryptoPrefs, and the "Sound:", "Google Play:", "Facebook:" and
 * "Ad:" lines logged to Printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CryptographyLib;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The main game scene, played through the example's scene as a player plays it.</summary>
public class MainSceneTests : Play
{
	/// <summary>
	/// Returns every object of type T that FindObjectsOfType finds, cast to a typed array.
	/// </summary>
	static T[] All<T>() where T : Object => (T[])Object.FindObjectsOfType(typeof(T));

	// Knives cannot end a run that only checks what it tests.
	static void StartInvincibleRun()
	{
		Load();
		Scene.Tap("StartGame");
		PowerManager.isInvinsibles = true;
	}

	// With every pooled piece on the track far ahead, creation waits; once they are all far behind
	// and back in the pool, it places one ahead again.
	static void AllOnTheTrackThenBehind<T>(List<T> pool, Action<T, Vector3> activateTo, float seconds) where T : Component
	{
		// Every piece is captured first, so the pieces can still be moved after they leave the
		// pool. The loop below goes over a copy of the pool, so activation can change the pool
		// list without breaking it.
		T[] all = All<T>();
		foreach (T piece in pool.ToArray())
			activateTo(piece, Player.position + Vector3.forward * 1000);
		Host.Run(seconds);
		foreach (T piece in all)
			piece.transform.position = Player.position + Vector3.back * 1000;
		// The run succeeds once any piece is placed ahead of the runner again within 25 seconds.
		RunUntil(() => all.Any(piece => piece.transform.position.z > Player.position.z), 25);
	}

	// Runs until a knife hit, then until the game-over screen has opened.
	static void PlayUntilGameOver()
	{
		Scene.Tap("StartGame");
		// The limit is 30 seconds for a knife hit. The extra 3 seconds let the game-over screen
		// open.
		RunUntil(() => PlayerController.gameOver, 30);
		Host.Run(3);
	}

	[Fact]
	public void LoadShowsTheMainMenuAndReadsTheStoredGems()
	{
		CryptoPrefs.SetInt("TotalGems", 1234);
		Load();
		// The stored gem total is read during Load.
		Assert.Equal(1234, GameResetDelegate.TotalGems);
		Assert.NotNull(GameObject.Find("StartGame"));
		// Each of these screens exists but is inactive, so Find by name returns null. Their
		// Instance references are still set.
		foreach (string hidden in new[] { "SettingsScreen", "LeaderBoardScreen", "ShopScreen", "GameOverScreen", "PauseScreen", "InGameMenu" })
			Assert.Null(GameObject.Find(hidden));
		Assert.True(SettingsScreen.Instance && LeaderBoardScreen.Instance && GameOverGroup.GameOverScreen.Instance);
	}

	[Fact]
	public void StartingARunRunsThePlayerTheScoreAndTheTaunts()
	{
		Load();
		Assert.True(Scene.Tap("StartGame"));
		PowerManager.isInvinsibles = true;
		Host.Run(11);
		// After 11 seconds the runner is 220 to 245 units down the track, and the score shown is
		// between 180 and 222.
		Assert.InRange(Player.position.z, 220, 245);
		Assert.InRange(int.Parse(Scene.Text("ScoreText")), 180, 222);
		Assert.Null(GameObject.Find("StartGame"));
		Assert.Contains("Sound: Knife taunt", Printed);
	}

	[Fact]
	public void SwipesChangeLaneWithinTheThreeLanesAndJump()
	{
		StartInvincibleRun();
		// The lanes are at x -5, 0 and 5. A second left swipe in the left lane, like a right swipe
		// in the right lane, must leave x unchanged.
		Scene.Swipe("left");
		Assert.Equal(-5, Player.position.x);
		Scene.Swipe("left");
		Assert.Equal(-5, Player.position.x);
		SwipeToLane(5);
		Scene.Swipe("right");
		Assert.Equal(5, Player.position.x);
		Scene.Swipe("up");
		Assert.Contains("Sound: Jump", Printed);
		float peak = 0;
		// A jump peaks about 30 units above the ground height 5.4 within 40 frames and lands back
		// on 5.4. It leaves TimeX slot 0 above 1.
		for (int i = 0; i < 40; i++, Host.Frame())
			peak = Math.Max(peak, Player.position.y);
		Assert.InRange(peak, 5.4f + 29.9f, 5.4f + 30.01f);
		Assert.Equal(5.4f, Player.position.y, 3);
		Assert.True(TimeX.time[0] > 1);
	}

	[Fact]
	public void MapTilesLeadTheRunAndAreReusedBehindIt()
	{
		StartInvincibleRun();
		Host.Run(40);
		MapDecentralized[] tiles = All<MapDecentralized>();
		// After 40 seconds the furthest tile is 450 to 550 units ahead. Each tile stands on a
		// multiple of 50 and none is more than 350 behind, with 15 to 19 tiles in all.
		Assert.InRange(tiles.Max(t => t.transform.position.z), Player.position.z + 450, Player.position.z + 550);
		Assert.All(tiles, t => Assert.True(t.transform.position.z % 50 == 0 && t.transform.position.z > Player.position.z - 350));
		Assert.InRange(tiles.Length, 15, 19);
	}

	[Fact]
	public void PassingACoinGroupPicksUpItsCoins()
	{
		StartInvincibleRun();
		CoinsDecentralized group = null;
		// This picks a group that is out of the pool and more than 30 units ahead. The runner
		// steers into its lane and passes 20 units beyond it, collecting 3 to 10 gems.
		RunUntil(() => (group = All<CoinsDecentralized>().FirstOrDefault(g => !CoinsCreationManager.Instance.pool.Contains(g) && g.transform.position.z > Player.position.z + 30)) != null, 15);
		SwipeToLane(group.transform.position.x);
		RunUntil(() => Player.position.z > group.transform.position.z + 20, 15);
		Assert.InRange(int.Parse(Scene.Text("GemsText")), 3, 10);
		Assert.Contains("Sound: Coin", Printed);
		// Back in the pool once a far distance behind, whole again, and maybe on the track again.
		Host.Run(15);
		// Fifteen seconds later the group is either back in the pool or placed ahead again, and
		// all its coins are active once more.
		Assert.True(CoinsCreationManager.Instance.pool.Contains(group) || group.transform.position.z > Player.position.z);
		Assert.All(group.allCoins, coin => Assert.True(coin.activeSelf));
		AllOnTheTrackThenBehind(CoinsCreationManager.Instance.pool, (group, at) => group.ActivateTo(at), 6);
	}

	[Fact]
	public void KnivesAndObstaclesWaitTenSecondsThenKnivesFlyAtThePlayerAndBurstItUnlessInvincible()
	{
		StartInvincibleRun();
		// For the first 9.9 seconds no knife is enabled and every obstacle stays in its pool.
		for (float end = Time.time + 9.9f; Time.time < end; Host.Frame())
			Assert.True(!All<KnifeDecenteralized>().Any(k => k.enabled) && All<ObstacleDecenteralized>().All(ObstacleGenerator.Instance.pool.Contains));
		KnifeDecenteralized knife = null;
		RunUntil(() => (knife = All<KnifeDecenteralized>().FirstOrDefault(k => k.enabled)) != null, 1);
		float z = knife.transform.position.z;
		Host.Frame();
		// In one frame a flying knife moves 50/30 units toward negative z, about 1.667 units.
		Assert.Equal(-50f / 30, knife.transform.position.z - z, 3);
		Host.Run(5);
		Assert.False(PlayerController.gameOver);
		// Knives more than 20 units behind the runner are back in the knife pool.
		Assert.All(All<KnifeDecenteralized>().Where(k => k.transform.position.z < Player.position.z - 20), k => Assert.Contains(k, KnifeGenerator.Instance.pool));
		// With all twenty knives in flight, spawning waits until they come back.
		foreach (KnifeDecenteralized k in All<KnifeDecenteralized>())
			k.ActivateTo(Player.position + Vector3.forward * 200);
		Host.Run(2.5f);
		RunUntil(() => All<KnifeDecenteralized>().Any(k => k.enabled && k.transform.position.z > Player.position.z + 100), 3);
		// With invincibility off, a flying knife must end the run within 20 seconds and log the
		// smash sound.
		PowerManager.isInvinsibles = false;
		RunUntil(() => PlayerController.gameOver, 20);
		Assert.Contains("Sound: Fruit smash", Printed);
	}

	[Fact]
	public void ObstaclesShowWithOneBlockHiddenAndAreRecycledBehind()
	{
		StartInvincibleRun();
		ObstacleDecenteralized obstacle = null;
		RunUntil(() => (obstacle = All<ObstacleDecenteralized>().FirstOrDefault(o => !ObstacleGenerator.Instance.pool.Contains(o))) != null, 25);
		// A placed obstacle shows exactly two of its ToHide blocks.
		Assert.Equal(2, obstacle.ToHide.Count(block => block.activeSelf));
		// It returns to the pool only once it is more than 10 units behind, with all its blocks
		// active again.
		RunUntil(() => ObstacleGenerator.Instance.pool.Contains(obstacle), 30);
		Assert.True(obstacle.transform.position.z + 10 < Player.position.z);
		Assert.All(obstacle.ToHide, block => Assert.True(block.activeSelf));
		AllOnTheTrackThenBehind(ObstacleGenerator.Instance.pool, (obstacle, at) => obstacle.ActivateTo(at), 20);
	}

	[Fact]
	public void TouchingAPickupStartsItsPowerWithACountdown()
	{
		StartInvincibleRun();
		PowerDecentralized pickup = null;
		RunUntil(() => (pickup = (PowerDecentralized)Object.FindObjectOfType(typeof(PowerDecentralized))) != null, 31);
		SwipeToLane(pickup.transform.position.x);
		RunUntil(() => Scene.Text("PowerStatus") != null, 20);
		// The status shows the power's name with 10 seconds left. It shows 5 after five seconds
		// and is gone after 10.1.
		Assert.Matches("^(TIMESLOW|HIGH|BLACKHOLE) 10$", Scene.Text("PowerStatus"));
		Host.Run(5);
		Assert.EndsWith(" 5", Scene.Text("PowerStatus"));
		Host.Run(5.1f);
		Assert.Null(Scene.Text("PowerStatus"));
	}

	[Fact]
	public void ABonusMakesThePlayerInvincibleAndClearsTheKnivesFor40Seconds()
	{
		Load();
		Scene.Tap("StartGame");
		// Invoke with delay 0 starts the black-fear power by name. After one frame the runner is
		// invincible and every knife is parked at z -1000.
		PowerManager.Instance.Invoke("Activate_BlackFear", 0);
		Host.Frame();
		Assert.True(PowerManager.isInvinsibles);
		Assert.All(All<KnifeDecenteralized>(), k => Assert.Equal(-1000, k.transform.position.z));
		// At 39.5 seconds the run is still going, and by 40.5 the invincibility has ended.
		Host.Run(39.5f);
		Assert.False(PlayerController.gameOver);
		Host.Run(1);
		Assert.False(PowerManager.isInvinsibles);
	}

	[Fact]
	public void AKnifeHitEndsTheRunThenKeepsTheBestScoreAndShowsThisOne()
	{
		CryptoPrefs.SetInt("TotalGems", 100);
		CryptoPrefs.SetInt("Score", 99999);
		Load();
		Scene.Tap("StartGame");
		RunUntil(() => PlayerController.gameOver, 30);
		GameResetDelegate game = GameResetDelegate.Instance;
		// The gem count is set after the knife hit, before the screen reads it, so the screen and
		// the total show 4 and 100 + 4 = 104.
		game.CollectedGems = 4;
		// A tap on pause after game over must not open the pause screen.
		Scene.Tap("PauseBtn");
		Host.Run(1.8f);
		// The game-over screen is not open at 1.8 seconds and is open by 2.8.
		Assert.Null(GameObject.Find("GameOverScreen"));
		Host.Run(1);
		// The final score shown is the run's Score plus 8. The stored best of 99999 is kept and
		// submitted, because this run scores less.
		Assert.Equal(((int)game.Score + 8).ToString(), Scene.Text("FinalScore"));
		Assert.Equal("4", Scene.Text("FinalGems"));
		Assert.NotNull(Scene.Text("Quote"));
		Assert.Equal(104, GameResetDelegate.TotalGems);
		Assert.True(CryptoPrefs.GetInt("Score", out int best) && best == 99999);
		Assert.Contains("Google Play: 99999 submitted to HighScore", Printed);
		Assert.Contains("Google Play: 4 submitted to HighestGemsCollected", Printed);
		Assert.Null(GameObject.Find("PauseScreen"));
		Assert.Contains("Sound: Fruit smash", Printed);
	}

	[Fact]
	public void GoingHomeAfterTheThirdGameOverShowsTheAdLoadedThen()
	{
		Load();
		for (int run = 1; run <= 3; run++)
		{
			PlayUntilGameOver();
			// The full-screen ad is loaded only by the third game over and is shown only when
			// going home after it. Opening the shop afterwards shows no second ad.
			Assert.Equal(run == 3, Printed.Contains("Ad: full-screen ad loaded"));
			Assert.True(Scene.Tap("GoHome"));
			Assert.Equal(run == 3, Printed.Contains("Ad: full-screen ad shown"));
		}
		Assert.NotNull(GameObject.Find("StartGame"));
		Scene.Tap("Shop");
		Assert.Single(Printed.Split('\n'), line => line.Contains("Ad: full-screen ad shown"));
		// Going home puts the runner back at (0, 5.4, 0) and disables its controller.
		Assert.Equal((0f, 5.4f, 0f), (Player.position.x, Player.position.y, Player.position.z));
		Assert.False(PlayerController.Instance.enabled);
		Assert.Contains("Sound: Background music", Printed);
	}

	[Fact]
	public void GameOverInvitesAndPostsAfterLoggingIn()
	{
		Load();
		PlayUntilGameOver();
		Scene.Tap("FacebookInviteFriends");
		Assert.Contains("Facebook: logged in", Printed);
		// The invite first logs in. The request is not sent at 1.9 seconds but is sent by 2.1.
		Host.Run(1.9f);
		Assert.DoesNotContain("Facebook: request", Printed);
		Host.Run(0.2f);
		Assert.Contains("Facebook: request \"Play ", Printed);
		Scene.Tap("FacebookFeed");
		Assert.Contains("Facebook: feed post \"My Score High score is " + GameResetDelegate.HighScore + ". Can you beat my score?\"", Printed);
	}

	[Fact]
	public void PauseIsIgnoredInTheFirstSecondThenStopsPlayWithAQuote()
	{
		Load(0);
		Scene.Tap("StartGame");
		// A pause tap in the first second of a run is ignored. After one second, sending
		// OnApplicationPause with false pauses the game, shows a quote, sets every TimeX slot to 0
		// and stops the runner.
		Scene.Tap("PauseBtn");
		Assert.Null(GameObject.Find("PauseScreen"));
		Host.Run(1);
		Host.Send("OnApplicationPause", false);
		Host.Frame();
		Assert.NotNull(Scene.Text("Quote"));
		Assert.All(TimeX.time, slot => Assert.Equal(0, slot));
		float z = Player.position.z;
		Host.Run(1);
		Assert.Equal(z, Player.position.z);
	}

	[Fact]
	public void ResumeCountsThreeTwoOneGoThenPlayGoesOn()
	{
		Load();
		Scene.Tap("StartGame");
		Scene.Tap("PauseBtn");
		Scene.Tap("ResumeGame");
		var shown = new List<string> { Scene.Text("Counter") };
		// Each change of the counter text is recorded over 130 frames. It must read 3, 2, 1, GO
		// and then vanish, with TimeX slot 1 back at 1 and the pause button shown.
		for (int frame = 0; frame < 130; frame++, Host.Frame())
			if (Scene.Text("Counter") != shown[^1])
				shown.Add(Scene.Text("Counter"));
		Assert.Equal(new[] { "3", "2", "1", "GO", null }, shown);
		Assert.Equal(1, TimeX.time[1]);
		Assert.NotNull(GameObject.Find("PauseBtn"));
	}

	[Fact]
	public void PauseScreenTogglesSoundAndGoesHome()
	{
		Load();
		Scene.Tap("StartGame");
		Scene.Tap("PauseBtn");
		// The pause screen's sound button sets the listener volume to 0 and back to 1.
		Scene.Tap("Sound");
		Assert.Equal("Off", Scene.Text("SoundText"));
		Assert.Equal(0, AudioListener.volume);
		Scene.Tap("Sound");
		Assert.Equal(1, AudioListener.volume);
		Scene.Tap("Home");
		Assert.NotNull(GameObject.Find("StartGame"));
		// Home leaves the game unpaused but stopped. The score stays fixed for 11 seconds and no
		// knife taunt plays.
		Assert.False(PowerManager.isPaused);
		float score = GameResetDelegate.Instance.Score;
		Host.Run(11);
		Assert.Equal(score, GameResetDelegate.Instance.Score);
		Assert.DoesNotContain("Sound: Knife taunt", Printed);
	}

	[Fact]
	public void ShopSellsPowerUpgradesForGems()
	{
		CryptoPrefs.SetInt("TotalGems", 7000);
		CryptoPrefs.SetInt("Time_MegaJump", 300);
		Load();
		Scene.Tap("Shop");
		// With 7000 gems, bullet time is at 1x and costs 3000. The stored MegaJump time of 300
		// means it has no buy button.
		Assert.Equal(("7000", "1x", "3000"), (Scene.Text("TotalGems"), Scene.Text("BulletTimeMultiplier"), Scene.Text("BulletTimeCost")));
		Assert.Null(GameObject.Find("Buy_MegaJump"));
		Scene.Tap("Buy_BulletTime");
		// One purchase leaves 4000 gems, bullet time at 2x, a next cost of 6000 and a stored time
		// of 20 seconds.
		Assert.Equal(("4000", "2x", "6000"), (Scene.Text("TotalGems"), Scene.Text("BulletTimeMultiplier"), Scene.Text("BulletTimeCost")));
		Assert.True(CryptoPrefs.GetInt("Time_BulletTime", out int seconds) && seconds == 20);
		// The next purchase costs 6000, more than the 4000 held, so the gems stay the same. A
		// PlayMore prompt slides in instead.
		Scene.Tap("Buy_BulletTime");
		Assert.Equal("4000", Scene.Text("TotalGems"));
		Host.Run(0.5f);
		// At 0.5 seconds the prompt is at y -9.93. It still shows at 3.8 seconds and is gone by
		// 4.3.
		Assert.Equal(-9.93f, GameObject.Find("PlayMore").transform.localPosition.y, 3);
		Host.Run(3.3f);
		Assert.NotNull(Scene.Text("PlayMore"));
		Host.Run(0.5f);
		Assert.Null(Scene.Text("PlayMore"));
		// GetCoins hides the buy panel, and GoBack brings it back.
		Scene.Tap("GetCoins");
		Assert.Null(GameObject.Find("Buy_BulletTime"));
		Scene.Tap("GoBack");
		Assert.NotNull(GameObject.Find("Buy_BulletTime"));
	}

	[Fact]
	public void SettingsToggleSoundSlideCreditsAndLogOut()
	{
		Load();
		FB.IsLoggedIn = true;
		Scene.Tap("Settings");
		Scene.Tap("Sound");
		Assert.Equal((0f, "Off"), (AudioListener.volume, Scene.Text("SoundText")));
		Scene.Tap("Sound");
		Assert.Equal((1f, "On"), (AudioListener.volume, Scene.Text("SoundText")));
		Scene.Tap("Credits");
		Host.Run(1);
		// Credits slides the settings group to x -50 within one second, and Back slides it to 0.
		Assert.Equal(-50, SettingsScreen.Instance.Group.localPosition.x, 2);
		Assert.True(Scene.Tap("Back"));
		Host.Run(1);
		Assert.Equal(0, SettingsScreen.Instance.Group.localPosition.x, 2);
		// Logging out clears FB.IsLoggedIn and hides the logout button. RateUs logs an opened URL.
		Scene.Tap("FacebookLogOut");
		Assert.False(FB.IsLoggedIn);
		Assert.Null(GameObject.Find("FacebookLogOut"));
		Scene.Tap("RateUs");
		Assert.Contains("Open URL: https://apps.facebook.com/YOUR_APP_NAMESPACE", Printed);
		Scene.Tap("GoHome");
		Assert.NotNull(GameObject.Find("StartGame"));
	}

	[Fact]
	public void MainMenuButtonsAndTheExitDialog()
	{
		Load();
		Scene.Tap("LeaderBoard");
		Assert.Contains("Google Play: leaderboard HighScore", Printed);
		Scene.Tap("PlayStore");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Printed);
		Scene.Tap("Mission");
		Assert.Contains("Load level: MissionGamePlay", Printed);
		// Escape opens the quit dialog. Answering NO leaves the game running, and the YES after a
		// second Escape logs Quit.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		AndroidDialog.Answer(AndroidDialogResult.NO);
		Assert.DoesNotContain("Quit", Printed);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		AndroidDialog.Answer(AndroidDialogResult.YES);
		Assert.Contains("Quit", Printed);
	}

	[Fact]
	public void LeaderBoardScreenShowsTheBoardScrollsWithinItsLimitsAndGoesHome()
	{
		Load();
		GameObject.Find("MainMenu").SetActive(false);
		LeaderBoardScreen.Instance.gameObject.SetActive(true);
		Host.Frame();
		Scene.Tap("GameCenter");
		Assert.Contains("Google Play: leaderboard HighScore", Printed);
		var scroll = (FacebookLeaderBoardScroll)Object.FindObjectOfType(typeof(FacebookLeaderBoardScroll));
		// A held mouse is dragged from y 300 to 700. It must set the scroll's target y to the
		// fixed value below, and releasing the button ends the drag.
		Host.Mouse(new Vector3(240, 300, 0), true);
		Host.Frame();
		Host.Mouse(new Vector3(240, 700, 0), true);
		Host.Frame();
		Assert.Equal(8.857521f, scroll.NormalTarget.y, 4);
		Host.Mouse(new Vector3(240, 700, 0), false);
		Host.Frame();
		Scene.Tap("GoHome");
		Assert.Null(GameObject.Find("LeaderBoardScreen"));
		Assert.NotNull(GameObject.Find("StartGame"));
	}
}
