/*
 * Mediates the friend-beaten view. It requests the user profile and the last beaten friend on
 * registration and passes each JSONObject reply to the view. Both refresh listeners stay attached
 * until OnRemove, so every later refresh also updates the view. Leaving the view dispatches
 * NOTIFY_MY_BEAT_FRIEND before forwarding the target. The share button records an analytics event,
 * dispatches SHARE_BEAT_A_FRIEND and returns to the start view.
 */
using System.Collections.Generic;
using Branono;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Boomlagoon.JSON;

public class FriendBeatenMediator : EventMediator {

    [Inject]
    public FriendBeatenView view { get; set; }

    public override void OnRegister() {
        view.dispatcher.AddListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.AddListener(FBEvent.OG, onShareFriendBeat);

        view.Initialize();

        dispatcher.AddListener(UserEvent.REFRESH_USER_PROFILE, showUserProfile);
        dispatcher.AddListener(UserEvent.REFRESH_LAST_BEAT_FRIEND, showBeatFriend);

        // Requests go out only after both listeners are attached, so immediate replies are not
        // lost.
        dispatcher.Dispatch(UserEvent.GET_USER_PROFILE);
        dispatcher.Dispatch(UserEvent.GET_LAST_BEAT_FRIEND);
    }

    public override void OnRemove() {
        dispatcher.RemoveListener(UserEvent.REFRESH_USER_PROFILE, showUserProfile);
        dispatcher.RemoveListener(UserEvent.REFRESH_LAST_BEAT_FRIEND, showBeatFriend);
        
        view.dispatcher.RemoveListener(NavigationEvent.CHANGE_VIEW, onChangeView);
        view.dispatcher.RemoveListener(FBEvent.OG, onShareFriendBeat);
        view.Remove();
    }

    private void onChangeView(IEvent evt) {
        dispatcher.Dispatch(UserEvent.NOTIFY_MY_BEAT_FRIEND);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, evt.data);
    }

    private void showUserProfile(IEvent evt) {
        // evt.data must be a JSONObject; any other type makes the cast throw.
        view.showUserProfile((JSONObject)evt.data);
    }

    private void showBeatFriend(IEvent evt) {
        view.ShowBeatFriend((JSONObject)evt.data);
    }

    private void onShareFriendBeat() {
        ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.Talk.TalkFriendBeaten, null, -1);
        dispatcher.Dispatch(UserEvent.SHARE_BEAT_A_FRIEND);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, StartView.ID);
    }
}
