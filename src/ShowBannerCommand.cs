/*
 * Logs, then asks the shared MoPub service to show the banner; creating and hiding the banner are
 * separate commands.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class ShowBannerCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public ShowBannerCommand()
	{
	}

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log ("ShowBannerCommand: Execute.");
		ServiceLocator.Instance.MoPub.ShowBanner();
	}
}
