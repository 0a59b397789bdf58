// Stand-in for the MoPub Android plug-in's MoPubAndroid (ad service), written from the project's calls.
// Ads always fill: the banner and interstitials are printed as device output, and each request
// is answered at once through MoPubAndroidManager's events.
using UnityEngine;

public static class MoPubAndroid
{
	private static string interstitialAdUnitId;

	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		EngineHost.Print("MoPub banner " + adUnitId + " at " + position);
		MoPubAndroidManager.RaiseAdLoaded();
	}

	public static void hideBanner(bool shouldHide)
	{
		EngineHost.Print(shouldHide ? "MoPub banner hidden" : "MoPub banner shown");
	}

	public static void requestInterstitalAd(string adUnitId)
	{
		interstitialAdUnitId = adUnitId;
		MoPubAndroidManager.RaiseInterstitialLoaded();
	}

	public static void showInterstitalAd()
	{
		if (interstitialAdUnitId == null)
		{
			// Nothing was loaded: MoPub shows nothing.
			return;
		}

		string adUnitId = interstitialAdUnitId;
		interstitialAdUnitId = null;
		EngineHost.Print("MoPub interstitial " + adUnitId + " shown");
		MoPubAndroidManager.RaiseInterstitialDismissed();
	}
}
