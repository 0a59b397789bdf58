/*
 * Sends the user's profile JSON with REFRESH_USER_PROFILE after adding the current best score
 * under "score"; a null profile is dispatched as null.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class GetUserProfileCommand : EventCommand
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
		if (user.Me != null) 
		{
			user.Me.Add("score",user.BestScore);
		}
		dispatcher.Dispatch(UserEvent.REFRESH_USER_PROFILE, user.Me);
	}
}
