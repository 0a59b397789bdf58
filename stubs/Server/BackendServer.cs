// Stand-in for the game's backend (AppCenter REST + Insights beacon): HTTPS on 127.0.0.1 with a
// self-signed certificate made at start-up. Routes as AppCenterService and the Insights trackers build them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
	public static class BackendServer
	{
		/// <summary>One line per request received by any started server: "METHOD /path?query body".</summary>
		public static List<string> Requests { get; } = new List<string>();

		/// <summary>Each Insights event received (its JSON text), in order.</summary>
		public static List<string> InsightsEvents { get; } = new List<string>();

		/// <summary>Starts the backend on 127.0.0.1:port. dataDir holds config.json and ranking.json
		/// (default: the data folder beside the binary); rankings live in memory from then on.</summary>
		public static WebApplication Start(int port, string dataDir = null)
		{
			dataDir ??= Path.Combine(AppContext.BaseDirectory, "data");
			string configPath = Path.Combine(dataDir, "config.json");
			Dictionary<string, long> scores = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(
					File.ReadAllText(Path.Combine(dataDir, "ranking.json")))
				.ToDictionary(e => e["uid"], e => long.Parse(e["score"]));

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.UseKestrelHttpsConfiguration();
			X509Certificate2 certificate = MakeCertificate();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certificate)));
			WebApplication app = builder.Build();

			app.Use(async (HttpContext context, Func<Task> next) =>
			{
				using StreamReader reader = new StreamReader(context.Request.Body);
				string body = await reader.ReadToEndAsync();
				context.Items["body"] = body;
				string line = context.Request.Method + " " + context.Request.Path + context.Request.QueryString + (body.Length > 0 ? " " + body : "");
				Log(Requests, line, "backend: " + line);
				await next();
			});

			// AppCenter GET of "config": the data file, an array of {"key","value"} pairs.
			app.MapGet("/appcenter/config/GET", () => Results.Text(File.ReadAllText(configPath), "application/json"));

			// AppCenter GET of "ranking": the top 20 by score, or with ?search=uid1,uid2&in=uid one entry per searched uid.
			app.MapGet("/appcenter/ranking/GET", (HttpRequest request) =>
			{
				string search = request.Query["search"];
				lock (scores)
				{
					if (search == null)
						return Results.Json(scores.OrderByDescending(s => s.Value).Take(20).Select(s => Entry(s.Key, s.Value)).ToList());
					if (request.Query["in"] != "uid")
						return Results.BadRequest("search is by uid only");
					return Results.Json(search.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
						.Select(uid => Entry(uid, scores.GetValueOrDefault(uid))).ToList());
				}
			});

			// A score stored for a uid: POST names the uid in its form, PUT in its path; both answer the entry.
			IResult Store(string uid, string scoreText)
			{
				if (string.IsNullOrEmpty(uid) || !long.TryParse(scoreText, out long score))
					return Results.BadRequest("uid and a numeric score are required");
				lock (scores)
					scores[uid] = score;
				return Results.Json(Entry(uid, score));
			}

			// AppCenter POST of "ranking": a form with uid and score (and ts); the posted score is stored.
			app.MapPost("/appcenter/ranking/POST", (HttpContext context) =>
			{
				Dictionary<string, Microsoft.Extensions.Primitives.StringValues> form = QueryHelpers.ParseQuery((string)context.Items["body"]);
				return Store(form.GetValueOrDefault("uid"), form.GetValueOrDefault("score"));
			});

			// AppCenter PUT of "ranking", posted with the form to PUT/<uid>: that uid's score becomes the form's score.
			app.MapPost("/appcenter/ranking/PUT/{uid}", (string uid, HttpContext context) =>
				Store(uid, QueryHelpers.ParseQuery((string)context.Items["body"]).GetValueOrDefault("score")));

			// AppCenter DELETE of "ranking", a GET of DELETE/<uid>: the uid's entry is removed and answered.
			app.MapGet("/appcenter/ranking/DELETE/{uid}", (string uid) =>
			{
				lock (scores)
					return scores.Remove(uid, out long score) ? Results.Json(Entry(uid, score)) : Results.NotFound("no such uid");
			});

			// Insights beacon: a JSON body {"uid","did","aid","events":[{"eid","ts","ev"}]}.
			app.MapPost("/insights", (HttpContext context) =>
			{
				JsonElement root;
				try { root = JsonDocument.Parse((string)context.Items["body"]).RootElement; }
				catch (JsonException) { return Results.BadRequest("body is not JSON"); }
				if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("events", out JsonElement events) || events.ValueKind != JsonValueKind.Array)
					return Results.BadRequest("events array is required");
				string from = "uid=" + Field(root, "uid") + " did=" + Field(root, "did") + " aid=" + Field(root, "aid");
				foreach (JsonElement ev in events.EnumerateArray())
					Log(InsightsEvents, ev.GetRawText(), "insights: " + from + " event " + ev.GetRawText());
				return Results.Json(new { received = events.GetArrayLength() });
			});

			app.Start();
			return app;
		}

		private static object Entry(string uid, long score) => new { uid, score = score.ToString() };

		private static string Field(JsonElement root, string name) =>
			root.TryGetProperty(name, out JsonElement value) ? value.ToString() : "";

		private static void Log(List<string> list, string entry, string consoleLine)
		{
			lock (list)
				list.Add(entry);
			Console.WriteLine(consoleLine);
		}

		private static X509Certificate2 MakeCertificate()
		{
			using ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
			CertificateRequest request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256);
			SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
			names.AddIpAddress(IPAddress.Loopback);
			names.AddDnsName("localhost");
			request.CertificateExtensions.Add(names.Build());
			request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
			using X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
			// Reloaded from PFX so the private key is usable by TLS on every platform.
			return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
		}
	}
}
