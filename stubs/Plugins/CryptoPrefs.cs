// A plain stand-in of the CryptographyLib prefs plug-in: each value is kept in PlayerPrefs under
// its own key as base64 text.
using System;
using System.Text;
using UnityEngine;

namespace CryptographyLib
{
	public static class CryptoPrefs
	{
		/// <summary>The stand-in keeps one plain encoding whatever the parameters.</summary>
		public static void SetCryptographyParameters(int iterations) { }

		public static void SetInt(string key, int value) => PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value.ToString())));

		/// <summary>False for a missing or unreadable key.</summary>
		public static bool GetInt(string key, out int value)
		{
			value = 0;
			try
			{
				return PlayerPrefs.HasKey(key) && int.TryParse(DecodeFrom64(PlayerPrefs.GetString(key)), out value);
			}
			catch (FormatException)
			{
				return false;
			}
		}

		public static string DecodeFrom64(string encoded) => Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
	}
}
