/*
 * Event keys for user data: paired GET_ and REFRESH_ names for profile, score, best score, id and
 * last beaten friend, plus sharing and friend-to-beat events.
 */
using Navigation;

/// <summary>
/// This enum define all constant to use for dispatcher with the frontController.
/// </summary>	
public enum UserEvent {
	GET_USER_PROFILE,
	REFRESH_USER_PROFILE,
	GET_SCORE,
	REFRESH_SCORE,
	GET_BEST_SCORE,
	REFRESH_BEST_SCORE,
	GET_FBUID,
	REFRESH_FBUID,
	SHARE_MY_BEST_SCORE,
	SHARE_MY_SCORE,
	SHARE_BEAT_A_FRIEND,
	GET_LAST_BEAT_FRIEND,
	REFRESH_LAST_BEAT_FRIEND,
	NOTIFY_MY_BEAT_FRIEND,
	GET_FRIEND_TO_BEAT,
	FRIEND_TO_BEAT
}
