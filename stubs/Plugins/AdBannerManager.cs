// Stand-in for the ad network's banner: logs what it would show or hide.
using UnityEngine;

public static class AdBannerManager
{
	/// <summary>Height of the banner on the screen, in pixels.</summary>
	public const int AD_BANNER_SCREEN_HEIGHT = 50;

	/// <summary>Shows the banner, height pixels high, at x.</summary>
	public static void ShowAdBanner(float height = AD_BANNER_SCREEN_HEIGHT, float x = 0)
	{
		Debug.Log("AdBanner: show (height " + height + ", x " + x + ")");
	}

	public static void HideAdBanner()
	{
		Debug.Log("AdBanner: hide");
	}
}
