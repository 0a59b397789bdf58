/*
 * Fetches the logged-in user's profile and then asks AppCenter for their stored ranking. After
 * that it brings the local best score and the server's score into line. A higher score on the
 * server replaces the local one, and a higher local score is sent to the server.
 */
using Branono;
using Boomlagoon.JSON;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Services;

public class FBGetMeCommand : EventCommand, IHttpServiceDelegate {

	[Inject]
	public IUser user { get; set; }

	public override void Execute() 
	{
		FacebookApiData d = new FacebookApiData ("me?fields=id,first_name,picture", Facebook.HttpMethod.GET, this.onMeCallback);
		dispatcher.Dispatch (FBEvent.API, d);
	}

	private void onMeCallback(FBResult result)
	{
		if (result.Text != string.Empty && result.Text != null)
		{
			user.Me = JSONObject.Parse (result.Text);
			// This object is passed as the delegate, so the ranking reply arrives in OnSuccessH or
			// OnErrorH.
			ServiceLocator.Instance.AppCenter.Get (this, "ranking", "uid" , user.Me.GetString ("id"));

		}
		else
		{
			Debug.Log ("Me Error !!");
			Debug.Log (result.Error);
		}
	}

	public void OnSuccessH(object result)
	{
		JSONArray ranking = JSONArray.Parse ((string)result);
		// Only the first ranking entry is used; for example, server 120 and local 80 set the best
		// score to 120, while server 50 and local 80 send the local score. With no entry on the
		// server, the local score is sent.
		if (ranking.Length > 0 && double.Parse(ranking [0].Obj.GetString ("score")) >= user.BestScore)
			user.BestScore = int.Parse(ranking [0].Obj.GetString ("score"));
		else
			dispatcher.Dispatch (RankingEvent.SEND_BEST_SCORE);

	}

	public void OnErrorH(string error)
	{

	}

	/// <summary>
	/// The setter does nothing, so Name always returns the class name.
	/// </summary>
	public string Name
	{
		get
		{
			return "FBGetMeCommand";
		}
		set
		{

		}
	}



}
