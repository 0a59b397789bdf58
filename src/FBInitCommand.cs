/*
 * Starts the Facebook adapter once and makes sure the caller's completion callback runs either
 * way.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Branono;
using Branono.Services;

public class FBInitCommand : EventCommand
{
	[Inject]
	public IFacebookAdapter facebook { get; set; }

	public override void Execute() 
	{
		// If the adapter is already initialised, OnInitComplete is called directly, because Init
		// is not run again.
		if (!facebook.IsInitialized)
		{
			facebook.Init(evt.data as FacebookInitData);
		}
		else
		{
			(evt.data as FacebookInitData).OnInitComplete();
		}
	}


}
