/*
 * Mediator for the ranking screen: it keeps the last global and friends top-20 data it received,
 * tracks which tab is shown, and redraws the view when the shown tab's data arrives or the user
 * switches tab. Friends data is requested only once the friends list is reported ready, either at
 * once or after a later FRIENDS_LIST_READY event. Tab requests arrive on the view's dispatcher,
 * while data requests and replies go over the context dispatcher.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using System.Collections.Generic;
 
public class RankingMediator : EventMediator
{
    [Inject] public RankingView view { get; set; }
 
    private Dictionary<string, RankingVO> globalRanking;
    private Dictionary<string, RankingVO> friendsRanking;
	
	/// <summary>
	/// Starts as "global", so the first request for the global tab returns early; the global list
	/// is drawn when REFRESH_GLOBAL_TOP_20 arrives.
	/// </summary>
	private string currentRankingType = "global";
 
    public override void OnRegister()
    {
		dispatcher.AddListener(FBEvent.FRIENDS_LIST_STATE, onFriendsListstate);
		// The listener is added first, so a state reply sent during this dispatch is still
		// handled.
		dispatcher.Dispatch(FBEvent.GET_FRIENDS_LIST_STATE);
		
		dispatcher.AddListener(RankingEvent.REFRESH_GLOBAL_TOP_20, showGlobalTop20);
		dispatcher.AddListener(RankingEvent.REFRESH_FRIENDS_TOP_20, showFriendTop20);
		
		view.dispatcher.AddListener(RankingEvent.GET_GLOBAL_TOP_20, getGlobalRanking);
		view.dispatcher.AddListener(RankingEvent.GET_FRIENDS_TOP_20, getFriendsRanking);
		
        view.Initialize();
		
		dispatcher.Dispatch(RankingEvent.GET_GLOBAL_TOP_20);
    }
 
    public override void OnRemove()
    {
		dispatcher.RemoveListener(FBEvent.FRIENDS_LIST_READY, onFriendsListReady);
		
		dispatcher.RemoveListener(RankingEvent.REFRESH_GLOBAL_TOP_20, showGlobalTop20);
        dispatcher.RemoveListener(RankingEvent.REFRESH_FRIENDS_TOP_20, showFriendTop20);

		view.dispatcher.RemoveListener(RankingEvent.GET_GLOBAL_TOP_20, getGlobalRanking);
		view.dispatcher.RemoveListener(RankingEvent.GET_FRIENDS_TOP_20, getFriendsRanking);
		
        view.Remove();
    }
	
	private void onFriendsListstate(IEvent evt)
	{
		// One-shot: the list state is needed only once per registration.
		dispatcher.RemoveListener(FBEvent.FRIENDS_LIST_STATE, onFriendsListstate);
		
		// False means the list is not loaded yet, so friends data is requested only when
		// FRIENDS_LIST_READY fires.
		if(!(bool)evt.data)
		{
			dispatcher.AddListener(FBEvent.FRIENDS_LIST_READY, onFriendsListReady);
		}
		else
		{
			onFriendsListReady();
		}
	}
	
	private void buildRanking(Dictionary<string, RankingVO> rankingLib)
	{
		int index = 1;
		
		// All 20 slots are cleared before refilling, so a shorter list leaves no old rows behind.
		for(int i=1; i<=20; i++)
		{
			view.ResetRankingItem(i);
		}
		
        // Items take slots 1, 2, 3 and so on, in the dictionary's enumeration order.
        foreach (KeyValuePair<string, RankingVO> rankingItem in rankingLib) 
        {
            view.BuildRankingItem(rankingItem.Value, index);
            index ++;
        }
	}
 
    private void getGlobalRanking()
	{
	    if(currentRankingType == "global")
			return;
			
		if(globalRanking != null)
			buildRanking(globalRanking);
           
        currentRankingType = "global";
	}
 
    private void getFriendsRanking()
    {
        if(currentRankingType == "friends") 
        {
            return;
        }
		
		if(friendsRanking != null) 
        {
            buildRanking(friendsRanking);
        } 
        else 
        {
            // Without cached data the request goes out, and showFriendTop20 draws the reply only
            // if the tab is "friends" when that reply is handled.
            dispatcher.Dispatch(RankingEvent.GET_FRIENDS_TOP_20);
        }
        
        currentRankingType = "friends";
    }
	
	private void showGlobalTop20(IEvent evt)
	{
		globalRanking = (Dictionary<string, RankingVO>)evt.data;
		// Data for a hidden tab is only cached; it is drawn on the next switch to that tab.
		if(currentRankingType == "global")
			buildRanking(globalRanking);
	}
	
	private void showFriendTop20(IEvent evt)
	{
		friendsRanking = (Dictionary<string, RankingVO>)evt.data;
		if(currentRankingType == "friends")
			buildRanking(friendsRanking);
	}
    
    private void onFriendsListReady()
    {
        dispatcher.Dispatch(RankingEvent.GET_FRIENDS_TOP_20);
    }
}
