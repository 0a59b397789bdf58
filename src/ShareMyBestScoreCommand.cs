/*
 * Publishes the user's best score as a Facebook Open Graph action. The event data is a bool that
 * says whether the user asked explicitly. With publish permission and a known Facebook id, the
 * score is shared at once. Otherwise only an explicit request starts a login for profile, friends
 * and publish permissions, and the score is shared after the callback.
 */
using UnityEngine;
using Facebook;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using Branono;
using Branono.Services;
using Navigation;

public class ShareMyBestScoreCommand : EventCommand {
    [Inject]
    public IUser user { get; set; }
    private int scoreToShare;
    private bool isExplicit;
    
    public override void Execute() {
		Debug.Log("ShareMyBestScoreCommand :: execute.");
        // Throws if the event data is not a bool.
        isExplicit = (bool)evt.data;

        // Kept here so the login callback can restore it if user.BestScore changed during login.
        scoreToShare = user.BestScore; 
        if (user.GrantPublishActions && user.Fbuid != string.Empty) {
            share();
        } else {

            if (isExplicit) {
                // The callback ignores the login result and shares regardless.
                FacebookLoginData data = new FacebookLoginData("public_profile,user_friends,publish_actions", loginResult => onLoginCallback());
                dispatcher.Dispatch(FBEvent.LOGIN, data);
            }
        }            
    }
    
    private void onLoginCallback() {
        user.BestScore = scoreToShare;
        share();
    }
    private void share() {
		string message = ServiceLocator.Instance.Localization.Get("My new highscore is %highscore%. Can you beat it?");
        message = message.Replace("%highscore%", user.BestScore.ToString());
        FacebookOpenGraphData data = new FacebookOpenGraphData(message, string.Empty, NavigationConfig.Instance.BestScoreOpenGraphURL, NavigationConfig.Instance.OpenGraphLinkUrl, FB.UserId, FBSettings.AppId, NavigationConfig.Instance.FacebookNamespace, "reach", "highscore", Main.Language, isExplicit, null, null);
        dispatcher.Dispatch(FBEvent.OG, data);
    }
}
