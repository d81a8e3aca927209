// A plain stand-in of the Android native plug-in (AndroidDialog, the UnionAssets.FLE events, the
// Play Games connection and leaderboards, SA_Singleton), written from what the scripts call. The
// dialog is printed and waits for the host's answer; sign-in always connects and the boards are
// kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public readonly object data;

		public CEvent(object data) => this.data = data;
	}
}

public class AndroidDialog
{
	static readonly List<AndroidDialog> open = new List<AndroidDialog>();
	readonly List<(string name, Action<CEvent> handler)> listeners = new List<(string, Action<CEvent>)>();

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Debug.Log("Dialog: " + title + ": " + message + " [" + yes + "] [" + no + "]");
		var dialog = new AndroidDialog();
		open.Add(dialog);
		return dialog;
	}

	public void addEventListener(string eventName, Action<CEvent> handler) => listeners.Add((eventName, handler));

	/// <summary>Not the plug-in's API: the host answers the newest open dialog, which sends "complete".</summary>
	public static void Answer(AndroidDialogResult result)
	{
		if (open.Count == 0)
		{
			Debug.Log("No dialog is open");
			return;
		}
		AndroidDialog dialog = open[^1];
		open.Remove(dialog);
		foreach ((string name, Action<CEvent> handler) in dialog.listeners)
			if (name == "complete")
				handler(new CEvent(result));
	}
}

/// <summary>One instance, found in the scene or made there on first use.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T current;

	public static T instance
	{
		get
		{
			if (!current)
				current = FindObjectOfType(typeof(T)) as T ?? new GameObject(typeof(T).Name).AddComponent<T>();
			return current;
		}
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	GPConnectionState connection = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state => instance.connection;

	public void connect(Action<bool> onConnected)
	{
		connection = GPConnectionState.STATE_CONNECTED;
		Debug.Log("Google Play: signed in");
		onConnected(true);
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	readonly Dictionary<string, int> best = new Dictionary<string, int>();

	/// <summary>Keeps the board's best score; false when not signed in.</summary>
	public bool SubmitScoreById(string leaderboardId, int score)
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			Debug.Log("Google Play: not signed in, " + score + " not submitted to " + leaderboardId);
			return false;
		}
		best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
		Debug.Log("Google Play: " + score + " submitted to " + leaderboardId + ", best " + best[leaderboardId]);
		return true;
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		Debug.Log("Google Play: leaderboard " + leaderboardId + ", your best " + best.GetValueOrDefault(leaderboardId));
	}
}
