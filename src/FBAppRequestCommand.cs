/*
 * Builds a friend invite by running a chain of callbacks. First it checks the permissions, then it
 * logs in if user_friends has not been granted. Next it fetches friends and then invitable
 * friends, and last it sends the app request to the ids it collected. Each step starts the next
 * one from its callback, so the steps always run in this order. Both lists add to one userIds list
 * that holds at most 50 ids in total.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Services;
using Branono.Utils;

public class FBAppRequestCommand : EventCommand
{
    [Inject]
    public IFacebookAdapter facebook { get; set; }

    /// <summary>
    /// This holds the event's data until the last callback fills in the recipients.
    /// </summary>
    private FacebookAppRequestData appRequestData;

    /// <summary>
    /// Both friend lists share this list, so invitable friends only fill whatever room the first
    /// list leaves below 50.
    /// </summary>
    List<string> userIds = new List<string>();

    public override void Execute()
    {
        appRequestData = evt.data as FacebookAppRequestData;

        RequestPermissions();
    }

    void RequestPermissions()
    {
        facebook.Api(new FacebookApiData("/me/permissions", Facebook.HttpMethod.GET, OnRequestPermissionsDone));
    }

    void OnRequestPermissionsDone(FBResult result)
    {
        Debug.Log(result.Text);

        if (FacebookUtils.CheckForGrantedPermission(result, "user_friends"))
        {
            RequestFriends();
        }
        else
        {
            // RequestFriends runs from the login callback whatever the login result is.
            dispatcher.Dispatch(FBEvent.LOGIN, new FacebookLoginData("user_friends", loginResult =>
            {
                RequestFriends();
            }));
        }
    }

    void RequestFriends()
    {
        facebook.Api(new FacebookApiData("/me/friends", Facebook.HttpMethod.GET, OnFriendsRequestDone));
    }

    void OnFriendsRequestDone(FBResult result)
    {
        // If the request fails or returns no text, no ids are added, but the chain still goes on
        // to the invitable friends.
        if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.Text))
        {
            JSONObject jsonText = JSONObject.Parse(result.Text);

            if (jsonText != null)
            {
                JSONArray friendsArray = jsonText.GetArray("data");

                if (friendsArray != null)
                {
                    foreach (JSONValue val in friendsArray)
                    {
                        JSONObject obj = val.Obj;

                        string id = obj.GetString("id");
                        if (id != null)
                        {
                            userIds.Add(id);
                        }

                        // The invitable friends' loop checks before it adds, so a first list of
                        // 50 ids leaves no room for them.
                        if (userIds.Count >= 50) break;
                    }
                }
            }
        }

        // This call sits outside the checks, so the next step runs even when parsing finds
        // nothing.
        RequestInvitableFriends();
    }

    void RequestInvitableFriends()
    {
        facebook.Api(new FacebookApiData("/me/invitable_friends", Facebook.HttpMethod.GET, OnInvitableFriendsRequestDone));
    }

    void OnInvitableFriendsRequestDone(FBResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.Text))
        {
            JSONObject jsonText = JSONObject.Parse(result.Text);

            if (jsonText != null)
            {
                JSONArray friendsArray = jsonText.GetArray("data");

                if (friendsArray != null)
                {
                    foreach (JSONValue val in friendsArray)
                    {
                        if (userIds.Count >= 50) break;

                        JSONObject obj = val.Obj;

                        string id = obj.GetString("id");
                        if (id != null)
                        {
                            userIds.Add(id);
                        }
                    }
                }
            }
        }

        // Recipients are set just before sending; if both requests fail, the array is empty.
        appRequestData.To = userIds.ToArray();
        facebook.AppRequest(appRequestData);
    }
}
