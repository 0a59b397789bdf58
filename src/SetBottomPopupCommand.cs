/*
 * Replaces the bottom popup. It dispatches DESTROY_BOTTOM_POPUP, then loads the FacebookConnect
 * prefab when the user has no Facebook uid, or RankingView otherwise, and parents it under the
 * context view.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;
using strange.extensions.context.api;


public class SetBottomPopupCommand: EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView { get; set; }
	
	[Inject]
	public IUser user { get; set; }

	private Transform bottomPopup;
	
	//*******************************
	//*****      METHODS        *****
	//*******************************
	
	public override void Execute()
	{
		// Destroy Old One
		dispatcher.Dispatch(NavigationEvent.DESTROY_BOTTOM_POPUP);
		
		string nextBottomPopup = "Prefabs/Navigation/";
		// For example, an empty Fbuid gives "Prefabs/Navigation/FacebookConnect".
		nextBottomPopup += (user.Fbuid == string.Empty)?"FacebookConnect":"RankingView";
		
		
		bottomPopup = GameObject.Instantiate(Resources.Load<Transform>(nextBottomPopup)) as Transform;
		bottomPopup.parent = ContextView.transform;
		// The fixed name is what DestroyBottomPopupCommand and ChangeViewCommand look for, both to
		// find the popup and to keep it across view changes.
		bottomPopup.gameObject.name = "BottomPopup";
	}
}
