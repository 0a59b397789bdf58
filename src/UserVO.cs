/*
 * Serialisable record of the three persisted user values, converted to and from a JSON object with
 * the keys "bestScore", "existInParse" and "alreadyRate".
 */
using Branono;
using System;
using Boomlagoon.JSON;
 
[Serializable]
public class UserVO : IJSONSerializable
{
	public int BestScore;
    public bool ExistInParse;
    public bool AlreadyRate;
	
	public UserVO()
	{}
 
 	// CONVERT TO & FROM JSON
	public JSONObject ToJson()
	{
		return new JSONObject()
			{
                { "bestScore"	, BestScore 	},
                { "existInParse", ExistInParse	},
                { "alreadyRate" , AlreadyRate   }
			};
	}
	
	public void FromJson(JSONObject json)
	{
		// Each missing key falls back to 0 or false, so an empty object gives a fresh record;
		// Convert.ToInt32 rounds a stored fraction to the nearest integer.
		BestScore	=	(json.ContainsKey("bestScore"))		? Convert.ToInt32(json.GetNumber("bestScore"))	: 0;
        ExistInParse=   (json.ContainsKey("existInParse"))  ? json.GetBoolean("existInParse")               : false;
        AlreadyRate =   (json.ContainsKey("alreadyRate"))   ? json.GetBoolean("alreadyRate")                : false;
	}
}
