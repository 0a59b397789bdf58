/*
 * Sends a notification to the last beaten friend, matched by their Facebook id through the "fbuid"
 * parameter. The localized message has %score% replaced by the best score. With no beaten friend
 * stored, it returns without sending.
 */
using Branono;
using System;
using UnityEngine;
using strange.extensions.command.impl;
using Boomlagoon.JSON;

public class NotifyMyBeatFriendCommand: Command
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject]
	public IUser user { get; set; }

	public override void Execute() 
	{
		Debug.Log ("==> Notify My Beat Friend <==");
		if (user.LastBeatFriend == null)
		{
			return;
		}
		string notificationText = ServiceLocator.Instance.Localization.Get("I have set a score of %score%. Can you do better?").Replace("%score%", user.BestScore.ToString());
		ServiceLocator.Instance.Notification.SendNotificationWhereStringParamEqualsTo("fbuid", user.LastBeatFriend.GetString("id"), notificationText, string.Empty);
	}
}
