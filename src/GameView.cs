/*
 * Hands control from the menu to the game. When the build has a second scene, Initialize hides the
 * menu camera and loads scene 1 additively on top. EndGame reverses this by reactivating the
 * camera before it dispatches END_GAME with the score.
 */
using Navigation;
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Boomlagoon.JSON;

public class GameView : BasicView
{
	public static String		ID = "GameView";


	// --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------

	public override void Initialize()
	{
		// A level count of 1 means only the menu scene is in the build, so FakeGameView is shown
		// in its place.
		if( Application.levelCount == 1 ) {
			Debug.LogError("Engine scene is not added in Build settings.");
			Debug.Log("===> A False engine is used...");
			this.dispatcher.Dispatch( NavigationEvent.CHANGE_VIEW, FakeGameView.ID );
		}
		else {
			Main.NAV_CAM.gameObject.SetActive( false );
		    Application.LoadLevelAdditive( 1 );
		}
	}
	
	public override void Remove() {}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------

	public void EndGame( int score ) {
		Debug.Log( "==> End Game <== Score: " + score );
		Main.NAV_CAM.gameObject.SetActive( true );
		this.dispatcher.Dispatch( GameEvent.END_GAME, score );
	}
}
