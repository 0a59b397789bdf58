/// <summary>
/// This enum define all constant to use for dispatcher with Facebook.
/// </summary>	
public enum FBEvent {
	/// <summary>
	/// Values are implicit, so inserting a member renumbers every member after it.
	/// </summary>
	INIT,
	LOGIN,
	LOGOUT,
	API,
	OG,
	APP_REQUEST,
	GET_ME,
	GET_GRANTED_PERMS,
	GET_FRIENDS,
	FRIENDS_LIST_READY,
	IS_LOGGED_IN,
	LOGGIN_ERROR,
	GET_FRIENDS_LIST_STATE,
	FRIENDS_LIST_STATE
}
