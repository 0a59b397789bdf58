/*
 * Supplies the friends ranking. With no friends list it does nothing. With a current cached
 * ranking it dispatches that ranking and asks for the friend to beat. Otherwise it queries the
 * ranking service for the friends' uids plus the user's own. On success it records each friend's
 * score on the user and passes the raw array to PARSE_RANKING_RESULT, tagged
 * REFRESH_FRIENDS_TOP_20. Errors are only logged.
 */
using Branono;
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;

public class GetFriendsTop20Command: EventCommand, IHttpServiceDelegate
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IUser user { get; set; }

	[Inject]
	public IRanking Ranking { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		if(user.Friends == null) 
		{
			return;
		}

		if(Ranking.NeedFriendsReloaded || Ranking.FriendsRanking == null) 
		{
			// Each friend id is followed by a comma and the user's uid comes last, so friends 11
			// and 22 with user 33 give "11,22,33".
			string friendsUids = string.Empty;
			
			JSONObject friend;
			foreach(JSONValue friendValue in user.Friends) 
			{
				friend = friendValue.Obj;
				friendsUids += friend.GetString("id") +",";
			}
			friendsUids += user.Fbuid;
			
			ServiceLocator.Instance.AppCenter.Get(this, "ranking", "uid", friendsUids);
		} 
		else 
		{
			dispatcher.Dispatch(RankingEvent.REFRESH_FRIENDS_TOP_20, Ranking.FriendsRanking);
			dispatcher.Dispatch(UserEvent.GET_FRIEND_TO_BEAT);
		}
	}
	
	public void OnSuccessH(object result) {
		JSONArray friends = JSONArray.Parse ((string)result);
		
		Debug.Log ("Get Friends Top 20 Success");

		foreach(JSONValue friendValue in friends) 
		{
			// Entries with a null or empty score are not stored on the user but still stay in the
			// array passed on for parsing.
			if (friendValue.Obj.GetString("score") != string.Empty && friendValue.Obj.GetString("score") != null)
			{
				user.SetFriendScore(friendValue.Obj.GetString("uid") ,friendValue.Obj.GetString("score"));
			}
		}
		dispatcher.Dispatch(RankingEvent.PARSE_RANKING_RESULT, new ParseRankingVO(friends, RankingEvent.REFRESH_FRIENDS_TOP_20));
	}
	
	public void OnErrorH(string error) {
		Debug.Log ("Get Friends Top 20 Error");
		Debug.Log (error);
	}

	/// <summary>
	/// Fixed label for the HTTP delegate; the setter ignores any assignment.
	/// </summary>
	public string Name
	{
		get { return "GetFriendsTop20Command";}
		set { }
	}
}
