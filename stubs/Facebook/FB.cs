// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// start-up, login and logout of the account in FacebookData.json, the Graph API and app requests.
// Callbacks run at once with an FBResult.

using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Facebook;
using UnityEngine;

public static class FB
{
	/// <summary>The session of the SDK's game object; gone, and FB no longer initialised, when the
	/// engine has destroyed that object.</summary>
	private static FacebookSession session;

	public static bool IsInitialized
	{
		get { return session != null; }
	}

	public static bool IsLoggedIn
	{
		get { return IsInitialized && session.IsLoggedIn; }
	}

	public static string UserId
	{
		get { return IsLoggedIn ? session.UserId : string.Empty; }
	}

	public static string AccessToken
	{
		get { return IsLoggedIn ? session.AccessToken : string.Empty; }
	}

	/// <summary>Starts the SDK with the session saved by an earlier run, then calls back.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		session = FBComponentFactory.GetComponent<FacebookSession>(IfNotExist.AddNew);
		session.Load();
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	/// <summary>Logs the account in; the user grants every scope asked for (comma-separated).</summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		if (!IsInitialized)
		{
			Answer(callback, null, "FB.Init must be called before FB.Login");
			return;
		}
		List<string> scopes = new List<string> { "public_profile" };
		foreach (string asked in (scope ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			scopes.Add(asked);
		}
		session.LogIn(GraphData.Instance.AccountId, scopes);
		EngineHost.Print("Facebook login: " + (string)GraphData.Instance.Profiles[session.UserId]["name"] + " grants " + string.Join(",", session.Scopes));

		JsonObject result = new JsonObject
		{
			["is_logged_in"] = true,
			["user_id"] = session.UserId,
			["access_token"] = session.AccessToken
		};
		Answer(callback, Graph.ToJson(result), null);
	}

	public static void Logout()
	{
		if (IsLoggedIn)
		{
			session.LogOut();
			EngineHost.Print("Facebook logout");
		}
	}

	/// <summary>A Graph API call; the answer's text is the JSON body, or the error message on failure.</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		if (!IsInitialized)
		{
			Answer(callback, null, "FB.Init must be called before FB.API");
			return;
		}
		JsonNode body;
		int status = Graph.Request(session, method.ToString(), query, formData, out body);
		if (status == 200)
		{
			Answer(callback, Graph.ToJson(body), null);
		}
		else
		{
			Answer(callback, null, (string)body["error"]["message"]);
		}
	}

	/// <summary>Sends an app request to the given users; it is printed, as there is no one to receive it.</summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, null, "An active access token must be used to send app requests.");
			return;
		}
		JsonArray recipients = new JsonArray();
		foreach (string id in to ?? new string[0])
		{
			recipients.Add(id);
		}
		EngineHost.Print("Facebook app request \"" + title + "\" to " + string.Join(", ", to ?? new string[0]) + ": " + message);
		JsonObject result = new JsonObject { ["request"] = Graph.NewId(string.Empty), ["to"] = recipients };
		Answer(callback, Graph.ToJson(result), null);
	}

	/// <summary>The link the game was opened from: none here.</summary>
	public static void GetDeepLink(FacebookDelegate callback)
	{
		Answer(callback, string.Empty, null);
	}

	private static void Answer(FacebookDelegate callback, string text, string error)
	{
		if (callback != null)
		{
			callback(new FBResult(text, error));
		}
	}
}
