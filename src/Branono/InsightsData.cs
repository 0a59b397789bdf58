using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

namespace Branono
{
    [Serializable]
    public class InsightsData 
        : IJSONSerializable
    {
        public List<string> eventList = new List<string>();

        public InsightsData()
        {
            
        }

        /// <summary>
        /// Adds the events.
        /// </summary>
        /// <param name="stringifiedEvents">Stringified events.</param>
        public void AddEvents(string stringifiedEvents)
        {
            this.eventList.Add(stringifiedEvents);
        }

        /// <summary>
        /// Converts this instance in Json.
        /// </summary>
        /// <returns>Json object.</returns>
        public JSONObject ToJson()
        {
            JSONObject json = new JSONObject();
            JSONArray eventsContent = new JSONArray();
            json["eventList"] = eventsContent;
            foreach (string str in this.eventList)
            {
                eventsContent.Add(str);
            }
            return json;
        }

        /// <summary>
        /// Converts a json object in this instance.
        /// </summary>
        /// <param name="json">Json object.</param>
        public void FromJson(JSONObject json)
        {
            if (json == null || !json.ContainsKey("eventList")) return;
            this.eventList.Clear();
            JSONArray events = json["eventList"].Array;
            foreach (JSONValue val in events)
            {
                this.eventList.Add(val.Str);
            }
        }
    }
}
