/*
 * Checks how the store component fetches product IDs over HTTP and how buying goes through
 * billing. Each test builds a store or the whole scene, advances frames through Host, then checks
 * productIDs, on-screen texts, printed output and GameResetDelegate's coin multiplier.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Product IDs from the product server stand-in, and purchases through the billing stand-in.</summary>
public class StoreTests : Play
{
	[Fact]
	public void FetchIDsPutsTheDefaultFirstThenTheServersAndOnlyTheDefaultOnAShortReplyOrAnError()
	{
		string ids = Path.GetTempFileName();
		File.WriteAllText(ids, "com.example.one\ncom.example.two\n");
		IOSInApp store = new GameObject("Store").AddComponent<IOSInApp>();
		using (var server = new ProductServer(ids, ProductServer.Port))
		{
			store.RealURL = server.Url;
			Host.Frame();
			Host.Frame();
			Assert.EndsWith(".dcoins", store.productIDs[0]);
			Assert.Equal(new[] { store.productIDs[0], "com.example.one", "com.example.two" }, store.productIDs);
			// An empty file gives a reply with no IDs, so the list falls back to the default
			// alone.
			File.WriteAllText(ids, "");
			store.FetchIDs();
			Host.Run(0.1f);
			Assert.Single(store.productIDs);
		}
		// An error reply is not read, even when its body holds IDs.
		using (var failing = new HttpListener())
		{
			// The store's old URL is reused; the earlier server is already disposed, so the prefix
			// is free.
			failing.Prefixes.Add(store.RealURL);
			failing.Start();
			string body = "com.example.one";
			for (int i = 0; i < 3; i++)
				body = Convert.ToBase64String(Encoding.UTF8.GetBytes(body));
			// Answers one request with status 500 on a background task while FetchIDs waits.
			Task.Run(() => { HttpListenerResponse response = failing.GetContext().Response; response.StatusCode = 500; response.Close(Encoding.UTF8.GetBytes(body), false); });
			store.FetchIDs();
			Host.Run(0.1f);
			Assert.Single(store.productIDs);
		}
	}

	[Fact]
	public void GetCoinsListsABuyButtonPerProductAndBuysOnlyWhenPaid()
	{
		string ids = Path.GetTempFileName();
		File.WriteAllText(ids, "com.example.gems\n");
		using (var server = new ProductServer(ids, ProductServer.Port))
		{
			Scene.Build(server.Url);
			// Runs while the server is still open, so the IDs arrive before it closes.
			Host.Run(1.1f);
		}
		Scene.Tap("Shop");
		Scene.Tap("GetCoins");
		string doubleCoins = IOSInApp.Instance.productIDs[0];
		Assert.Equal(new[] { "Title: " + doubleCoins, "Title: com.example.gems" }, Scene.Texts().FindAll(text => text.StartsWith("Title")));
		Assert.True(Scene.Tap("com.example.gems"));
		Assert.Contains("Billing: com.example.gems not paid", Printed);
		// Unpaid, the double pack leaves the multiplier at 1.
		Scene.Tap(doubleCoins);
		Assert.Equal(1, GameResetDelegate.DoubleCoins);
		Billing.Paid = true;
		Scene.Tap(doubleCoins);
		Assert.Equal(2, GameResetDelegate.DoubleCoins);
		// One coin at multiplier 2 adds 2 gems.
		GameResetDelegate.Instance.GotCoinAt(Vector3.zero);
		Assert.Equal(2, GameResetDelegate.Instance.CollectedGems);
	}

	[Fact]
	public void AnOwnedDoublePackIsRestoredAtStart()
	{
		// Set before the store's first frame, so it restores the pack at start.
		Billing.Paid = true;
		new GameObject("Store").AddComponent<IOSInApp>();
		Host.Frame();
		Assert.Equal(2, GameResetDelegate.DoubleCoins);
	}
}
