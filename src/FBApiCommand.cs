/*
 * Passes the FacebookApiData carried by the event on to the Facebook adapter.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;
using UnityEngine;

public class FBApiCommand : EventCommand
{
	[Inject]
	public IFacebookAdapter facebook { get; set; }

	public override void Execute()
	{
		FacebookApiData d = evt.data as FacebookApiData;

		// If the event carries no data, or data of another type, nothing is sent.
		if (d == null)
		{
			return;
		}

		facebook.Api(d);
	}
}
