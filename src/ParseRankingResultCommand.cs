/*
 * Turns a raw ranking array into a dictionary of RankingVO keyed by uid and fills in names and
 * pictures from Facebook. Execute keeps only scored entries and records their scores. It then
 * sends one Graph batch request that asks each uid for its id, first name and picture. The
 * callback fills those fields, stores the dictionary as the global or friends ranking according to
 * the ParseRankingVO type, and dispatches that type with it.
 */
using Branono;
using Boomlagoon.JSON;
using Branono.Services;
using strange.extensions.command.impl;
using System.Collections.Generic;
using UnityEngine;

public class ParseRankingResultCommand: EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject]
	public IRanking Ranking { get; set; }

	private ParseRankingVO parseVO;

	/// <summary>
	/// Filled in Execute and completed in the callback, so both steps must run on the same command
	/// instance.
	/// </summary>
	private Dictionary<string, RankingVO> rankingLib = new Dictionary<string, RankingVO>();

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		parseVO = (ParseRankingVO)evt.data;

		JSONArray ranking = parseVO.Ranking;
		JSONObject itemRanking;
		string userRequest = "[";

		foreach(JSONValue item in ranking)
		{
			itemRanking = item.Obj;
			if (itemRanking.GetString("score") != string.Empty && itemRanking.GetString("score") != null)
			{
				// Each scored entry adds one batch item; uid 42 gives
				// {"method":"GET","relative_url":"/42?fields=id,first_name,picture"}, with a
				// trailing comma.
				userRequest += "{\"method\":\"GET\",\"relative_url\":\"/"+ itemRanking.GetString("uid") +"?fields=id,first_name,picture\"},";
				// Name and picture start empty. Each uid may appear only once, since
				// Dictionary.Add throws on a repeated key.
				rankingLib.Add(itemRanking.GetString("uid"), new RankingVO (string.Empty, string.Empty, itemRanking.GetString("score")));
			}
		}
		// Drops the last comma; with no scored entries the batch is just "[]".
		userRequest = userRequest.TrimEnd(',') + "]";
		
		Dictionary<string, string> parameter = new Dictionary<string, string>() ;
		parameter.Add("batch", userRequest);		

		FacebookApiData fbApiData = new FacebookApiData("/",Facebook.HttpMethod.POST, onGetUserInfosCallback, parameter);
		dispatcher.Dispatch(FBEvent.API, fbApiData);
	}
	
	private void onGetUserInfosCallback(FBResult result) 
	{
		// An empty reply returns early, so neither Ranking nor any listener is updated.
		if (result.Text == string.Empty || result.Text == null)
		{
			return;
		}

		JSONArray rankingFB = JSONArray.Parse (result.Text);

		JSONObject jsonData;
		JSONObject jsonDataBody;
		RankingVO rankedPlayer;

		foreach(JSONValue item in rankingFB)
		{
			jsonData = item.Obj;

			// Items without status 200 are skipped, leaving that player's name and picture empty.
			if(jsonData.GetNumber("code") == 200)
			{
				jsonDataBody = JSONObject.Parse(jsonData.GetString("body"));
				jsonData = jsonDataBody.GetObject("picture").GetObject("data");
				// The returned id must be a uid added in Execute, or the indexer throws.
				rankedPlayer = rankingLib[jsonDataBody.GetString("id")];

				rankedPlayer.Name = jsonDataBody.GetString("first_name");
				// A silhouette is Facebook's default picture, so Picture stays empty for it.
				if(!jsonData.GetBoolean("is_silhouette"))
				{
					rankedPlayer.Picture = jsonData.GetString("url");
				}
			}
		}

		if(parseVO.RankingType == RankingEvent.REFRESH_GLOBAL_TOP_20)
		{
			// The same dictionary object is both cached on Ranking and dispatched.
			Ranking.GlobalRanking = rankingLib;
		}
		else 
		{
			Ranking.FriendsRanking = rankingLib;
		}
		dispatcher.Dispatch(parseVO.RankingType, rankingLib);

	}
}
