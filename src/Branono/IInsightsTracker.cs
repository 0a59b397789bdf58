/*
 * Event tracking: TrackEvent takes a numeric id, optional JSON data and a timestamp that defaults
 * to -1.
 */
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono
{
	public interface IInsightsTracker
	{
		Coroutine WWWCoroutine { get; set; }
		void Initialize( string userID = "" );
		void TrackEvent( int eventID, JSONObject data = null, int timestamp = -1 );
		void SendEvent();
	}
}
