/*
 * Starts the application. It applies the stored sound volume, requests the remote "config" from
 * the app-center service and shows the splash view while the reply is pending. The reply, an array
 * of key/value objects, is written into NavigationConfig. Cross-promotion loading, jailbreak
 * tracking, Facebook initialization and the app-start analytics event follow. A failed request
 * takes the same path with an empty array, so the defaults stay. Once Facebook is ready,
 * onInitCallback loads the logged-in user's data, shows cross-promotion if it is ready, creates
 * the banner and initializes rating.
 */
using Branono;
using Branono.Services;
using Boomlagoon.JSON;
using Facebook;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;

public class InitializeApplicationCommand : EventCommand, IHttpServiceDelegate {

    [Inject]
    public IUser user { get; set; }
    
    [Inject]
    public IFacebookAdapter facebook { get; set; }

    public override void Execute() {
        Debug.Log("==> Application Start <==");
        initSound();

		// This command is passed as the delegate that receives the reply through OnSuccessH or
		// OnErrorH.
		ServiceLocator.Instance.AppCenter.Get(this, "config", string.Empty, string.Empty);
        dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, SplashView.ID);
    }

    #region IHttpServiceDelegate members

    public void OnSuccessH(object result) {
        string res = (string)result;
        Debug.Log(res);
        // Expects an array such as [{"key":"notation_frequency","value":"5"}], which sets
        // CountPartsToShowNotation to 5.
        JSONArray array = JSONArray.Parse(res);

        foreach (JSONValue t in array) {
            JSONObject json = t.Obj;
            // Unknown keys are ignored; a repeated key keeps its last value.
            switch (json.GetString("key")) {
                case "interstitial_frequency":
                    // int.Parse throws on a non-numeric value, which stops the rest of OnSuccessH.
                    NavigationConfig.Instance.CountPartsToShowInter = int.Parse(json.GetString("value"));
                    break;
                case "notation_frequency":
                    NavigationConfig.Instance.CountPartsToShowNotation = int.Parse(json.GetString("value"));
                    break;
                case "og_score_url":
                    NavigationConfig.Instance.ScoreOpenGraphURL = json.GetString("value");
                    break;
                case "og_best_score_url":
                    NavigationConfig.Instance.BestScoreOpenGraphURL = json.GetString("value");
                    break;
                case "og_beat_friend_url":
                    NavigationConfig.Instance.BeatFriendOpenGraphURL = json.GetString("value");
                    break;
                case "og_link":
                    NavigationConfig.Instance.OpenGraphLinkUrl = json.GetString("value");
                    break;
                case "ios_appid":
                    NavigationConfig.Instance.IosAppID = json.GetString("value");
                    break;
                case "facebook_page":
                    NavigationConfig.Instance.FacebookPage = json.GetString("value");
                    break;
                case "twitter_page":
                    NavigationConfig.Instance.TwitterPage = json.GetString("value");
                    break;
                case "app_namespace":
                    NavigationConfig.Instance.FacebookNamespace = json.GetString("value");
                    break;
            } 
        }

        dispatcher.Dispatch(MoPubEvent.LOAD_CROSSPROMO);

        if (ServiceLocator.Instance.DeviceInfos.IsDeviceJailbroken) {
            ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.Debug.JailbreakActivated, null, -1);
        }
        
        // The init data carries onInitCallback, which continues startup once Facebook
        // initialization completes.
        dispatcher.Dispatch(FBEvent.INIT, new FacebookInitData(onInitCallback));
        ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.GamePlay.StartGameApp, InsightsConnectionDatasBuilder.Build("1.0.0", string.Empty, "autofill", "autofill", "autofill", "autofill", "autofill", "autofill"), -1);
    }

    public void OnErrorH(string error) {
        // Without the remote config, the application starts on its default settings
        OnSuccessH("[]");
    }

    #endregion

    #region methods

    /// <summary>
    /// Always returns the class name; assigned values are discarded.
    /// </summary>
    public string Name {
        get {
            return ("InitializeApplicationCommand");
        }
        set { }
    }

    private void onInitCallback() {
        // For a user who is already logged in, the Facebook id is copied to the user model before
        // permissions, profile and friends are requested.
        if (facebook.IsLoggedIn) {
            Debug.Log("User is already logged in.");
            user.Fbuid = facebook.UserId;
            ServiceLocator.Instance.Insights.TrackEvent((int)InsightsConnectionBlock.Talk.TalkGetFbId, null, -1);
            dispatcher.Dispatch(FBEvent.GET_GRANTED_PERMS);

            dispatcher.Dispatch(FBEvent.GET_ME);
            dispatcher.Dispatch(FBEvent.GET_FRIENDS);
        }
        if (ServiceLocator.Instance.MoPub.InterstitialReady) {
            dispatcher.Dispatch(MoPubEvent.SHOW_CROSSPROMO);
        }

        dispatcher.Dispatch(MoPubEvent.CREATE_BANNER);
        dispatcher.Dispatch(RateEvent.INITIALIZE);
    }

    private void initSound() {
        // On first launch FX is stored as 1 and the listener volume is left unchanged; later
        // launches apply the stored value.
        if (!PlayerPrefs.HasKey("FX")) {
            PlayerPrefs.SetFloat("FX", 1);
        } else {
            AudioListener.volume = PlayerPrefs.GetFloat("FX"); 
        }
    }
    #endregion
}
