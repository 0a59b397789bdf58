/*
 * Logs out of Facebook and at once clears the user's uid, granted-permission flags and last beaten
 * friend, without waiting for the logout callback, which does nothing.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;
using UnityEngine;

public class FBLogoutCommand : EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IUser user { get; set; }

	[Inject]
	public IFacebookAdapter facebook { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		facebook.Logout(new FacebookLogoutData(logoutCallback));
		// Other commands test for an empty Fbuid to decide that the user is not connected.
		user.Fbuid = string.Empty;
		user.GrantPublicProfile = false;
		user.GrantPublishActions = false;
		user.GrantUserFriend = false;
		user.LastBeatFriend = null;
	}

	private void logoutCallback()
	{
	}
}
