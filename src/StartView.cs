/*
 * Pre-game screen: shows either the player's best score or a friend to beat, and its play button
 * opens GameView. ShowBestScore and ShowFriendToBeat are called from outside and fill the title
 * and labels.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Navigation;

public class StartView : BasicView
{
    public static String		ID = "StartView";
	
	public UITexture			Quatelio;
	public GameObject			BtnPlay;
	public UILabel				BestScoreLabel;
	public UILabel				Title;
	public UILabel				FriendScore;
	public FacebookAvatarLoader	Friend;
	
	public override void Initialize()
	{
		// Replaces the Quatelio texture only when one is configured, and sizes the widget to the
		// texture's pixels.
		if( NavigationConfig.Instance.QuatelioScorePopup != null ) {
			this.Quatelio.mainTexture = NavigationConfig.Instance.QuatelioScorePopup;
			this.Quatelio.width = NavigationConfig.Instance.QuatelioScorePopup.width;
			this.Quatelio.height = NavigationConfig.Instance.QuatelioScorePopup.height;
		}
	
		UIEventListener.Get( this.BtnPlay ).onClick += this.onPlayGame;
	}

	public override void Remove()
	{
		UIEventListener.Get( this.BtnPlay ).onClick -= this.onPlayGame;
		
		Destroy( this.Quatelio );
		Destroy( this.BtnPlay );
		Destroy( this.BestScoreLabel );
		Destroy( this.Title );
		Destroy( this.FriendScore );
		Destroy( this.Friend );
	}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------
	
	private void onPlayGame( GameObject go ) {
    	
    	this.ChangeView( GameView.ID );
    }
	
	public void ShowNotation() {
		this.ChangeView( NotationView.ID );
	}
	
	public void ShowSplash() {
		this.ChangeView( SplashView.ID );
	}
	
	public void ShowFriendToBeat( JSONObject friend ) {
		this.Title.text = Branono.ServiceLocator.Instance.Localization.Get("Beat") +" "+ friend.GetString( "first_name" );
		this.FriendScore.color = NavigationConfig.Instance.ScoreColor;
		this.FriendScore.text = friend.GetNumber( "score" ).ToString();
		// Loads the friend's avatar from the "id" field and passes 300 to Load.
		this.Friend.Load( friend.GetString( "id" ), 300 );
		// Hides the Quatelio image and the best-score label. ShowBestScore never shows them again,
		// so a later call sets the text but the label stays hidden.
		NGUITools.SetActive( this.Quatelio.gameObject, false );
		NGUITools.SetActive( this.BestScoreLabel.gameObject, false );
	}
	
	public void ShowBestScore( int bestScore ) {
		// A best score of 0 selects the "Set a new score" key. Any other value, such as 42,
		// selects "Beat your Bestscore:" and the label shows 42.
		this.Title.text = Branono.ServiceLocator.Instance.Localization.Get( bestScore == 0 ? "Set a new score" : "Beat your Bestscore:" );
		this.BestScoreLabel.text = bestScore.ToString();
	}
}
