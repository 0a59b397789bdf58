/*
 * Shares a "beat" Open Graph story that names the last beaten friend. If the user lacks
 * publish_actions or is not connected, it dispatches a login for profile, friends and publish
 * rights and shares when that login returns, whatever its result; otherwise it shares at once. The
 * localized message has the friend's first name and the localized game name filled in, and the
 * story goes out through the OG event.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using Branono.Services;
using UnityEngine;
using System;

public class ShareBeatAFriendCommand : EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log ("==> Share Beat a Friend <==");

		if (!user.GrantPublishActions || user.Fbuid == string.Empty) 
		{
			FacebookLoginData loginData = new FacebookLoginData ("public_profile,user_friends,publish_actions", loginResult => {
				onLoginCallback ();
			});
			dispatcher.Dispatch (FBEvent.LOGIN, loginData);

		} 
		else 
		{
			share ();
		}
	}

	private void onLoginCallback ()
	{
		share ();
	}

	private void share ()
	{
		// Needs user.LastBeatFriend to be set; its first_name replaces %firstname_friend%.
		string message = ServiceLocator.Instance.Localization.Get ("I have just beaten %firstname_friend% in %game_name%").Replace ("%firstname_friend%", user.LastBeatFriend.GetString ("first_name"));
		message = message.Replace ("%game_name%", ServiceLocator.Instance.Localization.Get ("Game name"));
		// Takes the SDK's current user id and app id, with the URLs and namespace from
		// NavigationConfig.
		FacebookOpenGraphData openGraphData = new FacebookOpenGraphData (
			message,
			string.Empty,
			NavigationConfig.Instance.BeatFriendOpenGraphURL,
			NavigationConfig.Instance.OpenGraphLinkUrl,
			FB.UserId,
			FBSettings.AppId,
			NavigationConfig.Instance.FacebookNamespace,
			"beat",
			"profile",
			Main.Language, 
			true,
			null,
			null);

		dispatcher.Dispatch (FBEvent.OG, openGraphData);
	}
}
