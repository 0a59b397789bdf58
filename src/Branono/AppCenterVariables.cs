/*
 * JSON body for AppCenter and cloud POST and PUT calls, stamped with a "ts" entry when
 * constructed. ToDictionary flattens it into string pairs for the request form.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;
using Boomlagoon.JSON;

using Branono.Services;

namespace Branono
{
    public class AppCenterVariables : JSONObject
    {
        public AppCenterVariables (string resourceId = "") : base()
        {
			ResourceId = resourceId;
            this.Add("ts", DateUtils.TimeStamp().ToString());
        }

		/// <summary>
		/// Kept on the object only and never added as a JSON entry, so neither ToString nor
		/// ToDictionary includes it.
		/// </summary>
		public string ResourceId { get; set; }
		
		public Dictionary<string, string> ToDictionary()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (KeyValuePair<string, JSONValue> pair in this)
			{
				dictionary.Add(pair.Key, pair.Value.Str);
			}
			
			return dictionary;
		}
    }
}
