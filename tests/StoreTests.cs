using System.IO;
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
			File.WriteAllText(ids, "");
			store.FetchIDs();
			Host.Frame();
			Assert.Single(store.productIDs);
		}
		File.WriteAllText(ids, "com.example.one\n");
		store.FetchIDs();
		Host.Frame();
		Assert.Single(store.productIDs);
	}

	[Fact]
	public void GetCoinsListsABuyButtonPerProductAndBuysOnlyWhenPaid()
	{
		string ids = Path.GetTempFileName();
		File.WriteAllText(ids, "com.example.gems\n");
		using (var server = new ProductServer(ids, ProductServer.Port))
		{
			Scene.Build(server.Url);
			Host.Run(1.1f);
		}
		Scene.Tap("Shop");
		Scene.Tap("GetCoins");
		string doubleCoins = IOSInApp.Instance.productIDs[0];
		Assert.Equal(new[] { "Title: " + doubleCoins, "Title: com.example.gems" }, Scene.Texts().FindAll(text => text.StartsWith("Title")));
		Assert.True(Scene.Tap("com.example.gems"));
		Assert.Contains("Billing: com.example.gems not paid", Printed);
		Scene.Tap(doubleCoins);
		Assert.Equal(1, GameResetDelegate.DoubleCoins);
		Billing.Paid = true;
		Scene.Tap(doubleCoins);
		Assert.Equal(2, GameResetDelegate.DoubleCoins);
		GameResetDelegate.Instance.GotCoinAt(Vector3.zero);
		Assert.Equal(2, GameResetDelegate.Instance.CollectedGems);
	}

	[Fact]
	public void AnOwnedDoublePackIsRestoredAtStart()
	{
		Billing.Paid = true;
		new GameObject("Store").AddComponent<IOSInApp>();
		Host.Frame();
		Assert.Equal(2, GameResetDelegate.DoubleCoins);
	}
}
