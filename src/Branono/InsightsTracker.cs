using System;
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono
{
    /// <summary>
    /// Class to handle data tracking, and to send them to the branono Beacon.
    /// <see cref="Branono.InsightsTracker.Initialize"/> method
    /// <see cref="Branono.InsightsTracker.TrackEvent"/> method
    /// </summary>
    public class InsightsTracker : MonoBehaviour
    {
        private static IInsightsTracker tracker;

        public InsightsTracker()
        {
            
        }

        /// <summary>
        /// Initialize the specified trackerType and userID.
        /// </summary>
        /// <param name="trackerClass">Tracker class. Example : InsightsMobileTracker</param>
        /// <param name="userID">User ID. Leave to "" to let Insights automatically create and maintain a uniqueID for each device.</param>
        public void Initialize(Type trackerClass, string userID = "")
        {
            tracker = Activator.CreateInstance(trackerClass) as IInsightsTracker;
            tracker.WWWCoroutine = this.gameObject.AddComponent<Coroutine>();
            tracker.Initialize(userID);
        }

        /// <summary>
        /// Tracks the event.
        /// See <see cref="Branono.InsightsEID"/> to have the full list of events you can send.
        /// </summary>
        /// <param name="eid">Eid.</param>
        /// <param name="data">Data.</param>
        /// <param name="timestamp">Timestamp.</param>
        public void TrackEvent(int eventID, JSONObject data = null, int timestamp = -1)
        {
            if (tracker == null)
                return;

            tracker.TrackEvent(eventID, data, timestamp);

            if (Config.Instance.InsightsSendingDelay == 0)
            {
                tracker.SendEvent();
            }
            else
            {
                Invoke("invokSendEvent", Config.Instance.InsightsSendingDelay);
            }
        }

        private void invokSendEvent()
        {
            tracker.SendEvent();
        }
    }
}
