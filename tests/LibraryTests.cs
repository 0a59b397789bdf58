// Issue 5: the start-up chain and the library services behind it (Insights, AppCenter, localization,
// storage, device infos and notifications).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Boomlagoon.JSON;
using Branono;
using UnityEngine;
using Xunit;
using static Server.BackendServer;

namespace Tests
{
	/// <summary>
	/// Each test owns a Game in a using block so it is disposed even when an assertion throws.
	/// Requests, InsightsEvents and EngineHost.Exceptions are shared statics, so tests clear them
	/// wherever traffic from an earlier step could match an assertion.
	/// </summary>
	public class LibraryTests
	{
		// --- Application start ---

		[Fact]
		public void StartAppliesConfigShowsCrossPromoAndCreatesTheBanner()
		{
			// With boot: false the config can be changed before start-up runs, so the assertions
			// after Boot can only pass if start-up itself wrote the values.
			using (Game game = new Game(boot: false))
			{
				NavigationConfig config = NavigationConfig.Instance;
				// Zeroing the counts and nulling the two URLs means that finding 3, 5 and the two
				// addresses afterwards proves Boot applied them, not that they were already set.
				config.CountPartsToShowInter = config.CountPartsToShowNotation = 0;
				config.BestScoreOpenGraphURL = config.TwitterPage = null;
				game.Boot();
				Assert.Equal(1f, PlayerPrefs.GetFloat("FX"));
				Assert.Equal(3, config.CountPartsToShowInter);
				Assert.Equal(5, config.CountPartsToShowNotation);
				Assert.Equal("https://quatelio.example/og/best_score", config.BestScoreOpenGraphURL);
				Assert.Equal("https://twitter.com/quatelio", config.TwitterPage);
				Assert.Contains("MoPub interstitial quatelio-android-phone-crosspromo shown", game.Output.ToString());
				Assert.Contains("MoPub banner quatelio-android-phone-banner at BottomCenter", game.Output.ToString());
				// Prefix matching on the serialized event with its trailing comma finds eid 190010
				// whatever its timestamp and fields are.
				Assert.Contains(InsightsEvents, e => e.StartsWith("{\"eid\":190010,"));
				// Without a login Fbuid stays the empty string and no eid 40001 is sent. The next
				// test shows the logged-in branch that does send it.
				Assert.Equal("", game.Get<IUser>().Fbuid);
				Assert.DoesNotContain(InsightsEvents, e => e.StartsWith("{\"eid\":40001,"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void RestartAfterALoginTakesTheLoggedInBranch()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				game.Click("BtnFbLogin");
				// Both logs are cleared after the first session's login and before Restart, so the
				// ranking GET and eid 40001 asserted below must come from the restarted start-up.
				Requests.Clear();
				InsightsEvents.Clear();
				// The user restored here still carries the Facebook id, both grants, the profile
				// and three friends, which shows the login survives a restart.
				game.Restart();
				IUser user = game.Get<IUser>();
				Assert.Equal("100001", user.Fbuid);
				Assert.True(user.GrantPublicProfile && user.GrantUserFriend);
				Assert.Equal("Sam", user.Me.GetString("first_name"));
				Assert.Equal(3, user.Friends.Length);
				Assert.Contains("GET /appcenter/ranking/GET?search=100001&in=uid", Requests);
				Assert.Contains(InsightsEvents, e => e.StartsWith("{\"eid\":40001,"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void JailbrokenDeviceIsTracked()
		{
			using (Game game = new Game(boot: false))
			{
				Player.SceneZero.Build();
				// The flag is set by reflection on DeviceInfosBase after scene zero is built but
				// before RunUntilIdle, so the pending start-up work sees a jailbroken device and
				// tracks eid 140000.
				typeof(DeviceInfosBase).GetProperty("IsDeviceJailbroken").SetValue(ServiceLocator.Instance.DeviceInfos, true);
				EngineHost.RunUntilIdle();
				Assert.Contains(InsightsEvents, e => e.StartsWith("{\"eid\":140000,"));
			}
		}

		// --- Insights ---

		[Fact]
		public void StartEventIsAutofilledFromTheDevice()
		{
			using (Game game = new Game())
			{
				DeviceInfos device = ServiceLocator.Instance.DeviceInfos;
				// Single throws unless exactly one request carries eid 10000, so a doubled start
				// event also fails the test.
				string start = Requests.Single(r => r.Contains("\"eid\":10000"));
				Assert.StartsWith("POST /insights {\"uid\":\"" + device.DeviceID + "\",\"did\":\"2\",\"aid\":\"quatelio-android\",\"events\":[", start);
				// Every ev field must come from the device object or fixed values: os, firmware,
				// model, screen size, connection type and browser are filled in, and source is
				// blank.
				Assert.Contains("\"ev\":{\"version\":\"1.0.0\",\"source\":\"\",\"os\":\"android\",\"firmware\":\"4.4.2\",\"model\":\"" + device.DeviceModel
					+ "\",\"screen_size\":\"" + device.DeviceResolution + "\",\"connection_type\":\"WIFI\",\"browser\":\"" + device.UserAgent + "\"}", start);
			}
		}

		[Fact]
		public void UnknownAutofillIsBlankAndASingleFieldIsTheBareValue()
		{
			using (Game game = new Game())
			{
				// Clearing first leaves only the three events tracked below in the log.
				InsightsEvents.Clear();
				InsightsTracker insights = ServiceLocator.Instance.Insights;
				// An "autofill" value is replaced from the device when the key is known, so os
				// becomes android, and becomes "" when the key is unknown, as for custom. Other
				// values such as level pass through unchanged.
				insights.TrackEvent(70001, new JSONObject { { "os", "autofill" }, { "custom", "autofill" }, { "level", "3" } }, 111);
				// The builder's result is serialized as the bare number 42, with no wrapping
				// object.
				insights.TrackEvent(70002, InsightsGameplayDatasBuilder.Build(42), 222);
				// An object with one field is sent as that field's bare value, so {"level":"3"}
				// becomes "3".
				insights.TrackEvent(70003, new JSONObject { { "level", "3" } }, 333);
				EngineHost.RunUntilIdle();
				Assert.Contains("{\"eid\":70001,\"ts\":\"111\",\"ev\":{\"os\":\"android\",\"custom\":\"\",\"level\":\"3\"}}", InsightsEvents);
				Assert.Contains("{\"eid\":70002,\"ts\":\"222\",\"ev\":42}", InsightsEvents);
				Assert.Contains("{\"eid\":70003,\"ts\":\"333\",\"ev\":\"3\"}", InsightsEvents);
			}
		}

		[Fact]
		public void EventsTrackedOfflineAreStoredAndSentWithTheNextEvent()
		{
			using (Game game = new Game(boot: false))
			{
				// The real port is saved and a port from Game.FreePort is used only for Boot.
				// Restoring it straight after lets the later Restart reach the backend.
				string backendPort = Environment.GetEnvironmentVariable("BACKEND_PORT");
				Environment.SetEnvironmentVariable("BACKEND_PORT", Game.FreePort().ToString());
				game.Boot();
				Environment.SetEnvironmentVariable("BACKEND_PORT", backendPort);
				// With a null payload the stored event has no "ev" key.
				ServiceLocator.Instance.Insights.TrackEvent(70001, null, 111);
				EngineHost.RunUntilIdle();
				Assert.Empty(InsightsEvents);
				// The queue is persisted under InsightsEvents_ plus the app id. The newest event
				// is the last element of eventList.
				JSONArray stored = new PersistentData("InsightsEvents_quatelio-android").JsonData.GetArray("eventList");
				Assert.Equal("{\"eid\":70001,\"ts\":\"111\"}", stored[stored.Length - 1].Str);

				// Once the backend is reachable, the restart sends the queued event and leaves
				// eventList empty.
				game.Restart();
				Assert.Contains("{\"eid\":70001,\"ts\":\"111\"}", InsightsEvents);
				Assert.Equal(0, new PersistentData("InsightsEvents_quatelio-android").JsonData.GetArray("eventList").Length);

				// The backend is reachable but the Insights request fails: the event is stored all the same.
				string insightsUrl = Config.Instance.InsightsUrl;
				// Only the Insights URL moves to a free port, and it is restored after Restart.
				// Only this session posts to it, while the other backend calls keep working.
				Config.Instance.InsightsUrl = "127.0.0.1:" + Game.FreePort() + "/insights";
				game.Restart();
				Config.Instance.InsightsUrl = insightsUrl;
				ServiceLocator.Instance.Insights.TrackEvent(70002, null, 222);
				EngineHost.RunUntilIdle();
				stored = new PersistentData("InsightsEvents_quatelio-android").JsonData.GetArray("eventList");
				Assert.Equal("{\"eid\":70002,\"ts\":\"222\"}", stored[stored.Length - 1].Str);
			}
		}

		// --- AppCenter ---

		class Reply : IHttpServiceDelegate
		{
			/// <summary>
			/// Result and Error record whichever callback the service invokes. Each request gets
			/// its own Reply so answers can't be mixed up.
			/// </summary>
			public string Result, Error;
			public void OnSuccessH(object result) { Result = (string)result; }
			public void OnErrorH(string error) { Error = error; }
			public string Name { get; set; }
		}

		[Fact]
		public void AppCenterRequestsReachTheBackendAndAnswerTheDelegate()
		{
			using (Game game = new Game())
			{
				AppCenterService appCenter = ServiceLocator.Instance.AppCenter;
				Reply search = new Reply(), post = new Reply(), put = new Reply(), delete = new Reply(), missing = new Reply();
				AppCenterVariables score = new AppCenterVariables(), update = new AppCenterVariables();
				score.Add("uid", "100003");
				score.Add("score", "7");
				update.Add("score", "11");
				// Post, Put and the first Delete run to completion before the search and the
				// second Delete. The search therefore sees all three writes, and the repeated
				// delete finds nothing.
				appCenter.Post(post, "ranking", score);
				appCenter.Put(put, "ranking", "100004", update);
				appCenter.Delete(delete, "ranking", "100002");
				EngineHost.RunUntilIdle();
				appCenter.Get(search, "ranking", "uid", "100002,100003,100004");
				appCenter.Delete(missing, "ranking", "100002");
				EngineHost.RunUntilIdle();
				// The body starts with a ts= field and ends with the variables in insertion order,
				// so uid=100003 comes before score=7.
				Assert.Contains(Requests, r => r.StartsWith("POST /appcenter/ranking/POST ts=") && r.EndsWith("&uid=100003&score=7"));
				Assert.Equal("{\"uid\":\"100003\",\"score\":\"7\"}", post.Result);
				Assert.Contains(Requests, r => r.StartsWith("POST /appcenter/ranking/PUT/100004 ts=") && r.EndsWith("&score=11"));
				Assert.Equal("{\"uid\":\"100004\",\"score\":\"11\"}", put.Result);
				// Delete goes out as a GET to a DELETE path, and Put as a POST to a PUT path.
				Assert.Contains("GET /appcenter/ranking/DELETE/100002", Requests);
				Assert.Equal("{\"uid\":\"100002\",\"score\":\"5\"}", delete.Result);
				Assert.Contains("GET /appcenter/ranking/GET?search=100002,100003,100004&in=uid", Requests);
				Assert.Equal("[{\"uid\":\"100002\",\"score\":\"0\"},{\"uid\":\"100003\",\"score\":\"7\"},{\"uid\":\"100004\",\"score\":\"11\"}]", search.Result);
				// A failed request calls only OnErrorH. Its message starts with the HTTP status,
				// here 404.
				Assert.True(missing.Result == null && missing.Error.StartsWith("404"));

				// A loader sending again before its first answer: each delegate hears its own answer.
				HttpRequestLoaderMobile loader = new HttpRequestLoaderMobile { Go = new GameObject("Http") };
				Reply config = new Reply(), ranking = new Reply();
				loader.Send(new HttpRequest { Url = Config.Instance.AppCenterUrl + "/appcenter/config/GET" }, config);
				loader.Send(new HttpRequest { Url = Config.Instance.AppCenterUrl + "/appcenter/ranking/GET" }, ranking);
				EngineHost.RunUntilIdle();
				Assert.Contains("\"key\"", config.Result);
				Assert.StartsWith("[{\"uid\"", ranking.Result);

				// The web loader sends with no delegate to answer.
				new HttpRequestLoaderWeb().Send(new HttpRequest { Url = Config.Instance.AppCenterUrl + "/appcenter/config/GET" });
				Assert.Contains("ExternalCall httpUnity.send(" + Config.Instance.AppCenterUrl + "/appcenter/config/GET, GET", game.Output.ToString());
			}
		}

		[Fact]
		public void AppCenterSendsThePublicKeyAndTheHmacOfTheVariables()
		{
			using (Game game = new Game())
			{
				// The expected digests are computed with the same private key, so any change to
				// the key or the signed bytes breaks the assertions.
				HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(AppCenterService.privateKey));
				// Listen is called before the request because it repoints AppCenterUrl at its own
				// port, and it answers only one connection.
				Task<string> get = Listen();
				ServiceLocator.Instance.AppCenter.Get(new Reply(), "config");
				EngineHost.RunUntilIdle();
				Assert.StartsWith("GET /appcenter/config/GET HTTP/1.1", get.Result);
				Assert.Contains("X-Public: " + Config.Instance.AppCenterPublicKey + "\r\n", get.Result);
				// A GET with no variables is signed over zero bytes.
				Assert.Contains("Authorization: Digest " + Convert.ToHexStringLower(hmac.ComputeHash(new byte[0])) + "\r\n", get.Result);

				AppCenterVariables variables = new AppCenterVariables();
				variables.Add("uid", "100001");
				Task<string> post = Listen();
				ServiceLocator.Instance.AppCenter.Post(new Reply(), "ranking", variables);
				EngineHost.RunUntilIdle();
				Assert.StartsWith("POST /appcenter/ranking/POST HTTP/1.1", post.Result);
				// A POST is signed over the UTF-8 bytes of variables.ToString().
				Assert.Contains("Authorization: Digest " + Convert.ToHexStringLower(hmac.ComputeHash(Encoding.UTF8.GetBytes(variables.ToString()))) + "\r\n", post.Result);
			}
		}

		// A one-request HTTPS listener that Config.Instance.AppCenterUrl points at: answers "[]", returns the request head.
		internal static Task<string> Listen()
		{
			// Port 0 lets the operating system pick a free port, which is then read back from
			// LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// AppCenterUrl is left pointing at this listener after the test.
			Config.Instance.AppCenterUrl = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			return Task.Run(() =>
			{
				// The self-signed certificate is valid from one day before now to one day after,
				// so clock differences around midnight don't reject it.
				using (ECDsa key = ECDsa.Create())
				using (X509Certificate2 certificate = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)))
				using (TcpClient client = listener.AcceptTcpClient())
				using (SslStream ssl = new SslStream(client.GetStream()))
				{
					// The certificate is exported to PFX and loaded again before it is used as the
					// server certificate for the handshake.
					ssl.AuthenticateAsServer(X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null));
					StringBuilder head = new StringBuilder();
					// Bytes are read one at a time until the blank line that ends the HTTP head,
					// so no body bytes end up in the returned text.
					while (!head.ToString().EndsWith("\r\n\r\n"))
						head.Append((char)ssl.ReadByte());
					// "Content-Length: " is 16 characters long, so for "Content-Length: 17" the
					// loop drains 17 body bytes. Without that header nothing is drained.
					string length = head.ToString().Split("\r\n").FirstOrDefault(h => h.StartsWith("Content-Length: "));
					for (int i = length == null ? 0 : int.Parse(length.Substring(16)); i > 0; i--)
						ssl.ReadByte();
					// The fixed reply is a 200 response whose 2-byte body is "[]", followed by
					// closing the connection.
					ssl.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\n[]"));
					listener.Stop();
					return head.ToString();
				}
			});
		}

		// --- Localization ---

		static void WithCulture(string name, Action run)
		{
			// The previous UI culture is restored in finally, so a failing assertion can't leak
			// the culture into other tests.
			CultureInfo culture = CultureInfo.CurrentUICulture;
			CultureInfo.CurrentUICulture = new CultureInfo(name);
			try { run(); }
			finally { CultureInfo.CurrentUICulture = culture; }
		}

		[Fact]
		public void FrenchSystemLanguageShowsFrenchTexts()
		{
			WithCulture("fr-FR", () =>
			{
				using (Game game = new Game())
				{
					// A system culture of fr-FR maps to the language code fr_FR.
					Assert.Equal("fr_FR", Main.Language);
					Assert.Equal("Jouer", game.Label("SplashView(Clone)/BtnPlay/Label"));
					Assert.Equal("Établissez un nouveau score", ServiceLocator.Instance.Localization.Get("Set a new score"));
				}
			});
		}

		[Fact]
		public void UnknownLanguageFallsBackToEnglishAndMissingTextsToTheKey()
		{
			WithCulture("nl-NL", () =>
			{
				using (Game game = new Game())
				{
					// nl-NL has no localization, so the language falls back to en_US.
					Assert.Equal("en_US", Main.Language);
					LocalizationService localization = ServiceLocator.Instance.Localization;
					Assert.Equal("No such text", localization.Get("No such text"));
					GameObject label = new GameObject("Label");
					label.AddComponent<UILabel>().text = "Game name";
					label.AddComponent<UILocalizeBranono>();
					EngineHost.Frame();
					// The label's own text is the lookup key, and one frame lets UILocalizeBranono
					// replace it with the translation.
					Assert.Equal("Quatelio", label.GetComponent<UILabel>().text);
					localization.Load("Localizations/de_DE.mo");
					Assert.Equal("Game name", localization.Get("Game name"));

					// A file with no .mo header gives the keys, however often they are asked for.
					string bad = Path.Combine(EngineHost.ResourcesPath, "Localizations", "xx_XX.mo.bytes");
					// The file is written under Resources with a .bytes suffix, while Load takes
					// the path without that suffix. It is deleted straight after loading so the
					// resources stay unchanged.
					File.WriteAllBytes(bad, new byte[28]);
					localization.Load("Localizations/xx_XX.mo");
					File.Delete(bad);
					Assert.Equal("Game name", localization.Get("Game name"));
					// Even a key that other languages translate comes back unchanged once a file
					// without a header is loaded.
					Assert.Equal("Play", localization.Get("Play"));
				}
			});
		}

		// --- Persistence ---

		[Fact]
		public void UserProfileIsKeptPerFacebookId()
		{
			using (Game game = new Game())
			{
				IUser user = game.Get<IUser>();
				user.BestScore = 12;
				// Setting Fbuid switches to that id's own profile, so the 12 stays with the
				// anonymous profile and this one starts at 0.
				user.Fbuid = "100001";
				Assert.Equal(0, user.BestScore);
				Assert.True(user.ExistInParse);
				user.BestScore = 30;
				user.AlreadyRate = true;
				// Each Facebook id gets its own file, named from the app id and the id.
				Assert.True(File.Exists(Path.Combine(game.DataPath, "User_quatelio-android_100001.dat")));
				game.Restart();
				user = game.Get<IUser>();
				// After a restart the anonymous profile is active again, with its 12 and neither
				// flag set. Setting the id once more reloads 30 and the rating flag.
				Assert.Equal(12, user.BestScore);
				Assert.False(user.AlreadyRate || user.ExistInParse);
				user.Fbuid = "100001";
				Assert.Equal(30, user.BestScore);
				Assert.True(user.AlreadyRate);
			}
		}

		[Fact]
		public void StorageRoundTripsScrambledAndAMissingFileLoadsEmpty()
		{
			using (Game game = new Game(boot: false))
			{
				IStorage storage = StorageFactory.createPersistentData("probe", false);
				// The file doesn't exist yet, so Load reports false and JsonData is an empty
				// object.
				Assert.False(storage.Load());
				Assert.Equal("{}", storage.JsonData.ToString());
				Assert.True(storage.Save(new JSONObject { { "name", "Léa" }, { "score", 9 } }));
				// Decoding the saved bytes as UTF-16 must not reveal "score", which shows the file
				// isn't plain text in that encoding.
				Assert.DoesNotContain("score", Encoding.Unicode.GetString(File.ReadAllBytes(Path.Combine(game.DataPath, "probe.dat"))));
				// The one-argument overload gives back the saved contents without an explicit Load
				// call.
				IStorage reloaded = StorageFactory.createPersistentData("probe");
				Assert.Equal("{\"name\":\"Léa\",\"score\":9}", reloaded.JsonData.ToString());

				// A damaged file loads empty and is written again.
				Branono.Utils.FileUtils.Save(Path.Combine(game.DataPath, "probe.dat"), "{\"name\":");
				Assert.False(reloaded.Load());
				Assert.Equal("{}", reloaded.JsonData.ToString());
				Assert.True(reloaded.Save());
			}
		}

		// --- Device infos and notifications ---

		[Fact]
		public void DeviceInfosComeFromTheDeviceAndNotificationsAreSavedOnPause()
		{
			using (Game game = new Game())
			{
				DeviceInfos device = ServiceLocator.Instance.DeviceInfos;
				Assert.Equal("android", device.OperatingSystem);
				Assert.Equal("4.4.2", device.OperatingSystemVersion);
				Assert.Equal(DeviceInfosBase.ConnectionType.WIFI, device.DeviceConnectionType);

				game.Click("BtnPlay");
				game.Click("BtnFbLogin");
				// A pause with false saves nothing. Only pausing with true writes the installation
				// together with the logged-in Facebook id.
				EngineHost.ApplicationPause(false);
				Assert.DoesNotContain("installation saved", game.Output.ToString());
				EngineHost.ApplicationPause(true);
				Assert.Contains("installation saved: fbuid=100001", game.Output.ToString());

				// The time goes to the device in the same form whatever the language.
				CultureInfo culture = CultureInfo.CurrentCulture;
				// In fr-FR the decimal separator is a comma, yet the output must show 1.5, so the
				// time is formatted independently of the culture.
				CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
				try { ServiceLocator.Instance.Notification.ScheduleLocalNotification(3, "Quatelio", "Come back", "", 1.5, 0); }
				finally { CultureInfo.CurrentCulture = culture; }
				Assert.Contains("local notification 3 at 1.5: Quatelio - Come back", game.Output.ToString());
			}
		}
	}
}
