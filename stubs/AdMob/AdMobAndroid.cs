// Stand-in for the AdMob ads plug-in: no ad service. It keeps whether a banner is up and whether
// an interstitial is ready (a request makes one ready, showing it uses it up), and prints what a
// player would see.
using System;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static bool bannerUp;
	public static bool interstitialReady;

	public static void init(string publisherId) => Console.WriteLine("ads set up");

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerUp = true;
		Console.WriteLine("ads: banner " + type + " at " + placement);
	}

	public static void refreshAd()
	{
		if (bannerUp) Console.WriteLine("ads: banner refreshed");
	}

	public static void destroyBanner()
	{
		if (bannerUp) Console.WriteLine("ads: banner removed");
		bannerUp = false;
	}

	public static void requestInterstital(string publisherId) => interstitialReady = true;

	public static bool isInterstitalReady() => interstitialReady;

	public static void displayInterstital()
	{
		interstitialReady = false;
		Console.WriteLine("ads: interstitial shown");
	}
}
