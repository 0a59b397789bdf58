/*
 * Forwards the view's END_GAME event, with its data unchanged, to the application dispatcher. The
 * listener is attached in OnRegister and removed in OnRemove before the view is torn down.
 */
using System.Collections.Generic;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FakeGameMediator : EventMediator {

    [Inject]
    public FakeGameView view { get; set; }

    public override void OnRegister() {
        view.dispatcher.AddListener(Navigation.GameEvent.END_GAME, onEndGame);
        view.Initialize();
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(Navigation.GameEvent.END_GAME, onEndGame);
        view.Remove();
    }

    private void onEndGame(IEvent evt) {
        dispatcher.Dispatch(Navigation.GameEvent.END_GAME, evt.data);
    }
}
