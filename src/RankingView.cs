/*
 * Ranking screen with Global and Friends tabs over a scrolling list of prebuilt item slots. The
 * active tab is drawn at full opacity and the other at half. Switching tabs scrolls back to the
 * top, then dispatches a request for that tab's top 20. Results are written back slot by slot
 * through BuildRankingItem and ResetRankingItem.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Navigation;
using Boomlagoon.JSON;

public class RankingView : BasicView
{
	public static String	ID = "RankingView";
	
	public UIScrollView		ScrollView;
	public GameObject		Container;
	public GameObject		BtnGlobal;
	public GameObject		BtnFriends;
	public UIScrollBar		ScrollBar;
	
	public override void Initialize()
	{
		// Global is the tab shown as active when the view opens.
		this.BtnGlobal.GetComponent< UISprite >().alpha = 1f;
		this.BtnFriends.GetComponent< UISprite >().alpha = 0.5f;
		
		UIEventListener.Get( this.BtnGlobal ).onClick += this.onClickGlobal;
		UIEventListener.Get( this.BtnFriends ).onClick += this.onClickFriends;
    }
	
	public override void Remove()
	{
		UIEventListener.Get( this.BtnGlobal ).onClick -= this.onClickGlobal;
		UIEventListener.Get( this.BtnFriends ).onClick -= this.onClickFriends;
		
		Destroy( this.ScrollView );
		Destroy( this.Container );
		Destroy( this.BtnGlobal );
		Destroy( this.BtnFriends );
		Destroy( this.ScrollBar );
	}
	
	
	// --------------------------------------------------------------------
	// 	LISTENERS
	// --------------------------------------------------------------------

	private void onClickGlobal( GameObject go ) {
		// Resetting the position and scrollbar first keeps the new list from opening at the
		// previous tab's scroll offset.
		this.ScrollView.ResetPosition();
		this.ScrollBar.value = 0f;

		this.BtnGlobal.GetComponent< UISprite >().alpha = 1f;
		this.BtnFriends.GetComponent< UISprite >().alpha = 0.5f;

		this.dispatcher.Dispatch( RankingEvent.GET_GLOBAL_TOP_20 );
	}
	
	private void onClickFriends( GameObject go ) {
		this.ScrollView.ResetPosition();
		this.ScrollBar.value = 0f;

		this.BtnGlobal.GetComponent< UISprite >().alpha = 0.5f;
		this.BtnFriends.GetComponent< UISprite >().alpha = 1f;
		
		this.dispatcher.Dispatch( RankingEvent.GET_FRIENDS_TOP_20 );
	}

	public void BuildRankingItem( RankingVO vo, int itemID ) {
		// Slots are found by name: itemID 3 reads the child "RankingItem3" of Container, so a
		// child with that exact name must exist.
		RankingItem item = this.Container.transform.FindChild( "RankingItem"+ itemID ).GetComponent< RankingItem >();
		item.Show();
		item.Build( vo );
	}

	public void ResetRankingItem( int itemID ) {
		RankingItem item = this.Container.transform.FindChild( "RankingItem"+ itemID ).GetComponent< RankingItem >();
		item.Reset();
		item.Hide();
	}
}
