/*
 * Stands in for the real game when no game scene is built. Each press of the add button increments
 * a private score and shows it. The end button dispatches END_GAME with that score, so the menu
 * flow after a game can run without the game.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Boomlagoon.JSON;
using Navigation;

public class FakeGameView : BasicView
{
	public static String	ID = "FakeGameView";
	
	public GameObject		BtnAdd;
	public GameObject		BtnEnd;
	public UILabel			Label;

	
	/// <summary>
	/// Starts at zero for each new instance and is never reset within one.
	/// </summary>
	private int				score;
	
	// --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------
	
	public override void Initialize()
	{
		UIEventListener.Get( this.BtnAdd ).onClick += this.onAdd;
		UIEventListener.Get( this.BtnEnd ).onClick += this.onEnd;
	}
	
	public override void Remove()
	{
		UIEventListener.Get( this.BtnAdd ).onClick -= this.onAdd;
		UIEventListener.Get( this.BtnEnd ).onClick -= this.onEnd;
		
		Destroy( this.BtnAdd );
		Destroy( this.BtnEnd );
		Destroy( this.Label );
	}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------

	private void onAdd( GameObject go ) {
		this.score++;
		// After three presses the label reads "Score: 3".
		this.Label.text = "Score: "+ this.score;
	}
	
	private void onEnd( GameObject go ) {
		this.dispatcher.Dispatch( GameEvent.END_GAME, this.score );
	}
}
