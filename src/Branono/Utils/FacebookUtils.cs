/*
 * Decides from a Facebook permissions response whether one permission is granted. Text must be a
 * JSON object whose "data" array holds objects with "permission" and "status" strings.
 */
using System;
using Boomlagoon.JSON;

namespace Branono.Utils
{
    public class FacebookUtils
	{
		public FacebookUtils ()
		{
		}
		
		public static bool CheckForGrantedPermission(FBResult result, string permissionToCheck)
		{
			bool isGranted = false;
			// An empty Text, any error text or JSON that parses to null all give false.
			if (!String.IsNullOrEmpty(result.Text)
			    && String.IsNullOrEmpty(result.Error)) 
			{
				JSONObject jsonResponse = JSONObject.Parse(result.Text);
				if ( jsonResponse != null )
				{
					JSONArray permissionGrantedList = jsonResponse.GetArray ("data");
					if( permissionGrantedList != null )
					{
						foreach ( JSONValue grantedItem in permissionGrantedList)
						{
							string permissionType = grantedItem.Obj.GetString("permission");
							string permissionStatus = grantedItem.Obj.GetString("status");
						
							// Every entry is checked and one match is enough. For example, "email"
							// listed once as "declined" and once as "granted" still gives true.
							if ( !String.IsNullOrEmpty(permissionType) 
							    && !String.IsNullOrEmpty(permissionStatus)
								    && permissionType == permissionToCheck
								    && permissionStatus == "granted")
							{
								isGranted = true;
							}
						}
					}
				}
			}
			return isGranted;
		}
	}
}
