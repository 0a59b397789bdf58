/*
 * Logs, then asks the shared MoPub service to load the cross-promotion ad; ShowCrossPromoCommand
 * shows it separately.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class LoadCrossPromoCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public LoadCrossPromoCommand()
	{
	}

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		Debug.Log("LoadCrossPromoCommand: Execute.");
		ServiceLocator.Instance.MoPub.LoadCrossPromo();
	}
}
