/*
 * Sets the rate popup's app id from NavigationConfig's iOS app id and turns on its in-app rate
 * view. A null or empty id throws BranonoLibraryException instead, so the config must hold the id
 * before this runs.
 */
using Branono;
using Branono.Views;
using strange.extensions.command.impl;
using UnityEngine;

public class InitRateCommand : Command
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
		if(NavigationConfig.Instance.IosAppID != null 
		   && NavigationConfig.Instance.IosAppID != string.Empty)
		{
			RatePopup.SetAppId(NavigationConfig.Instance.IosAppID);
			RatePopup.UseInAppRateView(true);
		} 
		else 
		{
			throw new BranonoLibraryException("InitRateCommand. IosAppID must not be null.");
		}
	}
}
