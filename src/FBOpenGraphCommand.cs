/*
 * Publishes the Open Graph story passed in the event as FacebookOpenGraphData. It first reads
 * /me/permissions. If publish_actions is granted it posts at once. Otherwise it dispatches a login
 * that asks for publish_actions and posts when that login returns, whatever its result. On an
 * error result it becomes the native UI's confirm delegate: confirming reruns Execute from the
 * start, and cancelling only unregisters it.
 */
using Branono.Services;
using Branono;
using strange.extensions.command.impl;
using UnityEngine;
using Boomlagoon.JSON;
using Branono.Views;
using Branono.Utils;

public class FBOpenGraphCommand : EventCommand, IConfirmViewDelegate
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	private FacebookOpenGraphData openGraphData;
	
	[Inject]
	public IFacebookAdapter facebook { get; set; }

	[Inject]
	public INativeUI nativeUI { get; set; }
	
	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		// The as-cast leaves openGraphData null when the event carries some other type.
		openGraphData = evt.data as FacebookOpenGraphData;

		RequestPermissions ();
	}

	private void RequestPermissions ()
	{
		facebook.Api (new FacebookApiData ("/me/permissions", Facebook.HttpMethod.GET, OnRequestPermissionsDone));
	}

	private void OnRequestPermissionsDone (FBResult result)
	{
		Debug.Log (result.Text);

		if (FacebookUtils.CheckForGrantedPermission (result, "publish_actions")) 
		{
			// The granted flag is stored on the user so other commands, such as sharing, can skip
			// asking for publish rights.
			user.GrantPublishActions = true;
			SendOpenGraph();
		} 
		else 
		{
			user.GrantPublishActions = false;
			dispatcher.Dispatch (FBEvent.LOGIN, new FacebookLoginData ("publish_actions", loginResult => {
				SendOpenGraph ();
			}));
		}
	}

	private void SendOpenGraph ()
	{
		// The callback is set on the event's own data object before sending, so the reply reaches
		// OpenGraphComplete.
		openGraphData.Callback = OpenGraphComplete;
		facebook.Api(openGraphData);
	}

	protected void OpenGraphComplete(FBResult result)
	{
		if (result.Error != null) 
		{
			nativeUI.ConfirmViewDelegate = this;
		}
		else if (result.Text != null) 
		{
		}
	}
	
	public void ConfirmViewDidConfirm()
	{
		nativeUI.ConfirmViewDelegate = null;
		// A retry reads evt.data again and checks permissions again before posting.
		Execute ();
	}
	
	public void ConfirmViewDidCancel()
	{
		nativeUI.ConfirmViewDelegate = null;
	}
}
