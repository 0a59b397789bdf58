/*
 * Destroys the child named "MoPubPanel" that ShowMoPubPanelCommand creates under the context view.
 * The panel must exist when this runs, because the found transform is used without a null check.
 */
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.context.api;

public class HideMoPubPanelCommand : Command
{   
	//*******************************
	//*****     VARIABLES       *****
	//*******************************	
	
	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView { get; set; }
	
	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public HideMoPubPanelCommand()
	{
	}

	public override void Execute()
	{
		Debug.Log ("HideMoPubPanelCommand: Execute.");
		GameObject.Destroy(ContextView.transform.FindChild("MoPubPanel").gameObject);
	}
}
