/*
 * Drives the start screen: it asks for a friend to beat, falls back to requesting the best score
 * when there is none, and forwards the view's navigation requests to the context. Showing a friend
 * to beat removes both data listeners, so no best score is shown after that.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
 
public class StartMediator : EventMediator
{
    [Inject] public StartView view { get; set; }
 
    public override void OnRegister()
    {
        dispatcher.AddListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);
		dispatcher.AddListener(UserEvent.FRIEND_TO_BEAT, onShowFriendToBeat);
		
		view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
		
        view.Initialize();
		// Both listeners are already in place before this request, so its reply is handled.
		dispatcher.Dispatch(UserEvent.GET_FRIEND_TO_BEAT);
    }
 
    public override void OnRemove()
    {
        dispatcher.RemoveListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);
		dispatcher.RemoveListener(UserEvent.FRIEND_TO_BEAT, onShowFriendToBeat);
		
		view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
		
        view.Remove();
    }
	
	private void onShowFriendToBeat(IEvent evt)
	{		
		// Null means there is no friend to beat; the listeners stay, so the following
		// REFRESH_BEST_SCORE is still handled.
		if(evt.data == null)
        {
			dispatcher.Dispatch (UserEvent.GET_BEST_SCORE);
		} 
		else {
			dispatcher.RemoveListener(UserEvent.FRIEND_TO_BEAT, onShowFriendToBeat);
            dispatcher.RemoveListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);
			view.ShowFriendToBeat((Boomlagoon.JSON.JSONObject)evt.data);
		}
	}
	
	private void onRefreshBestScore(IEvent evt)
	{
		// A best score of 0 counts as a first start, and any other value as a new best score.
		if((int)evt.data == 0)
			Branono.ServiceLocator.Instance.Insights.TrackEvent(Metric.FIRST_START);
		else
			Branono.ServiceLocator.Instance.Insights.TrackEvent(Metric.NEW_BEST_SCORE);
		view.ShowBestScore((int)evt.data);
	}

	private void onChangeView(IEvent evt)
	{
		dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
	}
}
