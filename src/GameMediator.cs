/*
 * Mediates the game view. On registration it frees unused assets and announces START_GAME. It then
 * relays the view's navigation and END_GAME events, with their data unchanged, to the application
 * dispatcher.
 */
using System.Collections.Generic;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class GameMediator : EventMediator {

    [Inject]
    public GameView view { get; set; }

    public override void OnRegister() {
        // Runs before the game starts, so assets no longer referenced by earlier views can be
        // released first.
        Resources.UnloadUnusedAssets();
        dispatcher.Dispatch(Navigation.GameEvent.START_GAME);
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.AddListener(Navigation.GameEvent.END_GAME, onEndGame);
        view.Initialize();
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.RemoveListener(Navigation.GameEvent.END_GAME, onEndGame);
        view.Remove();
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }

    private void onEndGame(IEvent evt) {
        dispatcher.Dispatch(Navigation.GameEvent.END_GAME, evt.data);
    }
}
