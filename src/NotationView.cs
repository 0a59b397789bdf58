/*
 * Rating screen: its rate button dispatches RateEvent.SHOW_RATE_VIEW, and ShowStart moves on to
 * StartView.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Navigation;

public class NotationView : BasicView
{
    public static String	ID = "NotationView";
	
	public GameObject		BtnRate;
	

	// --------------------------------------------------------------------
	// 	INITIALIZE
	// --------------------------------------------------------------------
	
	public override void Initialize()
	{
		// When a notation icon is configured, it replaces the texture on the child named "Quatelio"
		// and the widget takes the texture's pixel size. For example, a 256 by 128 icon gives a
		// 256 by 128 widget.
		if( NavigationConfig.Instance.NotationIcon != null ) {
			UITexture quatelio = this.transform.FindChild( "Quatelio" ).GetComponent< UITexture >();
			quatelio.mainTexture = NavigationConfig.Instance.NotationIcon;
			quatelio.width = NavigationConfig.Instance.NotationIcon.width;
			quatelio.height = NavigationConfig.Instance.NotationIcon.height;
		}
		
		UIEventListener.Get( this.BtnRate ).onClick += this.onRateClick;
	}
	
	public override void Remove()
	{
		UIEventListener.Get( this.BtnRate ).onClick -= this.onRateClick;
		Destroy( this.BtnRate );
	}

	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------

	private void onRateClick( GameObject go ) {
		this.dispatcher.Dispatch( RateEvent.SHOW_RATE_VIEW );
	}
	
	/// <summary>
	/// Public so it can be called from outside; nothing in this view calls it.
	/// </summary>
	public void ShowStart() {
		this.ChangeView( StartView.ID );
	}
}
