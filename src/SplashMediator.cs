/*
 * Relays the splash view's navigation requests to the context and records a start metric for each
 * one. On a web player, going to the start view first dispatches a login and waits for
 * IS_LOGGED_IN before navigating.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

using Branono;

public class SplashMediator : EventMediator
{
    [Inject] public SplashView view {get;set;}
    
    public override void OnRegister() {
		view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.Initialize();
    }
    
    public override void OnRemove() {
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.Remove();
    }
	
	private void onChangeView(IEvent evt)
	{
		ServiceLocator.Instance.Insights.TrackEvent(Metric.DO_START);
		if((string)evt.data == StartView.ID && Application.isWebPlayer)
		{
            dispatcher.AddListener(FBEvent.IS_LOGGED_IN, userIsLoggedIn);
			dispatcher.Dispatch(FBEvent.LOGIN);
		}
		else
		{
			dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
		}
	}
    
    private void userIsLoggedIn()
    {
        // One-shot: the listener is removed before navigating, so a later login event does not
        // navigate again.
        dispatcher.RemoveListener(FBEvent.IS_LOGGED_IN, userIsLoggedIn);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, StartView.ID);
    }
}
