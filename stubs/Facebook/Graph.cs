// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the Graph API, answered from FacebookData.json (copied beside the binaries) for the signed-in user.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
	/// <summary>The app id, the account that logs in, the public profiles, the friends and the
	/// invitable friends.</summary>
	internal class GraphData
	{
		private static GraphData instance;

		public static GraphData Instance
		{
			get
			{
				if (instance == null)
				{
					// Facebook's servers answer the Graph API. This stub reads FacebookData.json
					// from beside the binaries once, on first use, and keeps it for the rest of
					// the run, so edits to that file during a run are not seen.
					instance = new GraphData(Path.Combine(AppContext.BaseDirectory, "FacebookData.json"));
				}
				return instance;
			}
		}

		public string AppId { get; private set; }
		public string AccountId { get; private set; }
		public Dictionary<string, JsonObject> Profiles { get; private set; }
		public List<string> Friends { get; private set; }
		public List<JsonObject> InvitableFriends { get; private set; }

		private GraphData(string path)
		{
			JsonNode data = JsonNode.Parse(File.ReadAllText(path));
			AppId = (string)data["app_id"];
			AccountId = (string)data["me"];
			Profiles = new Dictionary<string, JsonObject>();
			foreach (JsonNode profile in data["profiles"].AsArray())
			{
				Profiles[(string)profile["id"]] = profile.AsObject();
			}
			Friends = new List<string>();
			foreach (JsonNode id in data["friends"].AsArray())
			{
				Friends.Add((string)id);
			}
			InvitableFriends = new List<JsonObject>();
			foreach (JsonNode friend in data["invitable_friends"].AsArray())
			{
				InvitableFriends.Add(friend.AsObject());
			}
		}
	}

	internal static class Graph
	{
		private static readonly JsonSerializerOptions Output = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private static int lastId = 0;

		public static string ToJson(JsonNode node)
		{
			return node.ToJsonString(Output);
		}

		/// <summary>A new id for a post or an app request.</summary>
		public static string NewId(string prefix)
		{
			// Ids come from a process-wide counter, so the first id is the prefix plus 1001, the
			// next the prefix plus 1002, and they start over on each run; the real Graph API gets
			// its ids from the server.
			lastId++;
			return prefix + (1000 + lastId);
		}

		public static int Error(int status, string message, string type, int code, out JsonNode body)
		{
			body = new JsonObject { ["error"] = new JsonObject { ["message"] = message, ["type"] = type, ["code"] = code } };
			return status;
		}

		/// <summary>Answers one request as the Graph API would: the HTTP status and the JSON body.</summary>
		public static int Request(FacebookSession session, string method, string query, IDictionary<string, string> form, out JsonNode body)
		{
			string path = query ?? string.Empty;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			int mark = path.IndexOf('?');
			if (mark >= 0)
			{
				foreach (string pair in path.Substring(mark + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] keyValue = pair.Split('=', 2);
					parameters[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : string.Empty;
				}
				path = path.Substring(0, mark);
			}
			if (form != null)
			{
				foreach (KeyValuePair<string, string> pair in form)
				{
					parameters[pair.Key] = pair.Value;
				}
			}
			path = path.Trim('/');

			if (!session.IsLoggedIn)
			{
				return Error(400, "An active access token must be used to query information about the current user.", "OAuthException", 2500, out body);
			}

			string fields;
			parameters.TryGetValue("fields", out fields);
			string[] parts = path.Split('/');
			string id = parts[0] == "me" ? session.UserId : parts[0];

			if (method == "POST" && path.Length == 0 && parameters.ContainsKey("batch"))
			{
				return Batch(session, parameters["batch"], out body);
			}
			if (method == "GET" && parts.Length == 1 && path.Length > 0)
			{
				if (!GraphData.Instance.Profiles.ContainsKey(id))
				{
					return Error(400, "Unsupported get request. Object with ID '" + id + "' does not exist.", "GraphMethodException", 100, out body);
				}
				body = Profile(GraphData.Instance.Profiles[id], fields);
				return 200;
			}
			if (parts.Length == 2 && parts[0] == "me")
			{
				if (method == "GET" && parts[1] == "friends")
				{
					List<JsonObject> friends = new List<JsonObject>();
					foreach (string friendId in GraphData.Instance.Friends)
					{
						friends.Add(GraphData.Instance.Profiles[friendId]);
					}
					return List(session, friends, fields, out body);
				}
				if (method == "GET" && parts[1] == "invitable_friends")
				{
					return List(session, GraphData.Instance.InvitableFriends, fields ?? "id,name,picture", out body);
				}
				if (method == "GET" && parts[1] == "permissions")
				{
					JsonArray permissions = new JsonArray();
					foreach (string scope in session.Scopes)
					{
						permissions.Add(new JsonObject { ["permission"] = scope, ["status"] = "granted" });
					}
					body = new JsonObject { ["data"] = permissions };
					return 200;
				}
				if (method == "POST" && parts[1].Contains(":"))
				{
					return OpenGraphAction(session, parts[1], form, out body);
				}
			}
			return Error(400, "Unknown path components: /" + path, "OAuthException", 2500, out body);
		}

		/// <summary>The profile with the fields asked for (id and name when none is given).</summary>
		private static JsonObject Profile(JsonObject profile, string fields)
		{
			JsonObject answer = new JsonObject { ["id"] = (string)profile["id"] };
			foreach (string field in (fields ?? "name").Split(','))
			{
				string name = field.Trim().Split('.', '{', '(')[0];
				if (name == "picture")
				{
					// The picture here carries only is_silhouette, always false, and the url from
					// the profile, where the Graph API's picture data also gives the image's width
					// and height.
					answer["picture"] = new JsonObject
					{
						["data"] = new JsonObject { ["is_silhouette"] = false, ["url"] = (string)profile["picture"] }
					};
				}
				else if (name != "id" && profile.ContainsKey(name))
				{
					answer[name] = profile[name].DeepClone();
				}
			}
			return answer;
		}

		/// <summary>A friends list; it stays empty until the user grants user_friends.</summary>
		private static int List(FacebookSession session, List<JsonObject> profiles, string fields, out JsonNode body)
		{
			JsonArray data = new JsonArray();
			if (session.Scopes.Contains("user_friends"))
			{
				foreach (JsonObject profile in profiles)
				{
					data.Add(Profile(profile, fields));
				}
			}
			body = new JsonObject { ["data"] = data };
			return 200;
		}

		/// <summary>The batch request: an array of {method, relative_url}, each answered by
		/// {code, body} with the body as a JSON string.</summary>
		private static int Batch(FacebookSession session, string batch, out JsonNode body)
		{
			JsonArray requests;
			try
			{
				requests = JsonNode.Parse(batch).AsArray();
			}
			catch (Exception)
			{
				return Error(400, "The batch parameter must be a JSON array", "GraphBatchException", 190, out body);
			}
			JsonArray answers = new JsonArray();
			foreach (JsonNode request in requests)
			{
				JsonNode answer;
				int code = Request(session, ((string)request["method"] ?? "GET").ToUpperInvariant(), (string)request["relative_url"], null, out answer);
				answers.Add(new JsonObject { ["code"] = code, ["body"] = ToJson(answer) });
			}
			body = answers;
			return 200;
		}

		/// <summary>An Open Graph action POST on me/namespace:action; it needs publish_actions.</summary>
		private static int OpenGraphAction(FacebookSession session, string action, IDictionary<string, string> form, out JsonNode body)
		{
			if (!session.Scopes.Contains("publish_actions"))
			{
				return Error(403, "(#200) Requires extended permission: publish_actions", "OAuthException", 200, out body);
			}
			string line = "Facebook post by " + (string)GraphData.Instance.Profiles[session.UserId]["name"] + ": " + action;
			if (form != null)
			{
				foreach (KeyValuePair<string, string> pair in form)
				{
					line += " " + pair.Key + "=" + pair.Value;
				}
			}
			EngineHost.Print(line);
			body = new JsonObject { ["id"] = NewId(session.UserId + "_") };
			return 200;
		}
	}
}
