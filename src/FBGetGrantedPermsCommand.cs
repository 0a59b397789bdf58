/*
 * Asks Facebook for the permissions on the account and turns on the matching user flags for each
 * one that has been granted. Any other status, and any permission not listed here, is ignored.
 */
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Services;

public class FBGetGrantedPermsCommand : EventCommand
{
    [Inject]
    public IUser user { get; set; }

    public override void Execute()
    {
        FacebookApiData d = new FacebookApiData("me/permissions", Facebook.HttpMethod.GET, this.onPermissionsCallback);
        dispatcher.Dispatch(FBEvent.API, d);
    }

    private void onPermissionsCallback(FBResult result)
    {
        if (result.Text != string.Empty && result.Text != null)
        {
            JSONObject jsonObject = JSONObject.Parse(result.Text);

            // The flags are only ever set to true here; if a permission is declined, a flag
            // already set stays set. An error body has no "data" and sets nothing.
            foreach(JSONValue val in jsonObject.GetArray("data") ?? new JSONArray())
            {
                if(val.Obj.GetString("status") == "granted")
                {
                    switch (val.Obj.GetString("permission"))
                    {
                        case "public_profile": user.GrantPublicProfile = true;
                            break;
                        case "publish_actions": user.GrantPublishActions = true;
                            break;
                        case "user_friends": user.GrantUserFriend = true;
                            break;
                    }
                }
            }
        }
    }
}
