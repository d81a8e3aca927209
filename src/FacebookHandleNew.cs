/*
 * Wraps Facebook SDK calls behind a static Instance set in Start. Start initializes the SDK and
 * fires onFbInit when that completes. Login asks for email, profile and friends permissions. Only
 * on a result without an error does it run the caller's callback and then onLoggedIn. The invite
 * and feed helpers pass their arguments straight to the SDK, and isLoggedIn reports the SDK's
 * login state.
 */
using UnityEngine;

public class FacebookHandleNew : MonoBehaviour
{

    public delegate void OnFBInit();
    public OnFBInit onFbInit;
    public delegate void OnLoggedIn();
    public OnLoggedIn onLoggedIn;

    public static FacebookHandleNew Instance;

	void Start () 
    {
        Instance = this;
		FB.Init(() =>
		{
			if (onFbInit!=null)
				onFbInit();
		});
	}
		
	public void Login(System.Action callBackWhenLoggedIn)
    {
        FB.Login("email,public_profile,user_friends", delegate(FBResult result)
        {
            //////////////////////////////
            //////////////////////////////
			if(result.Error == null)
			{	
            	callBackWhenLoggedIn();
				
				if (onLoggedIn!=null)
					onLoggedIn();
			}
        });
	}

	public void LogOut()
    {
		FB.Logout();
	}
/////////////////////////////////////////
	public void InviteFriends2Play(string message, string data, string title)
	{
        // Opens a request dialog capped at 1000 recipients, with no preset targets, filters or
        // completion callback.
        FB.AppRequest(
            message: message,
            to: null,
			filters: null,
			excludeIds: null,
			maxRecipients: 1000,
			data: data,
			title: title,
			callback: null
        );
	}

    public void Feed(string link, string linkName, string caption, string linkDescription, string picLink)
    {
        FB.Feed(
			toId: string.Empty,
			link: link,
			linkName: linkName,
			linkCaption: caption,
			linkDescription: linkDescription,
        	picture: picLink
        );			
    }
	
	
	public bool isLoggedIn
	{get{return FB.IsLoggedIn;}}
}
