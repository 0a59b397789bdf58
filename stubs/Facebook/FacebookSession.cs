// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the signed-in session (user id, access token, granted scopes), kept in a file in
// Application.persistentDataPath so that the next start is already logged in.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
	internal class FacebookSession : MonoBehaviour
	{
		private const string FileName = "FacebookSession.json";

		public string UserId { get; private set; }

		public string AccessToken { get; private set; }

		public List<string> Scopes { get; private set; }

		public bool IsLoggedIn
		{
			get { return UserId != null; }
		}

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		public FacebookSession()
		{
			Scopes = new List<string>();
		}

		/// <summary>Reads the saved session, if there is one.</summary>
		public void Load()
		{
			UserId = null;
			AccessToken = null;
			Scopes.Clear();
			if (!File.Exists(FilePath))
			{
				return;
			}
			JsonNode saved = JsonNode.Parse(File.ReadAllText(FilePath));
			UserId = (string)saved["user_id"];
			AccessToken = (string)saved["access_token"];
			foreach (JsonNode scope in saved["scopes"].AsArray())
			{
				Scopes.Add((string)scope);
			}
		}

		/// <summary>Signs the user in, adding the scopes to those already granted to that user.</summary>
		public void LogIn(string userId, IEnumerable<string> scopes)
		{
			if (userId != UserId)
			{
				Scopes.Clear();
			}
			UserId = userId;
			AccessToken = Guid.NewGuid().ToString("N");
			foreach (string scope in scopes)
			{
				if (!Scopes.Contains(scope))
				{
					Scopes.Add(scope);
				}
			}

			JsonArray scopeArray = new JsonArray();
			foreach (string scope in Scopes)
			{
				scopeArray.Add(scope);
			}
			JsonObject saved = new JsonObject
			{
				["user_id"] = UserId,
				["access_token"] = AccessToken,
				["scopes"] = scopeArray
			};
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, saved.ToJsonString());
		}

		public void LogOut()
		{
			UserId = null;
			AccessToken = null;
			Scopes.Clear();
			File.Delete(FilePath);
		}
	}
}
