/*
 * Title screen: draws the configured background and header when they are present. The play button
 * goes to StartView and the parameters button to ParametersView. One handler follows both hover
 * and press for the parameters button's tint, since both NGUI events pass a GameObject and a bool.
 * True applies the pressed color and false the normal one.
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

public class SplashView : BasicView
{
    public static String	ID = "SplashView";
	
	public UITexture		Background;
	public UITexture		Header;
	public GameObject		BtnPlay;
	public GameObject		BtnParameters;
	
    
    // --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------
	
	public override void Initialize()
	{
		if( NavigationConfig.Instance.BgSplashView != null ) {
			this.Background.mainTexture = NavigationConfig.Instance.BgSplashView;
			// Only the width is forced to 1136; the height set on the widget in the scene is kept,
			// so the texture is drawn at that width.
			this.Background.width = 1136;
		}
		
		if( NavigationConfig.Instance.HeaderSplashView != null ) {
			this.Header.mainTexture = NavigationConfig.Instance.HeaderSplashView;
			// Unlike the background, the header takes the texture's own pixel size.
			this.Header.width = NavigationConfig.Instance.HeaderSplashView.width;
			this.Header.height = NavigationConfig.Instance.HeaderSplashView.height;
		}
	
		UIEventListener.Get( this.BtnPlay ).onClick += this.onClickPlay;
		UIEventListener.Get( this.BtnParameters ).onClick += this.onClickParameters;
		UIEventListener.Get( this.BtnParameters ).onHover += this.onPressParameters;
		UIEventListener.Get( this.BtnParameters ).onPress += this.onPressParameters;
		
		// Sets the resting tint up front so it matches what the handler restores when hover or
		// press ends.
		this.BtnParameters.GetComponent< UISprite >().color = NavigationConfig.Instance.ParamsbuttonColor;
	}
	
	public override void Remove()
	{
		UIEventListener.Get( this.BtnPlay ).onClick -= this.onClickPlay;
		UIEventListener.Get( this.BtnParameters ).onClick -= this.onClickParameters;
		UIEventListener.Get( this.BtnParameters ).onHover -= this.onPressParameters;
		UIEventListener.Get( this.BtnParameters ).onPress -= this.onPressParameters;
		
		Destroy( this.Background );
		Destroy( this.Header );
		Destroy( this.BtnPlay );
		Destroy( this.BtnParameters );
	}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------
    
	private void onClickPlay( GameObject go ) {
    	
    	// Play leads to StartView first, not straight into the game.
    	this.ChangeView( StartView.ID );
    }
	
	private void onClickParameters( GameObject go ) {
    	
    	this.ChangeView( ParametersView.ID );
    }
	
	private void onPressParameters( GameObject go, bool state ) {
    	this.BtnParameters.GetComponent< UISprite >().color = state ? NavigationConfig.Instance.ParamsbuttonPressedColor : NavigationConfig.Instance.ParamsbuttonColor;
    }
}
