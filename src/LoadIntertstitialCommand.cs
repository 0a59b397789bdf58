/*
 * Logs and asks the shared MoPub service to load an interstitial, so that a later
 * InterstitialReady check can succeed; it does not show it.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class LoadIntertstitialCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public LoadIntertstitialCommand()
	{
	}

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log ("LoadIntertstitialCommand: Execute.");
		ServiceLocator.Instance.MoPub.LoadIntetstitial();
	}
}
