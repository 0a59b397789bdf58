/*
 * Mediates the end-of-game view. On registration it listens for the view's navigation request and
 * asks for the current score, which it shows once. Leaving the view dispatches SHARE_MY_SCORE
 * before forwarding the navigation target.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class EndMediator : EventMediator {

    [Inject]
    public EndView view { get; set; }

    public override void OnRegister() {
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);

        view.Initialize();

        dispatcher.AddListener(UserEvent.REFRESH_SCORE, onRefreshScore);
        // Dispatched after the listener is attached so an immediate reply is not missed.
        dispatcher.Dispatch(UserEvent.GET_SCORE);
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.Remove();
    }

    private void onRefreshScore(IEvent evt) {
        // Self-removing listener: only the first score reply is shown.
        dispatcher.RemoveListener(UserEvent.REFRESH_SCORE, onRefreshScore);
        view.ShowScore((int)evt.data);
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(UserEvent.SHARE_MY_SCORE);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }
}
