/*
 * Implements INotificationService with empty methods, so notification calls in the editor accept
 * their arguments and do nothing, with no native or Java plugin needed. Saving, scheduling and
 * cancelling have no effect, and nothing is stored.
 */
using UnityEngine;

namespace Branono
{
	public class NotificationServiceEditor : MonoBehaviour, INotificationService
	{
		public void SetString(string paramName, string paramValue)
		{

		}
		
		public void SetInteger(string paramName, int paramValue)
		{

		}
		
		public void SetDate(string paramName, double paramTimestamp)
		{

		}
		
		public void SubscribeChannel(string paramName)
		{

		}
		
		public void SendNotificationWhereStringParamEqualsTo(string paramName, string paramValue, string paramMessage, string paramUtm)
		{
			
		}
		
		public void Save()
		{
		
		}
		
		public void ScheduleLocalNotification(int paramNotificationId, string paramTitle, string paramMessage, string paramUtm, double paramTimestamp, int paramRecurrence)
		{

		}
		
		public void ScheduleBadgeNumberUpdate(int paramNotificationId, int paramValue, double paramTimestamp, int paramRecurrence)
		{

		}
		
		public void CancelLocalNotification(int paramNotificationId)
		{
			
		}
	}
}
