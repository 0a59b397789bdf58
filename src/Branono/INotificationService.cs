/*
 * Contract for remote and local notifications. Values are set by name as strings, integers or
 * timestamps and persisted with Save. It also covers channel subscription, sending a message to
 * recipients whose named string value matches, and scheduling or cancelling local notifications
 * and badge updates by integer id with a timestamp and recurrence.
 */
using System;
using UnityEngine;

namespace Branono
{
	public interface INotificationService
	{
		void SetString(string paramName, string paramValue);
		void SetInteger(string paramName, int paramValue);
		void SetDate(string paramName, double paramTimestamp);
		void SubscribeChannel(string paramName);
		void SendNotificationWhereStringParamEqualsTo(string paramName, string paramValue, string paramMessage, String paramUtm);
		void Save();
		void ScheduleLocalNotification(int paramNotificationId, string paramTitle, string paramMessage, String paramUtm, double paramTimestamp, int paramRecurrence );
		void ScheduleBadgeNumberUpdate(int paramNotificationId, int paramValue, double paramTimestamp, int paramRecurrence );
		void CancelLocalNotification(int paramNotificationId);
	}
}
