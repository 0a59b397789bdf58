/*
 * Mediates the settings view. It records an analytics event and relays navigation, mute, login and
 * logout requests from the view to the application dispatcher. It also asks for the Facebook user
 * id so the view can set its state. The id listener removes itself after the first reply. A login
 * attempt adds a LOGGIN_ERROR listener that unchecks the view's checkbox on failure. OnRemove also
 * drops that listener in case the view goes away before a result arrives.
 */
using System.Collections.Generic;
using Branono;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class ParametersMediator : EventMediator {

    [Inject]
    public ParametersView view { get; set; }

    public override void OnRegister() {
        ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.GameParameters.GameParametersStartView, null, -1);
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.AddListener(ParametersEvent.MUTE, onMute);

        view.dispatcher.AddListener(FBEvent.LOGIN, onLoggin);
        view.dispatcher.AddListener(FBEvent.LOGOUT, onLogout);

        view.Initialize();

        dispatcher.AddListener(UserEvent.REFRESH_FBUID, getFbuidCallback);
        // Dispatched after the listener exists so an immediate reply is caught.
        dispatcher.Dispatch(UserEvent.GET_FBUID);
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.RemoveListener(ParametersEvent.MUTE, onMute);

        view.dispatcher.RemoveListener(FBEvent.LOGIN, onLoggin);
        view.dispatcher.RemoveListener(FBEvent.LOGOUT, onLogout);

        dispatcher.RemoveListener(UserEvent.REFRESH_FBUID, getFbuidCallback);
        dispatcher.RemoveListener(FBEvent.LOGGIN_ERROR, loginError);

        view.Remove();
    }

    private void getFbuidCallback(IEvent evt) {
        dispatcher.RemoveListener(UserEvent.REFRESH_FBUID, getFbuidCallback);
        // evt.data must be a string; the view derives its state from it.
        view.ChangeAUIDState((string)evt.data);
    }

    private void onLoggin() {
        // The error listener is attached before LOGIN is dispatched and removes itself on the
        // first error.
        dispatcher.AddListener(FBEvent.LOGGIN_ERROR, loginError);
        dispatcher.Dispatch(FBEvent.LOGIN);
    }

    private void loginError() {
        dispatcher.RemoveListener(FBEvent.LOGGIN_ERROR, loginError);
        view.checkAUID.State = false;
    }

    private void onLogout() {
        dispatcher.Dispatch(FBEvent.LOGOUT);
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }

    private void onMute() {
        dispatcher.Dispatch(ParametersEvent.MUTE);
    }
}
