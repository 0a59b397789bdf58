/*
 * Dispatches FRIEND_TO_BEAT with whatever the user's GetFriendToBeat returns, passed on unchanged.
 */
using Branono;
using strange.extensions.command.impl;

public class GetFriendToBeatCommand: EventCommand
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************

	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		dispatcher.Dispatch(UserEvent.FRIEND_TO_BEAT, user.GetFriendToBeat());
	}
}
