/*
 * Starts a round. It tracks a first-play event while the best score is still 0 and the normal
 * start event otherwise, then frees unused assets. When the part counter has reached
 * CountPartsToShowInter, it shows the interstitial.
 */
using Branono;
using strange.extensions.command.impl;
using Branono.Services;
using strange.extensions.dispatcher.api;
using UnityEngine;

public class StartGameCommand : EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		Debug.Log ("==> Start Game <==");
		ServiceLocator.Instance.Insights.TrackEvent(user.BestScore == 0 ? 30001 : InsightsEID.START_PLAY);
		Resources.UnloadUnusedAssets();

		if (user.InterParts == NavigationConfig.Instance.CountPartsToShowInter) 
		{
			// The counter resets to 0 only when an ad is ready; otherwise it stays at the limit
			// and the check repeats on the next start.
			if(ServiceLocator.Instance.MoPub.InterstitialReady) 
			{
				user.InterParts = 0;
				dispatcher.Dispatch(MoPubEvent.SHOW_INTERSTITIAL);
			}
		}
	}
}
