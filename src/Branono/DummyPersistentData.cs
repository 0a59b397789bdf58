/*
 * Keeps JSON data only in memory. It answers the same calls as the file-backed store, so nothing
 * is ever read from or written to disk.
 */
using UnityEngine;
using Boomlagoon.JSON;
using Branono.Utils;
using Branono;

namespace Branono
{
	public class DummyPersistentData : IStorage
	{
		public string Name { get; set; }
		public JSONObject JsonData { get; private set; }
		public object    Data {
			get{return JsonData; }
			private set{ JsonData = value as JSONObject; }
		}

		public DummyPersistentData (string dataName = "", bool autoLoad = true)
		{
		}
		
		public bool Load ()
		{
			// Load throws away whatever was held and starts again from an empty object.
			JsonData = new JSONObject();
			return true;
		}

		public bool Save (object data)
		{
			return Save (data as JSONObject);
		}

		public bool Save (JSONObject jsonData)
		{
			JsonData = jsonData;
			return true;
		}

		public bool Save()
		{
			// Returns true only while some data is held.
			return !(JsonData == null);
		}
	}
}
