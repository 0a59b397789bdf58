/*
 * Logs the player into Facebook and initializes the adapter first when needed. Callers may pass
 * their own FacebookLoginData. With no data it asks for public_profile and user_friends and
 * handles the result in onLoginCallback. A successful login stores the Facebook uid and dispatches
 * events for permissions, profile, friends and login state, then pushes the best score. Any other
 * result dispatches LOGGIN_ERROR.
 */
using Branono;
using Branono.Services;
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;

public class FBLoginCommand : EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IFacebookAdapter facebook { get; set; }
	
	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		ServiceLocator.Instance.Insights.TrackEvent(40010);
		FacebookLoginData loginData = null;

		if (evt.data == null) // USE DEFAULT REQUIRED PERMISSIONS if nothing was passed in the event
		{
			loginData = new FacebookLoginData("public_profile,user_friends", onLoginCallback);
		}
		else
		{
			loginData = (FacebookLoginData)evt.data;
		}

		if (facebook.IsInitialized) // If already initialized, then just call login
		{
			facebook.Login(loginData);
		}
		else // Otherwise initialize first, then login
		{
			// Login runs inside the init callback, so it starts only after initialization
			// completes; the lambda captures loginData.
			facebook.Init(new FacebookInitData(() => facebook.Login(loginData)));
		}
	}

	private void onLoginCallback(FBResult result)
	{
		Debug.Log(result.Text);

		// Null and empty text are both treated as a failed login, and only then is result.Error
		// logged.
		if (result.Text != string.Empty && result.Text != null)
		{
			JSONObject jsonData = JSONObject.Parse(result.Text);
			// Success needs is_logged_in to be true and a user_id key to be present.
			if (jsonData.GetBoolean("is_logged_in") && jsonData.ContainsKey("user_id"))
			{
				ServiceLocator.Instance.Insights.TrackEvent(40012);

				// Fbuid is set before the dispatches below, so their handlers already see the new
				// uid.
				user.Fbuid = jsonData.GetString("user_id");
				dispatcher.Dispatch(FBEvent.GET_GRANTED_PERMS);
				dispatcher.Dispatch(FBEvent.GET_ME);
				dispatcher.Dispatch(FBEvent.GET_FRIENDS);
				dispatcher.Dispatch(FBEvent.IS_LOGGED_IN);
				dispatcher.Dispatch(UserEvent.REFRESH_BEST_SCORE, user.BestScore);
			}
			else 
			{
				ServiceLocator.Instance.Insights.TrackEvent(40011);
				dispatcher.Dispatch(FBEvent.LOGGIN_ERROR);
			}
		}
		else
		{
			ServiceLocator.Instance.Insights.TrackEvent(40011);
			Debug.Log(result.Error);
			dispatcher.Dispatch(FBEvent.LOGGIN_ERROR);
		}
	}
}
