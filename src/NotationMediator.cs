/*
 * Mediates the rating view. On registration it records a rate-view analytics event. It then relays
 * the view's navigation request, with its target, and its SHOW_RATE_VIEW request, with no payload,
 * to the application dispatcher. Both listeners are removed in OnRemove before the view is
 * removed.
 */
using System.Collections.Generic;
using Branono;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class NotationMediator : EventMediator {

    [Inject]
    public NotationView view { get; set; }

    public override void OnRegister() {
        ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.GamePlay.StartRateView, null, -1);
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.AddListener(RateEvent.SHOW_RATE_VIEW, onShowRateView);

        view.Initialize();
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.RemoveListener(RateEvent.SHOW_RATE_VIEW, onShowRateView);
        view.Remove();
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }

    private void onShowRateView() {
        dispatcher.Dispatch(RateEvent.SHOW_RATE_VIEW);
    }
}
