/*
 * Removes the child named "BottomPopup" from the context view when one exists, so running it with
 * no popup present does nothing.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;



public class DestroyBottomPopupCommand: Command
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		// FindChild looks only at direct children of the context view, which is where
		// SetBottomPopupCommand places the popup.
		Transform bottomPopup = ContextView.transform.FindChild("BottomPopup");
		if(bottomPopup != null)
		{
			GameObject.Destroy(bottomPopup.gameObject);
		}
	}
}
