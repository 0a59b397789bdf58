/*
 * Reports whether the user's friend list has been loaded, as a boolean sent with the event.
 */
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Services;

public class FBGetFriendsListStateCommand : EventCommand
{
    [Inject]
    public IUser user { get; set; }

    public override void Execute()
    {
        dispatcher.Dispatch(FBEvent.FRIENDS_LIST_STATE, (user.Friends != null));
    }
}
