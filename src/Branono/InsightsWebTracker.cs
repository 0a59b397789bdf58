/*
 * Queues analytics events in memory and posts them in batches as JSON. Initialize checks the
 * configuration, prepares a reusable POST request and sets the user, device and application ids.
 * TrackEvent turns each event's data into an entry with eid, ts and ev, filling in "autofill"
 * values from the device information. SendEvent wraps the queue with the three ids, hands it to an
 * HTTP loader through the coroutine set by WWWCoroutine, and empties the queue.
 * InsightsMobileTracker overrides Initialize and SendEvent but reuses TrackEvent and these fields.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono
{
	public class InsightsWebTracker : IInsightsTracker
	{
		protected bool isInitialized;
		protected HttpRequest request;
        protected string uid;
		protected string did;
        protected string aid;
        /// <summary>
        /// This must be set through WWWCoroutine before SendEvent; each HTTP loader is given it to
        /// run the request.
        /// </summary>
        protected Coroutine coroutine;

        /// <summary>
        /// Pending events, each an object with eid, ts and, when data was given, ev. TrackEvent
        /// fills it and SendEvent empties it.
        /// </summary>
        protected JSONArray events = new JSONArray();

        public InsightsWebTracker()
		{
		}

        #region Interface Properties
        public Coroutine WWWCoroutine
        {
            set
            {
                coroutine = value;
            }
            get
            {
                return coroutine;
            }
        }

		#endregion

		#region IInsightsTracker
		public virtual void Initialize(string userID = "")
		{
			if (isInitialized)
				throw new BranonoInsightsException("Tracker already initialized.");

			if (Config.Instance.ApplicationID == string.Empty)
				throw new BranonoInsightsException("The Application ID is not specified in Branono/Config.");

            if (Config.Instance.InsightsUrl == string.Empty || Config.Instance.InsightsUrl == null)
                throw new BranonoInsightsException("Service url is empty.");

            request = new HttpRequest ();
			request.ContentType = "application/json";
            request.Url = Config.Instance.InsightsUrl;
            request.Method = "POST";

			uid = (userID != string.Empty) ? userID : ServiceLocator.Instance.DeviceInfos.DeviceID;
			// A fixed device id; the mobile subclass picks other values.
			did = "3";
			aid =  Config.Instance.ApplicationID;

            isInitialized = true;
		}

		/// <summary>
		/// TrackEvent does not check isInitialized, so events can be queued before Initialize and
		/// sent later.
		/// </summary>
		public void TrackEvent(int eventID, JSONObject data = null, int timestamp = -1)
		{
			if (data == null)
			{
				data = new JSONObject();
			}

			JSONObject processedData = new JSONObject();
			int cpt = 0;
            string lastKey = string.Empty;

			foreach(KeyValuePair<string, JSONValue> keyValue in data)
			{
                lastKey = keyValue.Key;
                // Only string values exactly equal to "autofill" are replaced. Non-string values
                // have a null Str and are copied as they are.
                if (keyValue.Value.Str != null && keyValue.Value.Str.Equals("autofill"))
                {
                    switch (lastKey)
                    {
                        case "os":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.OperatingSystem);
                            }
                            break;
                        case "firmware":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.OperatingSystemVersion);
                            }
                            break;
                        case "model":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.DeviceModel);
                            }
                            break;
                        case "screen_size":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.DeviceResolution);
                            }
                            break;
                        case "connection_type":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.DeviceConnectionType.ToString());
                            }
                            break;
                        case "browser":
                            {
                                processedData.Add(lastKey, ServiceLocator.Instance.DeviceInfos.UserAgent);
                            }
                            break;
                        default:
                            {
                                // An "autofill" value under any other key is sent as an empty
                                // string.
                                processedData.Add(lastKey, string.Empty);
                            }
                            break;
                    }
                }
                else
                {
                    processedData.Add(keyValue);
                }
				cpt += 1;
			}

			JSONObject ev = new JSONObject();
			ev.Add("eid", eventID);
			// A timestamp of -1 means the current DateUtils.TimeStamp(); any other value is used
			// as given. Both are stored as strings.
			string stamp = (timestamp != -1) ? timestamp.ToString() : DateUtils.TimeStamp().ToString();
			ev.Add("ts", stamp);

			// cpt is the number of keys. Payment data with 3 keys is sent as an object. {"amount":
			// 5} has 1 key and is sent as ev 5. Empty data gives no "ev" key.
			if (cpt > 1)
            {
				ev.Add("ev", processedData);
			}
			else if (cpt == 1)
			{
				ev.Add("ev", processedData[lastKey]);
			}
			events.Add(ev);
		}

		public virtual void SendEvent()
		{
			if (!isInitialized)
				throw new BranonoInsightsException("The tracker must be initialized to send the events.");

			if (events.Length < 1)
				return;
			
			JSONObject body = new JSONObject();
			body.Add("uid", uid);
			body.Add("did", did);
			body.Add("aid", aid);
			body.Add("events", events);
			
			request.Body = body.ToString();
			
			// Clearing comes after the body is serialized, so the request still carries the
			// events.
			events.Clear();
			
			HttpRequestLoaderMobile http = new HttpRequestLoaderMobile();
            http.WWWCoroutine = coroutine;
			// With a null delegate the outcome is not reported here, and the queue has already
			// been emptied.
			http.Send(request, null);
		}
		#endregion
	}
}
