/*
 * Posts the user's uid and best score to the ranking service, but only when the user is connected
 * to Facebook. Success and error replies are only logged.
 */
using Branono;
using strange.extensions.command.impl;
using UnityEngine;

public class SendBestScoreCommand: Command, IHttpServiceDelegate
{
	//*******************************
	//*****     VARIABLES       *****
	//*******************************
	
	[Inject]
	public IUser user { get; set; }

	//*******************************
	//*****      METHODS        *****
	//*******************************

	public override void Execute()
	{
		if (user.Fbuid == string.Empty) 
		{
			return;
		}
		AppCenterVariables variables = new AppCenterVariables(string.Empty);
		variables.Add("uid", user.Fbuid);
		// The score is sent as its decimal string, for example 1250 becomes "1250".
		variables.Add("score", user.BestScore.ToString());
		ServiceLocator.Instance.AppCenter.Post(this, "ranking", variables);
	}
	
	public void OnSuccessH(object result) {
		Debug.Log ("SendBestScoreCommand :: Success");
	}

	public void OnErrorH(string error) 
	{
		Debug.Log ("SendBestScoreCommand :: Error");
		Debug.Log (error);
	}

	/// <summary>
	/// Fixed label for the HTTP delegate; the setter ignores any assignment.
	/// </summary>
	public string Name
	{
		get { return "SendBestScoreCommand";}
		set { }
	}
}
