/*
 * Pairs a raw JSON ranking array with the ranking event it belongs to.
 */
using Boomlagoon.JSON;

public class ParseRankingVO
{
	public JSONArray Ranking;
	public RankingEvent RankingType;

	public ParseRankingVO (JSONArray ranking, RankingEvent rankingType)
	{
		Ranking = ranking;
		RankingType = rankingType;
	}
}
