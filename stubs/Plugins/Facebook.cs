// A plain stand-in of the social SDK (FB, FBResult and its Facebook loader classes), written from
// what the scripts call. Sign-in succeeds unless the host sets LoginError; app requests and feed
// posts are printed, never sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
	public string Error;
}

public static class FB
{
	public static bool IsLoggedIn;
	/// <summary>Set by a host to play a refused sign-in; null lets sign-in succeed.</summary>
	public static string LoginError;
	/// <summary>The platform component that a loader hands on.</summary>
	public static Facebook.IFacebook facebook;

	public static void Init(Action onInitComplete)
	{
		Debug.Log("Facebook: ready");
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = LoginError == null;
		Debug.Log(IsLoggedIn ? "Facebook: logged in (" + scope + ")" : "Facebook: login failed: " + LoginError);
		callback(new FBResult { Error = LoginError });
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("Facebook: logged out");
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<FBResult> callback)
	{
		Debug.Log("Facebook: request \"" + title + "\" to up to " + maxRecipients + " friends: " + message + " (" + data + ")");
		callback?.Invoke(new FBResult());
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
	{
		Debug.Log("Facebook: feed post \"" + linkName + "\" " + linkCaption + ": " + linkDescription + " " + link + " " + picture);
	}
}

namespace Facebook
{
	public interface IFacebook { }

	public class IOSFacebook : MonoBehaviour, IFacebook { }

	/// <summary>Hands its platform component on to FB when it starts, then goes.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			FB.facebook = fb;
			Destroy(this);
		}
	}

	public static class FBComponentFactory
	{
		/// <summary>The component on the SDK's own object, added when it is missing.</summary>
		public static T GetComponent<T>() where T : MonoBehaviour, new()
		{
			GameObject sdk = GameObject.Find("FacebookSDK") ?? new GameObject("FacebookSDK");
			T component = sdk.GetComponent<T>();
			return component ? component : sdk.AddComponent<T>();
		}
	}
}
