/*
 * Dispatches REFRESH_LAST_BEAT_FRIEND with the user's stored beaten friend, which FBLogoutCommand
 * sets to null.
 */
using Branono;
using strange.extensions.command.impl;

public class GetLastBeatFriend : EventCommand
{
	[Inject]
	public IUser user { get; set; }

	public override void Execute()
	{
		dispatcher.Dispatch (UserEvent.REFRESH_LAST_BEAT_FRIEND, user.LastBeatFriend);
	}
}
