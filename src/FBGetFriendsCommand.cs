/*
 * Loads the logged-in user's friends, with id, first name and picture, into user.Friends and then
 * announces that the list is ready.
 */
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Services;

public class FBGetFriendsCommand : EventCommand
{
    [Inject]
    public IUser user { get; set; }

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    public override void Execute()
    {
        // If the user is not logged in, nothing is requested and no ready event is sent.
        if (!facebook.IsLoggedIn) { return; }

        // The request goes out as an API event instead of a direct adapter call.
        FacebookApiData d = new FacebookApiData("me/friends?fields=id,first_name,picture", Facebook.HttpMethod.GET, this.onGetFriendsCallback);
        dispatcher.Dispatch(FBEvent.API, d);
    }

    private void onGetFriendsCallback(FBResult result)
    {
        // An empty or null response leaves user.Friends as it was and only logs the error.
        if (result.Text != string.Empty && result.Text != null)
        {
            JSONObject jsonObject = JSONObject.Parse(result.Text);
            user.Friends = jsonObject.GetArray("data");
        }
        else
        {
            Debug.Log("Get Friend Error !!");
            Debug.Log(result.Error);
        }

        // The ready event is sent on both success and failure.
        dispatcher.Dispatch(FBEvent.FRIENDS_LIST_READY);
    }
}
