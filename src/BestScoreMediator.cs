/*
 * Connects the best-score view to the application dispatcher. It subscribes to the view's
 * navigation and share requests, asks for the best score on registration, and shows the score when
 * the refresh arrives. Navigating away dispatches SHARE_MY_BEST_SCORE with false. The share button
 * records an analytics event, dispatches SHARE_MY_BEST_SCORE with true and returns to the start
 * view.
 */
using System.Collections.Generic;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class BestScoreMediator : EventMediator {

    [Inject]
    public BestScoreView view { get; set; }

    public override void OnRegister() {
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.AddListener(FBEvent.OG, onSendOg);

        view.Initialize();

        dispatcher.AddListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);
        // The request goes out after the refresh listener is attached, so an immediate reply still
        // reaches onRefreshBestScore.
        dispatcher.Dispatch(UserEvent.GET_BEST_SCORE);
    }

    public override void OnRemove() {
        dispatcher.RemoveListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);

        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.RemoveListener(FBEvent.OG, onSendOg);
        view.Remove();
    }

    private void onRefreshBestScore(IEvent evt) {
        // The listener removes itself, so only the first refresh after registration reaches the
        // view.
        dispatcher.RemoveListener(UserEvent.REFRESH_BEST_SCORE, onRefreshBestScore);
        // evt.data must be a boxed int; any other type makes the cast throw.
        view.ShowBestScore((int)evt.data);
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(UserEvent.SHARE_MY_BEST_SCORE, false);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }

    private void onSendOg() {
        ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.Talk.TalkOg, null, -1);
        dispatcher.Dispatch(UserEvent.SHARE_MY_BEST_SCORE, true);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, StartView.ID);
    }
}
