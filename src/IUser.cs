/*
 * Player state shared across views: id, granted permissions, scores, rating counters, own profile
 * and friends as JSON, and lookups for a friend beaten or a friend to beat.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

public interface IUser
{
	String				Fbuid { get; set; }
	bool				GrantUserFriend { get; set; }
	bool				GrantPublicProfile { get; set; }
	bool				GrantPublishActions { get; set; }
	bool				AlreadyAskedPerms { get; set; }
	int					BestScore { get; set; }
	bool				ExistInParse { get; set; }
	int					InterParts { get; set; }
	int					NotationCount { get; set; }
	bool				AlreadyRate { get; set; }
	JSONObject			Me { get; set; }
	JSONArray			Friends { get; set; }
	int					LastScore { get; set; }
	JSONObject			GetBeatFriend();
	JSONObject			GetFriendToBeat();
	/// <summary>
	/// Both the id and the score are passed as strings.
	/// </summary>
	void				SetFriendScore( String uid, String score );
	JSONObject			LastBeatFriend { get; set; }
}
