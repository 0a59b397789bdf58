/*
 * Opens app rating through the rate popup and records analytics event 180001. It then marks the
 * user as having rated, which stops ChangeViewCommand from sending them to the rating view again.
 */
using Branono;
using Branono.Views;
using strange.extensions.command.impl;
using UnityEngine;

public class ShowRateViewCommand : Command
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************	
	
	[Inject]
	public IRatePopup RatePopup { get; set; }

	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log ("ShowRateViewCommand: Execute.");
		RatePopup.RateApp();
		ServiceLocator.Instance.Insights.TrackEvent(180001);
		user.AlreadyRate = true;
	}
}
