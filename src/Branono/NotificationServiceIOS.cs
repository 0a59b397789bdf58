/*
 * Implements INotificationService on iOS by passing each call unchanged to native C functions
 * declared with DllImport("__Internal"). That binds them to symbols linked into the app binary
 * itself rather than to a separate library. Each public method is a one-line wrapper; strings are
 * marshalled by the runtime and timestamps go as raw doubles. These symbols exist only in an iOS
 * build, so the calls work only there.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Branono
{
	public class NotificationServiceIOS : MonoBehaviour, INotificationService
	{
		[DllImport ("__Internal")]
		private static extern void ALUParseService_setString(string name, string value);
		
		[DllImport ("__Internal")]
		private static extern void ALUParseService_setInteger(string name, int value);
		
		[DllImport ("__Internal")]
		private static extern void ALUParseService_setDate(string name, double timestamp);
		
		[DllImport ("__Internal")]
		private static extern void ALUParseService_subscribeChannel(string name);
		
		[DllImport ("__Internal")]
		private static extern void ALUParseService_sendNotificationWhereStringParamEqualsTo(string name, string value, string message, string utm);
		
		[DllImport ("__Internal")]
		private static extern void ALUParseService_save();
		
		/// <summary>
		/// The native scheduling function takes no title, so ScheduleLocalNotification drops
		/// paramTitle.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void ALULocalNotificationService_scheduleLocalNotification(int notificationId, string message, string utm, double timestamp, int recurrence);
		
		[DllImport ("__Internal")]
		private static extern void ALULocalNotificationService_scheduleBadgeNumberUpdate(int notificationId, int value, double timestamp, int recurrence);
		
		[DllImport ("__Internal")]
		private static extern void ALULocalNotificationService_cancelLocalNotification(int notificationId);
		
		public void SetString(string paramName, string paramValue)
		{
			ALUParseService_setString(paramName, paramValue);
		}
		
		public void SetInteger(string paramName, int paramValue)
		{
			ALUParseService_setInteger(paramName, paramValue);
		}
		
		public void SetDate(string paramName, double paramTimestamp)
		{
			// Unlike the Android service, the timestamp stays a double with no string conversion.
			ALUParseService_setDate(paramName, paramTimestamp);
		}
		
		public void SubscribeChannel(string paramName)
		{
			ALUParseService_subscribeChannel(paramName);
		}
		
		public void SendNotificationWhereStringParamEqualsTo(string paramName, string paramValue, string paramMessage, string paramUtm)
		{
			ALUParseService_sendNotificationWhereStringParamEqualsTo(paramName, paramValue, paramMessage, paramUtm);
		}
		
		public void Save()
		{
			ALUParseService_save();
		}
		
		public void ScheduleLocalNotification(int paramNotificationId, string paramTitle, string paramMessage, string paramUtm, double paramTimestamp, int paramRecurrence)
		{
			ALULocalNotificationService_scheduleLocalNotification(paramNotificationId, paramMessage, paramUtm, paramTimestamp, paramRecurrence);
		}
		
		public void ScheduleBadgeNumberUpdate(int paramNotificationId, int paramValue, double paramTimestamp, int paramRecurrence)
		{
			// Badge updates reach native code here, while the Android service drops them.
			ALULocalNotificationService_scheduleBadgeNumberUpdate(paramNotificationId, paramValue, paramTimestamp, paramRecurrence);
		}
		
		public void CancelLocalNotification(int paramNotificationId)
		{
			ALULocalNotificationService_cancelLocalNotification(paramNotificationId);
		}
	}
}
