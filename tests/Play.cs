using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and the game's statics as a fresh start has them, and
/// reads what the game and the stand-ins printed.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		Host.Clear();
		GameResetDelegate.TotalGems = 0;
		GameResetDelegate.DoubleCoins = 1;
		PowerManager.isPaused = PowerManager.isInvinsibles = false;
		SettingsScreen.isSoundOn = true;
		FB.IsLoggedIn = false;
		FB.LoginError = null;
		Billing.Paid = false;
		Console.SetOut(printed);
	}

	protected string Printed => printed.ToString();

	/// <summary>Loads the main scene as the example does (no product server: only the default ID).</summary>
	protected static void Load(float seconds = 1)
	{
		Scene.Build("");
		Host.Frame();
		Host.Run(seconds);
	}

	protected static Transform Player => PlayerController.Instance.playerTransform;

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end;)
			Host.Frame();
		Assert.True(done());
	}

	protected static void SwipeToLane(float x)
	{
		while (Player.position.x != x)
			Scene.Swipe(x < Player.position.x ? "left" : "right");
	}

	public void Dispose() => Console.SetOut(console);
}
