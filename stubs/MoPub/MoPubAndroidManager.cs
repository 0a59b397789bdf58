// Stand-in for the MoPub Android plug-in's MoPubAndroidManager (ad service), written from the project's calls.
// The component that the plug-in's answers arrive on; it hands them to the static events.
using System;
using UnityEngine;

public class MoPubAndroidManager : MonoBehaviour
{
	public static event Action onAdLoadedEvent;
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialFailedEvent;
	public static event Action onInterstitialDismissedEvent;

	// The plug-in's object is gone: nothing can answer its subscribers any more.
	void OnDestroy()
	{
		onAdLoadedEvent = null;
		onAdFailedEvent = null;
		onInterstitialLoadedEvent = null;
		onInterstitialFailedEvent = null;
		onInterstitialDismissedEvent = null;
	}

	internal static void RaiseAdLoaded()
	{
		if (onAdLoadedEvent != null) onAdLoadedEvent();
	}

	internal static void RaiseInterstitialLoaded()
	{
		if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent();
	}

	internal static void RaiseInterstitialDismissed()
	{
		if (onInterstitialDismissedEvent != null) onInterstitialDismissedEvent();
	}
}
