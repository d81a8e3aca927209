// A plain stand-in of the ad service and the store's billing service. Banners and full-screen ads
// are printed, never fetched. Every purchase and ownership query answers unpaid: only a test sets
// Billing.Paid.
using System;
using UnityEngine;

public class AdBanner
{
	public bool isVisible;
	readonly string place;

	public AdBanner(GADBannerSize size, bool atTop)
	{
		place = atTop ? "top" : "bottom";
		Debug.Log("Ad: " + size + " banner made at the " + place);
		Show();
	}

	public void Show()
	{
		isVisible = true;
		Debug.Log("Ad: banner shown at the " + place);
	}

	public void Hide()
	{
		isVisible = false;
		Debug.Log("Ad: banner hidden");
	}
}

public class FullScreenAd
{
	public void Load(Action onLoaded)
	{
		Debug.Log("Ad: full-screen ad loaded");
		onLoaded();
	}

	public void Show() => Debug.Log("Ad: full-screen ad shown");
}

public static class Billing
{
	/// <summary>Only a test sets this; the game and its host never do.</summary>
	public static bool Paid;

	public static void Buy(string productId, Action<bool> onAnswer)
	{
		Debug.Log("Billing: " + productId + (Paid ? " bought" : " not paid"));
		onAnswer?.Invoke(Paid);
	}

	public static bool Owns(string productId) => Paid;
}
