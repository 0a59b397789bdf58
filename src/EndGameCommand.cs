/*
 * Handles the end of a round, with the final score as the event data. It stores the score and
 * bumps the rating counter and the interstitial part counter. It then picks the next view: the end
 * view by default, or after a new best the best-score view, or the friend-beaten view for a
 * Facebook user who passed a friend. A new best also marks both rankings stale and dispatches
 * SEND_BEST_SCORE. The chosen id is always dispatched with CHANGE_VIEW.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using System;
using UnityEngine;
using Boomlagoon.JSON;

public class EndGameCommand : EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject]
	public IUser user { get; set; }
	
	[Inject]
	public IRanking Ranking { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		// Checked before any score is updated, so it fires only when the player had no best score
		// before this round.
		if (user.BestScore == 0)
		{
			ServiceLocator.Instance.Insights.TrackEvent(30002);
		}
		string nextView = EndView.ID;
		
		Resources.UnloadUnusedAssets();
        GC.Collect();
		user.NotationCount += 1;

		showInterstitial();

		// The cast needs evt.data to be a boxed int.
		user.LastScore = (int)evt.data;
		if (user.LastScore > user.BestScore) // BestScore
		{
			user.BestScore = user.LastScore;
			Ranking.NeedGlobalReloaded = true;
			Ranking.NeedFriendsReloaded = true;
			dispatcher.Dispatch(RankingEvent.SEND_BEST_SCORE);
			// An empty Fbuid is how the code marks a user not connected to Facebook.
			if (user.Fbuid != string.Empty) //if is connect on Facebook
			{
				JSONObject friend = user.GetBeatFriend();
				nextView = (friend == null) ? BestScoreView.ID : FriendBeatenView.ID;
				ServiceLocator.Instance.Insights.TrackEvent(friend != null ? 50001 : 50002, InsightsGameplayDatasBuilder.Build(user.LastScore));
			} 
			else 
			{
				nextView = BestScoreView.ID;
			}
		} 
		else 
		{
			ServiceLocator.Instance.Insights.TrackEvent(InsightsEID.END_PLAY, InsightsGameplayDatasBuilder.Build(user.LastScore));
		}
		dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, nextView);
	}

	void showInterstitial()
	{
		if (user.InterParts < NavigationConfig.Instance.CountPartsToShowInter)
		{
			user.InterParts++;
		}

		// Counts parts up to the limit and requests a load one part before it, so the ad can be
		// ready when StartGameCommand sees the limit; with a limit of 3 the load is dispatched on
		// the step from 1 to 2.
		if (user.InterParts == NavigationConfig.Instance.CountPartsToShowInter - 1) 
		{
			dispatcher.Dispatch(MoPubEvent.LOAD_INTERSTITIAL);
		}
	}
}
