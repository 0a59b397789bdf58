/*
 * Instantiates the MoPubPanel prefab from Resources and parents it under the context view. It
 * names the panel "MoPubPanel" so HideMoPubPanelCommand can find it. Each run adds another panel.
 */
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.context.api;

public class ShowMoPubPanelCommand : Command
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************	
	
	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView { get; set; }

	//*******************************
	//*****     CONSTRUCTOR     *****
	//*******************************

	public ShowMoPubPanelCommand()
	{
	}

	public override void Execute()
	{
		Debug.Log ("ShowMoPubPanelCommand: Execute.");
		GameObject mopubPanel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Views/MoPubPanel")) as GameObject;
		// Renamed because Instantiate gives the copy a name with a "(Clone)" suffix.
		mopubPanel.name = "MoPubPanel";
		mopubPanel.transform.parent = ContextView.transform;
	}
}
