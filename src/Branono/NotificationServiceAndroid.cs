/*
 * Implements INotificationService on Android by forwarding each call to two Java helper objects
 * through AndroidJavaObject.Call. Awake builds both objects by class name and turns on their
 * logging, so it must run before any other method; Unity calls Awake when the component is added.
 * Parse-related calls go to the first object and local notification calls to the second. Badge
 * updates are not forwarded.
 */
using System.Globalization;
using UnityEngine;

namespace Branono
{
	public class NotificationServiceAndroid : MonoBehaviour, INotificationService
	{
		private AndroidJavaObject parseFunctions;
		private AndroidJavaObject notificationFunctions;
		
		private void Awake()
		{
			parseFunctions = new AndroidJavaObject("com.branono.library.notification.ParseFunctions");
			parseFunctions.Call("setLogger", new object[]{true});

			notificationFunctions = new AndroidJavaObject("com.branono.library.notification.NotificationFunctions");
			notificationFunctions.Call("setLogger", new object[]{true});
		}
		
		public void SetString(string paramName, string paramValue)
		{
			parseFunctions.Call("setString", new object[]{paramName, paramValue});
		}
		
		public void SetInteger(string paramName, int paramValue)
		{
			parseFunctions.Call("setInt", new object[]{paramName, paramValue});
		}
		
		public void SetDate(string paramName, double paramTimestamp)
		{
			// The timestamp is sent as an invariant-culture string, so 1.5 becomes "1.5" even on
			// locales that write "1,5".
			parseFunctions.Call("setDate", new object[]{paramName, paramTimestamp.ToString(CultureInfo.InvariantCulture)});
		}
		
		public void SubscribeChannel(string paramName)
		{
			parseFunctions.Call("setChannel", new object[]{paramName});
		}
		
		public void SendNotificationWhereStringParamEqualsTo(string paramName, string paramValue, string paramMessage, string paramUtm)
		{
			parseFunctions.Call("sendNotifWhereStringParamEqualsTo", new object[]{paramName, paramValue, paramMessage, paramUtm});
			
		}
		
		public void Save()
		{
			parseFunctions.Call("save", new object[]{});
		}
		
		public void ScheduleLocalNotification(int paramNotificationId, string paramTitle, string paramMessage, string paramUtm, double paramTimestamp, int paramRecurrence)
		{
			// The Java method takes message, timestamp, title, utm, recurrence and then id, an
			// order unlike this method's parameters.
			notificationFunctions.Call("sendLocalNotification", new object[]{paramMessage, paramTimestamp.ToString(CultureInfo.InvariantCulture), paramTitle, paramUtm, paramRecurrence, paramNotificationId});
		}
		
		/// <summary>
		/// Left empty on Android, so badge updates are accepted and dropped.
		/// </summary>
		public void ScheduleBadgeNumberUpdate(int paramNotificationId, int paramValue, double paramTimestamp, int paramRecurrence)
		{

		}

		public void CancelLocalNotification(int paramNotificationId)
		{
			notificationFunctions.Call("cancelLocalNotification", new object[]{paramNotificationId});
		}
	}
}
