/*
 * Reads query parameters from launch links and builds a utm query string from them. Only the
 * static methods are usable, because constructing the class throws.
 */
using System;
using Boomlagoon.JSON;

namespace Branono
{
	public class URLUtils
	{
		public URLUtils ()
		{
			throw new BranonoLibraryException ("URLUtils can not be instantiated.");
		}

		public static JSONObject ExtractParams(string url)
		{
			JSONObject result = null;
			if (url != string.Empty)
			{
				result = new JSONObject();
				// Without a '?', the whole string is read as the query. For example, "a=1&b=2"
				// gives {a:"1", b:"2"}.
				if( !url.Contains("?") ) //If no question mark, doesn't matter
				{
					url = "?" + url;
				}
				// Only the text between the first '?' and any second '?' is used.
				string paramString = url.Split(new char[1]{'?'})[1];
				
				string[] paramArray = paramString.Split(new char[1]{'&'});
				for(int p = 0 ; p < paramArray.Length ; p++)
				{
					string[] curParamArray = paramArray[p].Split(new char[1]{'='});
					// Values are kept as written, with no URL decoding, and any text after a
					// second '=' is dropped. A parameter without '=' has an empty value.
					result.Add (curParamArray[0], curParamArray.Length > 1 ? curParamArray[1] : string.Empty);
				}
			}

			return result;
		}

		public static string ExtractUTM(string url, string defaultUtm = "")
		{
			string utm = defaultUtm;
			if (url != string.Empty)
			{
				JSONObject urlParams = ExtractParams (url);
				
				string utm_source = string.Empty;
				string utm_medium = string.Empty;
				string utm_campaign = string.Empty;
				
				// ExtractParams returns null for an empty url.
				if (urlParams != null)
				{
					if (urlParams.ContainsKey("fb_source")) 
					{
						// "?fb_source=feed&ref=bookmark" gives
						// "utm_source=facebook&utm_medium=feed&utm_campaign=bookmark". Without
						// ref, fb_source is used as the campaign too.
						utm_source = "facebook";
						utm_medium = urlParams.GetString ("fb_source");
						utm_campaign = urlParams.ContainsKey("ref") ? urlParams.GetString("ref") : urlParams.GetString("fb_source");
					}
					else
					{
						utm_source = urlParams.ContainsKey("utm_source") ? urlParams.GetString ("utm_source") : string.Empty;
						utm_medium = urlParams.ContainsKey ("utm_medium") ? urlParams.GetString ("utm_medium") : string.Empty;
						utm_campaign = urlParams.ContainsKey ("utm_campaign") ? urlParams.GetString ("utm_campaign") : string.Empty;					
					}
					
					// Both source and medium are required, otherwise defaultUtm is returned. The
					// campaign is appended only when it is non-empty.
					if ( utm_source != string.Empty && utm_medium != string.Empty )
					{
						utm = "utm_source=" + utm_source + "&utm_medium=" + utm_medium + (utm_campaign != string.Empty ? "&utm_campaign=" + utm_campaign : string.Empty);
					}
				}
			}
			return utm;
		}
	}
}
