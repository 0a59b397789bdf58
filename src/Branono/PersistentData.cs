/*
 * Stores one JSON object per name in a file under the app's persistent data folder. Setting Name
 * builds the file path. Load reads that file through FileUtils and parses it, and the Save
 * overloads write JsonData back to it. The constructor sets Name before calling Load, so the path
 * is ready when Load runs.
 */
using System.IO;
using Boomlagoon.JSON;
using Branono.Utils;
using Branono;

namespace Branono
{
	public class PersistentData : IStorage
	{
		private const string PERSISTENT_DATA_EXT = ".dat";
		protected JSONObject _jsonData;
		protected string name;
		protected string path;
		
		public PersistentData (string name = "", bool autoLoad = true)
		{
			Name = name;
			if ( autoLoad ) Load();
		}

		public object Data {
			get{ return JsonData;}
			protected set{ JsonData = value as JSONObject; }
		}

		public JSONObject JsonData {
			get { return _jsonData; }
			protected set { _jsonData = value; }
		}

		public string Name {
			get { return name; }
			set {
				name = value;
				if ( name != null )
				{
					// For example, Name "profile" gives persistentDataPath + separator +
					// "profile.dat". A null name leaves the previous path unchanged.
					path = UnityEngine.Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + Name + PERSISTENT_DATA_EXT;
				}
			}
		}

		public bool Load ()
		{
			string data = null;
			bool result = FileUtils.Load (path, out data);
            if (data != null)
            {
                _jsonData = JSONObject.Parse (data);
            }
            if (data == null || _jsonData == null)
            {
				// A missing or unreadable file still leaves an empty, usable JsonData, but Load returns false.
				_jsonData = new JSONObject();
				result = false;
            }
			// Returns true only when the file was read and parsed into a non-null object.
			return result && _jsonData != null;
		}

		public bool Save (object data)
		{
			return Save (data as JSONObject);
		}

		public bool Save (JSONObject jsonData)
		{   
			JsonData = jsonData;
			return FileUtils.Save (path, jsonData.ToString());
		}

		public bool Save()
		{
			return FileUtils.Save (path, JsonData.ToString());
		}
	}	
}
