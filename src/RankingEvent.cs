/*
 * Event keys for sending the best score and for fetching or refreshing global and friends top-20
 * rankings.
 */
using Navigation;

/// <summary>
/// This enum define all constant to use for dispatcher with the view Ranking.
/// </summary>	
public enum RankingEvent {
	SEND_BEST_SCORE,
	GET_GLOBAL_TOP_20,
	REFRESH_GLOBAL_TOP_20,
	GET_FRIENDS_TOP_20,
	REFRESH_FRIENDS_TOP_20,
	PARSE_RANKING_RESULT
}
