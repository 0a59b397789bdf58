/*
 * Turns the view's login request into an application-level Facebook login and, on success, asks
 * navigation to set the bottom popup. The success and error listeners exist only for one attempt.
 * Whichever fires first removes both, so later login results from elsewhere do not reach this
 * mediator.
 */
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class FacebookConnectMediator : EventMediator {

    [Inject]
    public FacebookConnectView view { get; set; }

    public override void OnRegister() {
        view.dispatcher.AddListener(FBEvent.LOGIN, onLogin);
        view.Initialize();
    }

    public override void OnRemove() {
        view.dispatcher.RemoveListener(FBEvent.LOGIN, onLogin);
        view.Remove();
    }

    private void onLogin() {
        // Both listeners are added before LOGIN is dispatched so an immediate result is caught.
        dispatcher.AddListener(FBEvent.IS_LOGGED_IN, userIsLoggedIn);
        dispatcher.AddListener(FBEvent.LOGGIN_ERROR, loginError);

        dispatcher.Dispatch(FBEvent.LOGIN);
    }

    private void userIsLoggedIn() {
        dispatcher.RemoveListener(FBEvent.IS_LOGGED_IN, userIsLoggedIn);
        dispatcher.RemoveListener(FBEvent.LOGGIN_ERROR, loginError);
        dispatcher.Dispatch(NavigationEvent.SET_BOTTOM_POPUP);
    }

    private void loginError() {
        dispatcher.RemoveListener(FBEvent.IS_LOGGED_IN, userIsLoggedIn);
        dispatcher.RemoveListener(FBEvent.LOGGIN_ERROR, loginError);
        Debug.Log("Login Error");
    }
}
