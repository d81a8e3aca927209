/*
 * Keeps one ad object alive across scene loads and uses it to create a single smart banner, at the
 * top or bottom as set in the inspector. Static members then let any code check whether the banner
 * is visible, or show and hide it.
 */
using UnityEngine;

public class AdController : MonoBehaviour {

	private static GameObject adObject = null;
	
	private static bool isAdRemoved = false;

	//Choice of top banner or bottom banner.
	public enum AdLocation
	{
		TOP,
		BOTTOM
	}
	
	private static bool adsInitiated = false;
	private static AdBanner banner;

	public AdLocation adLoc;
	// Use this for initialization
	void Start () {
		// The first instance to start claims the static slot and survives scene changes, and any
		// later copy destroys itself.
		if(!adObject)
		{
			adObject = gameObject;
			DontDestroyOnLoad(adObject);
			InitAds(adLoc);
		}
		else if(adObject != gameObject)
		{
			Destroy(gameObject);
		}
	}

	public static void InitAds(AdLocation adLocation)
	{
		// Only the first call creates the banner, so a later call with a different location
		// changes nothing.
		if(adsInitiated) return;

		adsInitiated = true;
		banner = new AdBanner(GADBannerSize.SMART_BANNER, adLocation == AdLocation.TOP);
	}

	public static bool isVisible
	{
		get{
			// Reads false until InitAds has created the banner.
			return banner != null && banner.isVisible;
		}
	}

	public static void ShowAds (bool show)
	{
		if(show)
			banner.Show();
		else
			banner.Hide();
	}
}
