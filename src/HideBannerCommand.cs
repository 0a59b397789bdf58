/*
 * Logs, then asks the shared MoPub service to hide the banner; it takes no event data and keeps no
 * state.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class HideBannerCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public HideBannerCommand()
	{
	}

	public override void Execute()
	{
		Debug.Log ("HideBannerCommand: Execute.");
		ServiceLocator.Instance.MoPub.HideBanner ();
	}
}
