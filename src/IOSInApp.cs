/*
 * Handles one in-app purchase that doubles coins. Start builds the product ID list and then checks
 * ownership, and either a purchase or ownership sets GameResetDelegate.DoubleCoins to 2. The list
 * starts with a built-in ID and is extended with IDs sent back from RealURL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IOSInApp : MonoBehaviour 
{
	public static IOSInApp Instance;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		FetchIDs();
		// StartCoroutine runs SetDefaultIDs up to its first yield before returning, so the default
		// ID is already at index 0 here.
		LoadPurchases();
	}
	
	public string testURL = "http://localhost/FateOfFreedom/inapp.php";
	public string RealURL;
	
	public List<string> productIDs;
	
	public void FetchIDs()
	{
		StartCoroutine(SetDefaultIDs());
	}
	
	/// <summary>
	/// Buys the double-coins product, the default ID that FetchIDs puts first.
	/// </summary>
	public void BuyDoublePack()
	{
		Billing.Buy(productIDs[0], DoubleCoinsPaid);
	}

	void DoubleCoinsPaid(bool paid)
	{
		// An unpaid result leaves DoubleCoins unchanged rather than resetting it.
		if(paid)
			GameResetDelegate.DoubleCoins = 2;
	}

	IEnumerator SetDefaultIDs()
	{
		productIDs.Clear();
		productIDs.Add("com.ixranex.fateoffreedommelonrun.dcoins");
		WWWForm form = new WWWForm();
		form.AddField("platform", 1);
		WWW www = new WWW(RealURL, form);
		yield return www;
		// A network error or a body shorter than five characters leaves only the built-in ID.
		if (www.error != null || www.text.Length < 5)
		{
			yield break;
		}
		string data = www.text;
		// The body goes through DecodeFrom64 three times and is then split on newlines, and each
		// piece, empty ones included, is added after the default ID.
		for (int i = 0; i < 3; i++)
		{
			data = CryptographyLib.CryptoPrefs.DecodeFrom64(data);
		}
		string[] ids = data.Split(new char[] { '\n' });
		for (int i = 0; i < ids.Length; i++)
		{
			productIDs.Add(ids[i]);
			print(ids[i]);
		}
	}

	public void LoadPurchases()
	{
		DoubleCoinsPaid(Billing.Owns(productIDs[0]));
	}
}
