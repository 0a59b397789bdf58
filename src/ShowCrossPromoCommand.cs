/*
 * Logs and asks the shared MoPub service to show the cross-promotion ad that LoadCrossPromoCommand
 * loads.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class ShowCrossPromoCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public ShowCrossPromoCommand()
	{
	}
	
	public override void Execute()
	{
		Debug.Log("ShowCrossPromoCommand: Execute.");
		ServiceLocator.Instance.MoPub.ShowCrossPromo();
	}
}
