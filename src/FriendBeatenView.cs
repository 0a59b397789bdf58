/*
 * Shows the screen where the player has overtaken a friend's score: the player's name, score and
 * avatar on one side, the friend's on the other, and a localized sentence naming the friend. Skip
 * returns to StartView and share dispatches FBEvent.OG. Each button recolors its background sprite
 * while hovered or pressed, using one handler for both because NGUI's hover and press events both
 * pass a GameObject and a bool. The public filling methods take Facebook user JSON objects with
 * "id", "first_name" and "score" fields.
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

public class FriendBeatenView : BasicView
{
	public static String		ID = "FriendBeatenView";
	
	public GameObject			BtnSkip;
	public GameObject			BtnShare;
	public UILabel				LabelUp;
	public UILabel				LabelDown;
	public UILabel				Description;
	public FacebookAvatarLoader	MeAvatar;
	public FacebookAvatarLoader	FriendAvatar;
	
	/// <summary>
	/// Cached in Initialize so the hover and press handlers do not look the sprites up on every
	/// event.
	/// </summary>
	private UISprite btnShareBg;
	private UISprite btnSkipBg;


	// --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------
	
	public override void Initialize()
	{
		UIEventListener.Get( this.BtnSkip ).onClick += this.onSkipClick;
		UIEventListener.Get( this.BtnSkip ).onHover += changeSkipButtonState;
		UIEventListener.Get( this.BtnSkip ).onPress += changeSkipButtonState;
		this.btnSkipBg = this.BtnSkip.GetComponent< UISprite >();
		// Skip's resting color uses the same hex string that the state handler restores when state
		// is false.
		this.btnSkipBg.color = ColorUtils.HexToColor( "00c4ce" );
		
		this.btnShareBg = this.BtnShare.GetComponent< UISprite >();
		this.btnShareBg.color = NavigationConfig.Instance.FacebookNormalColor;
		UIEventListener.Get( this.BtnShare ).onClick += this.onShareClick;
		UIEventListener.Get( this.BtnShare ).onHover += changeFacebookButtonState;
		UIEventListener.Get( this.BtnShare ).onPress += changeFacebookButtonState;
		
		// The Icon texture is replaced only when one is configured; otherwise the prefab's own
		// texture stays. A child named "Icon" must exist.
		if( NavigationConfig.Instance.FriendBeatenIcon != null ) {
			UITexture tx = this.transform.FindChild( "Icon" ).GetComponent< UITexture >();
			tx.mainTexture = NavigationConfig.Instance.FriendBeatenIcon;
		}
    }
	
	public override void Remove()
	{
		UIEventListener.Get( this.BtnSkip ).onClick -= this.onSkipClick;
		UIEventListener.Get( this.BtnSkip ).onHover -= this.changeSkipButtonState;
		UIEventListener.Get( this.BtnSkip ).onPress -= this.changeSkipButtonState;
		UIEventListener.Get( this.BtnShare ).onClick -= this.onShareClick;
		UIEventListener.Get( this.BtnShare ).onHover -= this.changeFacebookButtonState;
		UIEventListener.Get( this.BtnShare ).onPress -= this.changeFacebookButtonState;
		
		Destroy( this.BtnSkip );
		Destroy( this.BtnShare );
		Destroy( this.LabelUp );
		Destroy( this.LabelDown );
		Destroy( this.Description );
		Destroy( this.MeAvatar );
		Destroy( this.FriendAvatar );
	}
	
	
	// --------------------------------------------------------------------
	// 	COLOR SELECTED
	// --------------------------------------------------------------------

	void changeSkipButtonState( GameObject go, bool state ) {
		this.btnSkipBg.color = ColorUtils.HexToColor( state ? "85f3f9" : "00c4ce" );
	}
	
	void changeFacebookButtonState( GameObject go, bool state ) {
		this.btnShareBg.color = state ? NavigationConfig.Instance.FacebookHoverColor : NavigationConfig.Instance.FacebookNormalColor;
	}

	
	// --------------------------------------------------------------------
	// 	AVATARS
	// --------------------------------------------------------------------
	
	void loadUserPicture( JSONObject user, FacebookAvatarLoader avatar ) {
		// Loads the avatar from the user's "id" field and passes 100 to Load.
		avatar.Load( user.GetString( "id" ), 100 );
	}

	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------
	
	private void onSkipClick( GameObject go ) {
		this.ChangeView( StartView.ID );
	}
	
	private void onShareClick( GameObject go ) {
		this.dispatcher.Dispatch( FBEvent.OG );
	}
	
	public void ShowSplash() {
		this.ChangeView( SplashView.ID );
	}
	
	public void showUserProfile( JSONObject user ) {
		// Name and score sit on two lines, separated by a newline.
		this.LabelUp.text = user.GetString( "first_name" ) +"\n"+ user.GetNumber( "score" );
		this.loadUserPicture( user, this.MeAvatar );
	}
	
	public void ShowBeatFriend( JSONObject friend ) {
		String text = Branono.ServiceLocator.Instance.Localization.Get( "I have just beaten %firstname_friend% in %game_name%" );
		// The game name is substituted before the friend's name, so a first name that contains a
		// placeholder is inserted literally and not expanded.
		text = text.Replace( "%game_name%", Branono.ServiceLocator.Instance.Localization.Get( "Game name" ));
		this.Description.text = text.Replace( "%firstname_friend%", friend.GetString( "first_name" ));
		this.LabelDown.text = friend.GetString( "first_name" ) +"\n"+ friend.GetNumber( "score" );
		this.loadUserPicture( friend, this.FriendAvatar );
	}
}
