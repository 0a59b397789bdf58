/*
 * Supplies the global ranking. The cached dictionary is dispatched directly unless it is missing
 * or marked stale, as EndGameCommand does after a new best. In that case the whole ranking is
 * fetched from the ranking service with no filter. A successful reply is parsed and passed to
 * PARSE_RANKING_RESULT tagged REFRESH_GLOBAL_TOP_20, and errors are only logged.
 */
using Branono;
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;

public class GetGlobalTop20Command: EventCommand, IHttpServiceDelegate
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IRanking Ranking { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		if(Ranking.NeedGlobalReloaded || Ranking.GlobalRanking == null) 
		{
			ServiceLocator.Instance.AppCenter.Get(this, "ranking", string.Empty, string.Empty);
		} 
		else 
		{
			dispatcher.Dispatch(RankingEvent.REFRESH_GLOBAL_TOP_20, Ranking.GlobalRanking);
		}
	}
	
	public void OnSuccessH(object result) {
		JSONArray ranking = JSONArray.Parse ((string)result);
		
		dispatcher.Dispatch(RankingEvent.PARSE_RANKING_RESULT, new ParseRankingVO(ranking, RankingEvent.REFRESH_GLOBAL_TOP_20));
	}
	
	public void OnErrorH(string error) {
		Debug.Log ("Get Global Top 20 Error");
		Debug.Log (error);
	}

	public string Name
	{
		get { return "GetGlobalTop20Command";}
		set { }
	}
}
