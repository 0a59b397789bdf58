/*
 * Logs and calls ForceShowPrompt(true) on the injected rate popup, which InitRateCommand
 * configures with the app id.
 */
using Branono;
using Branono.Views;
using strange.extensions.command.impl;
using UnityEngine;

public class ShowPromptCommand : Command
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************	
	
	[Inject]
	public IRatePopup RatePopup { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log ("ShowPromptCommand: Execute.");
		RatePopup.ForceShowPrompt(true);
	}
}
