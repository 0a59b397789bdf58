/*
 * Answers a best-score request by dispatching REFRESH_BEST_SCORE with the injected user's
 * BestScore as data; it reads state and changes nothing.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;

public class GetBestScoreCommand : EventCommand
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
		dispatcher.Dispatch (UserEvent.REFRESH_BEST_SCORE, user.BestScore);
	}
}
