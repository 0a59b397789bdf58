/*
 * Asks the shared MoPub service to create a banner, then records analytics event 190010 through
 * the Insights service.
 */
using Branono;
using strange.extensions.command.impl;

public class CreateBannerCommand : Command
{
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public CreateBannerCommand()
	{
	}

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		ServiceLocator.Instance.MoPub.CreateBanner ();
		ServiceLocator.Instance.Insights.TrackEvent (190010);
	}
}
