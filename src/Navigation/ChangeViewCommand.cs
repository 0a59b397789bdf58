/*
 * Replaces the current view; the event data is a view id that names a prefab under
 * Prefabs/Navigation. A start-view request is sent to the rating view instead once enough rounds
 * have passed, the last round matched the best and the user has not rated, and the round count
 * then restarts at 0. Every child of the context view except the bottom popup is destroyed, the
 * new prefab is added, and the bottom popup is then created or removed according to the view.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;
using strange.extensions.context.api;


namespace Navigation
{
	public class ChangeViewCommand: EventCommand
	{
		//*******************************
		//*****     VARIABLES       *****
		//*******************************

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { get; set; }

		[Inject]
		public IUser user { get; set; }

		//*******************************
		//*****      METHODS        *****
		//*******************************

		public override void Execute()
		{
			string viewId = (string)evt.data;

			// True right after a new best, because EndGameCommand copies LastScore into BestScore
			// then, and also when a round only ties the best.
			bool canNoteApp = user.LastScore == user.BestScore;
			bool isStartPage = viewId == StartView.ID;

			if (user.NotationCount >= NavigationConfig.Instance.CountPartsToShowNotation && canNoteApp && isStartPage && !user.AlreadyRate) 
			{
				user.NotationCount = 0;
				viewId = NotationView.ID;
			}

			foreach(Transform trPanel in ContextView.transform)
			{
				// Skipping the popup by name lets it persist across view changes.
				if(trPanel.gameObject.name != "BottomPopup")
				{
					GameObject.Destroy(trPanel.gameObject);
				}
			}
			
			Transform newView = GameObject.Instantiate (Resources.Load<Transform>("Prefabs/Navigation/"+viewId)) as Transform;
			newView.parent = ContextView.transform;
			// Only z is reset to 0; x and y keep the prefab's own values.
			newView.position = new Vector3(newView.position.x, newView.position.y, 0);
			
			// Splash, parameters, game and fake game views get no bottom popup; other views create
			// one only when none exists yet.
			if (viewId != SplashView.ID && viewId != ParametersView.ID && viewId != GameView.ID && viewId != FakeGameView.ID)
			{
				if(ContextView.transform.FindChild("BottomPopup")==null)
				{
					// Passes the original event data, not the possibly redirected id.
					dispatcher.Dispatch(NavigationEvent.SET_BOTTOM_POPUP,evt.data);
				}
			}
			else 
			{
				dispatcher.Dispatch(NavigationEvent.DESTROY_BOTTOM_POPUP);
			}
		}
	}
}
