/*
 * Extends the web tracker with a queue of events kept in persistent storage, named per application
 * ID. When the device can reach the backend, SendEvent posts the new events together with the
 * stored ones and keeps string copies of the new ones in sendingEvents. OnSuccessH then empties
 * the storage, while OnErrorH adds those copies to what is already stored. When the backend can't
 * be reached, new events are appended to storage instead. Initialize must run before SendEvent and
 * does its own setup rather than calling the base version.
 */
using System;
using Boomlagoon.JSON;

namespace Branono
{
	public class InsightsMobileTracker : InsightsWebTracker, IHttpServiceDelegate
    {
		protected IStorage insightsStorage;
		protected InsightsData sendingEvents = new InsightsData();
		
		public InsightsMobileTracker()
		{
		}   

		#region IInsightsTracker
		public override void Initialize(string userID = "")
		{
			if (isInitialized)
				throw new BranonoInsightsException("Tracker already initialized.");

			if (Config.Instance.ApplicationID == string.Empty)
                throw new BranonoInsightsException("The Application ID is not specified in Branono/Config.");

            if (Config.Instance.InsightsUrl == string.Empty || Config.Instance.InsightsUrl == null)
                throw new BranonoInsightsException("Service url is empty.");

            // did is "1" when the OS is "ios" and "2" otherwise, and "4" then overrides it for
            // "windows". The web tracker uses "3".
            did = ((ServiceLocator.Instance.DeviceInfos.OperatingSystem == "ios") ? "1" : "2");

            if (ServiceLocator.Instance.DeviceInfos.OperatingSystem == "windows")
            {
                did = "4";
            }

            request = new HttpRequest ();
			request.ContentType = "application/json";
            request.Url = Config.Instance.InsightsUrl;
            request.Method = "POST";

			// An empty userID falls back to the device ID.
			uid = userID != string.Empty ? userID : ServiceLocator.Instance.DeviceInfos.DeviceID;
			aid = Config.Instance.ApplicationID;

            // The storage name includes the application ID, so each application keeps a separate
            // queue.
            insightsStorage = StorageFactory.createPersistentData("InsightsEvents_" + Config.Instance.ApplicationID, true);

            isInitialized = true;
		}

		public override void SendEvent()
		{
            if (!isInitialized)
                throw new BranonoInsightsException("The tracker must be initialized to send the events.");

            bool canReachBranono = ServiceLocator.Instance.DeviceInfos.CanReachBranono;

            // Storage is reloaded on every send, so events saved by earlier offline sends or
            // failed requests are included.
            insightsStorage.Load(); 
            InsightsData data = new InsightsData();
            data.FromJson(insightsStorage.JsonData);

            if (canReachBranono)
			{
                // New events are kept until the backend answers, to be stored if the request fails
                for (int i = 0; i < this.events.Length; i++)
                {
                    // Only the new events are copied, before the stored ones are appended.
                    // OnErrorH therefore adds back just these, since the stored ones are still on
                    // disk.
                    sendingEvents.AddEvents(this.events[i].ToString());
                }

                // Add old events
                if (data.eventList.Count > 0)
                {
                    for (int i = 0; i < data.eventList.Count; i++)
                    {
                        events.Add(JSONObject.Parse(data.eventList[i]));
                    }
                }

                // Reached only when there are neither new nor stored events; no request is made.
                if (events.Length < 1)
                    return;
				
				JSONObject body = new JSONObject();
				body.Add("uid", uid);
				body.Add("did", did);
				body.Add("aid", aid);
				body.Add("events", events);
				
				request.Body = body.ToString();
                // body already holds the events as a string, so the queue can be cleared.
                this.events.Clear();
				
				HttpRequestLoaderMobile http = new HttpRequestLoaderMobile();
                http.WWWCoroutine = coroutine;
				// Passing this makes OnSuccessH or OnErrorH run when the request ends.
				http.Send(request, this);
			}
			else
			{
                if (this.events.Length == 0) return;

                for (int i = 0; i < this.events.Length; i++ )
                {
                    data.AddEvents(this.events[i].ToString());
                }

                // The new events are appended to the stored list, and clearing the queue stops
                // them from being saved twice.
                insightsStorage.Save(data.ToJson());
                this.events.Clear();
			}
		}
		#endregion

        #region IHttpServiceDelegate

		public void OnSuccessH(object result)
        {
			if (insightsStorage != null)
            {
                // An empty InsightsData saves as {"eventList":[]}, which drops the stored events
                // that were just delivered.
                insightsStorage.Save(new InsightsData().ToJson());
            }
            sendingEvents.eventList.Clear();
        }

        public void OnErrorH(string error)
        {
            // Old events are still in the file; the new ones that were sent join them
            insightsStorage.Load();
            InsightsData data = new InsightsData();
            data.FromJson(insightsStorage.JsonData);
            data.eventList.AddRange(sendingEvents.eventList);
            sendingEvents.eventList.Clear();
            insightsStorage.Save(data.ToJson());
        }

        public string Name { get; set; }
        #endregion
	}
}
