/*
 * Shares the last score as a Facebook Open Graph action and does nothing without a Facebook id.
 * With publish permission it shares directly. Without it, and only once per user, it requests
 * publish_actions and shares when the login result reports is_logged_in as true.
 */
using UnityEngine;
using Facebook;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using System;
using Branono;
using Branono.Services;
using Navigation;
using Boomlagoon.JSON;

public class ShareMyScoreCommand : EventCommand {
    [Inject]
    public IUser user { get; set; }

    public override void Execute() {
        if (user.Fbuid == string.Empty) return;
        if (user.GrantPublishActions) {
            share();
        }
        // AlreadyAskedPerms is set before the login, so the permission prompt is shown at most
        // once even if the user refuses.
        if (!user.AlreadyAskedPerms && !user.GrantPublishActions) {
            user.AlreadyAskedPerms = true;
            // The service is marked logged out before the publish-permission login is dispatched.
            ServiceLocator.Instance.Facebook.IsLoggedIn = false;
            FacebookLoginData data = new FacebookLoginData("publish_actions", loginResult => onLoginCallback(loginResult));
            dispatcher.Dispatch(FBEvent.LOGIN, data);
        }     
    }
    
    private void onLoginCallback(FBResult loginResult) {
        // A cancelled or refused login grants nothing and shares nothing
        if (string.IsNullOrEmpty(loginResult.Text) || !JSONObject.Parse(loginResult.Text).GetBoolean("is_logged_in")) return;
        user.GrantPublishActions = true;
        share();
    }

    private void share() {
		string message = ServiceLocator.Instance.Localization.Get("I have set a score of %score%. Can you do better?");
        message = message.Replace("%score%", user.LastScore.ToString());
        // The explicit-share argument is always false here, unlike the caller-driven flag in the
        // best-score share.
        FacebookOpenGraphData data = new FacebookOpenGraphData(message, string.Empty, NavigationConfig.Instance.ScoreOpenGraphURL, NavigationConfig.Instance.OpenGraphLinkUrl, FB.UserId, FBSettings.AppId, NavigationConfig.Instance.FacebookNamespace, "set", "score", Main.Language, false, null, null);
        dispatcher.Dispatch(FBEvent.OG, data);
    }
}
