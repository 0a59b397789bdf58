using Branono;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.dispatcher.api;

/// <summary>
/// Shows the interstitial when MoPub reports it ready. The command registers itself as MoPub's
/// delegate first so that it hears the dismissal. Dismissal clears the delegate, and every other
/// delegate callback does nothing. The delegate is set even when no ad is ready, and it then stays
/// set.
/// </summary>
public class ShowInterstitialCommand : EventCommand, IMoPubDelegate
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public ShowInterstitialCommand()
	{
	}

	public override void Execute()
	{
		Debug.Log ("ShowInterstitialCommand: Execute.");
		ServiceLocator.Instance.MoPub.MoPubDelegate = this;
		if (ServiceLocator.Instance.MoPub.InterstitialReady) 
		{
			// The event is tracked only when an ad is actually shown.
			ServiceLocator.Instance.Insights.TrackEvent(190000);
			ServiceLocator.Instance.MoPub.ShowInterstitial();
		} 
	}

	//*******************************
	//*****    IMoPubDelegate    *****
	//*******************************
	
	public void OnInterstitialLoadedEvent()
	{
	}
	
	public void OnInterstitialFailedEvent()
	{
	}
	
	public void OnInterstitialDismissedEvent()
	{
		ServiceLocator.Instance.MoPub.MoPubDelegate = null;
		Debug.Log ("ShowInterstitialCommand: Interstitial Dismissed");
	}

	public void OnAdLoadedEvent()
	{
	}
	
	public void OnAdFailedEvent()
	{
	}
}
