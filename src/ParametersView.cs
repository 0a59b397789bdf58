/*
 * Settings screen with two check boxes: sound effects and the account link. The sound box is read
 * from saved preferences. The account box starts unchecked and is set from a user id through
 * ChangeAUIDState. ChangeFXState and ChangeAcountState dispatch events instead of changing box
 * state here. The social buttons track an event before opening the configured page.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Navigation;

public class ParametersView : BasicView
{
    public static String	ID = "ParametersView";
	
	public CheckBox			checkFX;
	public CheckBox			checkAUID;
	

	// --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------
	
	public override void Initialize()
	{
		UILabel	title = this.transform.Find("Title").GetComponent< UILabel >();
		title.color = NavigationConfig.Instance.TitleColor;
		
		// Checked only when the saved "FX" float is exactly 1; a missing key reads as 0 and leaves
		// the box unchecked.
		this.checkFX.State = PlayerPrefs.GetFloat( "FX" ) == 1f ? true : false;
		this.checkAUID.State = false;
	}
	
	public override void Remove()
	{
		Destroy( this.checkFX );
		Destroy( this.checkAUID );
	}
	
	
	// --------------------------------------------------------------------
	// 	SELECTION
	// --------------------------------------------------------------------
	
	public void ChangeAUIDState( String fbuid ) {
		// Only an empty id unchecks the box; any other value checks it.
		this.checkAUID.State = fbuid == string.Empty ? false : true;
	}
	
	public void OpenFacebookPage() {
		Branono.ServiceLocator.Instance.Insights.TrackEvent( 40020 );
		Application.OpenURL( NavigationConfig.Instance.FacebookPage );
	}
	
	public void OpenTwitterPage() {
		Branono.ServiceLocator.Instance.Insights.TrackEvent( 40021 );
		Application.OpenURL( NavigationConfig.Instance.TwitterPage );
	}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------

	public void ChangeFXState() {
		this.dispatcher.Dispatch( ParametersEvent.MUTE );
    }
	
	public void ChangeAcountState() {
    	// Reads the box's current state: unchecked dispatches LOGIN, checked dispatches LOGOUT.
    	this.dispatcher.Dispatch( (this.checkAUID.State == false) ? FBEvent.LOGIN : FBEvent.LOGOUT );
    }
	
    public void ShowSplash() {
    	this.ChangeView( SplashView.ID );
    }
}
