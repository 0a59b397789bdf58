/*
 * Dispatches REFRESH_SCORE carrying the user's LastScore, the score of the latest round as
 * EndGameCommand stores it, and changes nothing.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;

public class GetScoreCommand : EventCommand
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
		dispatcher.Dispatch (UserEvent.REFRESH_SCORE, user.LastScore);
	}
}
