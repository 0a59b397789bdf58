/*
 * Exercises the library's services through a test game host: ad commands, native alert, confirm
 * and spinner dialogs, the rating prompt, in-app purchase services, the cloud save request queue,
 * and URL, time and color helpers. Most tests open a Game in a using block, and those passing
 * boot: false build the services by hand instead of booting the context. The static helpers let
 * tests observe effects from outside. Take drains captured console output, Saved reads persisted
 * files, Listen records dispatched event types, and Retained counts commands the command binder
 * keeps alive. Asynchronous steps such as validation, consumption and request sending advance only
 * when a test calls EngineHost.RunFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Boomlagoon.JSON;
using Branono;
using Branono.Services;
using Branono.Views;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ServicesTests
	{
		// Records what the library tells its delegates.
		class Recorder : IInAppPurchaseBuyProductDelegate, IInAppPurchaseConsumeProductDelegate, IInAppPurchaseGetProductsDelegate
		{
			/// <summary>
			/// Each callback appends one short line, so a whole sequence of callbacks can be
			/// compared, in order, with one array; purchases are logged by product id, later steps
			/// by transaction id.
			/// </summary>
			public readonly List<string> Calls = new List<string>();
			public void PurchaseSucceeded(InAppPurchaseTransaction t) { Calls.Add("bought " + t.ProductId); }
			public void PurchaseValidationSucceeded(InAppPurchaseTransaction t) { Calls.Add("valid " + t.TransactionId); }
			public void PurchaseValidationFailed(InAppPurchaseTransaction t) { Calls.Add("invalid " + t.TransactionId); }
			public void PurchaseFailed() { Calls.Add("failed"); }
			public void ConsumeSucceeded(InAppPurchaseTransaction t) { Calls.Add("consumed " + t.TransactionId); }
			public void ConsumeFailed(InAppPurchaseTransaction t) { Calls.Add("not consumed"); }
			public void ProductsLoadSucceeded(List<InAppPurchaseProduct> products) { Calls.Add("products " + products.Count); }
			public void ProductsLoadFailed() { Calls.Add("no products"); }
		}

		/// <summary>
		/// Returns everything written to the game's output since the previous call and empties the
		/// buffer, so each assertion sees only what the steps after the last Take printed.
		/// </summary>
		static string Take(Game game)
		{
			string text = game.Output.ToString();
			game.Output.GetStringBuilder().Clear();
			return text;
		}

		/// <summary>
		/// Reads the file kept under the given name plus a .dat extension in the persistent data
		/// folder, returning whatever Load placed in data.
		/// </summary>
		static string Saved(string name)
		{
			string data;
			Branono.Utils.FileUtils.Load(Path.Combine(Application.persistentDataPath, name + ".dat"), out data);
			return data;
		}

		/// <summary>
		/// Adds one listener per key on the context dispatcher, each appending the event's type to
		/// the same list, which fills as events arrive and is checked after acting.
		/// </summary>
		static List<object> Listen(Game game, params object[] keys)
		{
			List<object> heard = new List<object>();
			foreach (object key in keys)
				game.Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(key, (IEvent e) => heard.Add(e.type));
			return heard;
		}

		/// <summary>
		/// Reads the command binder's non-public retained set by reflection and counts it; a dialog
		/// command waiting for a native answer stays in that set until it is released, so the count
		/// shows whether one is still pending.
		/// </summary>
		static int Retained(Game game)
		{
			FieldInfo retained = typeof(CommandBinder).GetField("retained", BindingFlags.Instance | BindingFlags.NonPublic);
			return ((HashSet<Command>)retained.GetValue(game.Main.context.commandBinder)).Count;
		}

		// ---- Ads ----

		[Fact]
		public void AdsBannerInterstitialCrossPromoAndPanelRunFromTheContext()
		{
			using (Game game = new Game())
			{
				// Drops the output printed while booting, so the next comparison sees exactly the
				// two banner lines.
				Take(game);
				game.Dispatch(MoPubEvent.HIDE_BANNER);
				game.Dispatch(MoPubEvent.SHOW_BANNER);
				Assert.Equal("MoPub banner hidden\nMoPub banner shown\n", Take(game).Replace("\r", ""));

				MoPubService mopub = ServiceLocator.Instance.MoPub;
				game.Dispatch(MoPubEvent.LOAD_INTERSTITIAL);
				// Loading alone makes the interstitial ready; showing it uses that readiness up,
				// as the next check shows.
				Assert.True(mopub.InterstitialReady);
				game.Dispatch(MoPubEvent.SHOW_INTERSTITIAL);
				Assert.Contains("MoPub interstitial quatelio-android-phone-interstitial shown", Take(game));
				Assert.False(mopub.InterstitialReady);
				// The command was the delegate until it heard of the dismissal.
				Assert.Null(mopub.MoPubDelegate);
				// Showing the interstitial also records an insights event on the test backend.
				Assert.Contains(Server.BackendServer.InsightsEvents, e => e.Contains("\"eid\":190000"));

				game.Dispatch(MoPubEvent.LOAD_CROSSPROMO);
				game.Dispatch(MoPubEvent.SHOW_CROSSPROMO);
				Assert.Contains("MoPub interstitial quatelio-android-phone-crosspromo shown", Take(game));

				game.Dispatch(MoPubEvent.SHOW_PANEL);
				// The panel appears as a child of Main and is removed again when hidden.
				Assert.NotNull(game.Main.transform.Find("MoPubPanel"));
				game.Dispatch(MoPubEvent.HIDE_PANEL);
				Assert.Null(game.Main.transform.Find("MoPubPanel"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void AnInterstitialNotReadyIsNotShownAndFailedAdsAreRequestedAgain()
		{
			using (Game game = new Game())
			{
				Take(game);
				MoPubService mopub = ServiceLocator.Instance.MoPub;
				// Nothing was loaded in this fresh game, so showing prints nothing and records no
				// insights event, yet the command still becomes the service's delegate.
				Assert.False(mopub.InterstitialReady);
				game.Dispatch(MoPubEvent.SHOW_INTERSTITIAL);
				Assert.Equal("", Take(game));
				Assert.IsType<ShowInterstitialCommand>(mopub.MoPubDelegate);
				Assert.DoesNotContain(Server.BackendServer.InsightsEvents, e => e.Contains("\"eid\":190000"));

				// Calling the failure handlers directly: an interstitial failure leaves the
				// interstitial ready again, and an ad failure requests the banner anew, which
				// prints its placement line.
				mopub.OnInterstitialFailedEvent();
				Assert.True(mopub.InterstitialReady);
				mopub.OnAdFailedEvent();
				Assert.Contains("MoPub banner quatelio-android-phone-banner at BottomCenter", Take(game));
				game.Dispatch(MoPubEvent.SHOW_INTERSTITIAL);
				Assert.Contains("MoPub interstitial quatelio-android-phone-interstitial shown", Take(game));
			}
		}

		// ---- Native utilities ----

		[Fact]
		public void UtilsPanelAlertAndSpinnerRunFromTheContext()
		{
			using (Game game = new Game())
			{
				Take(game);
				game.Dispatch(UtilsEvent.SHOW_PANEL);
				Assert.NotNull(game.Main.transform.Find("UtilsPanel"));
				game.Dispatch(UtilsEvent.HIDE_PANEL);
				Assert.Null(game.Main.transform.Find("UtilsPanel"));

				List<object> heard = Listen(game, UtilsEvent.ALERT_VIEW_DID_DISMISS);
				game.Dispatch(UtilsEvent.SHOW_ALERT_VIEW);
				Assert.Contains("alert: Alert ! - This is a test alert [Dismiss]", Take(game));
				// The alert command stays retained while waiting; the native dismissal message
				// sent through Player.Commands dispatches the dismiss event once and releases it.
				Assert.Equal(1, Retained(game));
				Player.Commands.Send("BranonoLibrary_NativeUI", "AlertViewDidDismiss", null);
				Assert.Equal(new object[] { UtilsEvent.ALERT_VIEW_DID_DISMISS }, heard);
				Assert.Equal(0, Retained(game));

				game.Dispatch(UtilsEvent.SHOW_SPINNER);
				game.Dispatch(UtilsEvent.HIDE_SPINNER);
				// Show and hide each print one line, in dispatch order.
				Assert.Equal("spinner shown: test\nspinner hidden: test\n", Take(game).Replace("\r", ""));
			}
		}

		[Fact]
		public void ConfirmAnswersDispatchTheirOwnEventOnceAndReleaseTheCommand()
		{
			using (Game game = new Game())
			{
				List<object> heard = Listen(game, UtilsEvent.CONFIRM_VIEW_DID_CONFIRM, UtilsEvent.CONFIRM_VIEW_DID_CANCEL);
				game.Dispatch(UtilsEvent.SHOW_CONFIRM_VIEW);
				Assert.Contains("confirm: Confirm ! - This is a confirm test dialog [Confirm] [Cancel]", Take(game));
				// Confirming dispatches the confirm event and releases the command at once.
				Player.Commands.Send("BranonoLibrary_NativeUI", "ConfirmViewDidConfirm", null);
				Assert.Equal(0, Retained(game));
				// Nothing is waiting for an answer any more.
				Player.Commands.Send("BranonoLibrary_NativeUI", "ConfirmViewDidCancel", null);
				Assert.Equal(new object[] { UtilsEvent.CONFIRM_VIEW_DID_CONFIRM }, heard);

				// A second dialog answered with cancel adds exactly one event, so each answer
				// reaches only the command that is waiting for it.
				game.Dispatch(UtilsEvent.SHOW_CONFIRM_VIEW);
				Player.Commands.Send("BranonoLibrary_NativeUI", "ConfirmViewDidCancel", null);
				Assert.Equal(new object[] { UtilsEvent.CONFIRM_VIEW_DID_CONFIRM, UtilsEvent.CONFIRM_VIEW_DID_CANCEL }, heard);
				Assert.Equal(0, Retained(game));
			}
		}

		// ---- Rating ----

		[Fact]
		public void RatingPromptOffersToRateLater()
		{
			using (Game game = new Game())
			{
				Take(game);
				game.Dispatch(RateEvent.SHOW_PROMPT);
				// Single fails unless exactly one output line starts with the prefix; each bracket
				// on that line opens one button, and three are expected.
				string prompt = Take(game).Split('\n').Single(l => l.StartsWith("rate dialog:"));
				Assert.Equal(3, prompt.Count(c => c == '['));
			}
		}

		[Fact]
		public void RatingWithoutAnAppIdThrows()
		{
			using (Game game = new Game())
			{
				// The app id lives on a shared config instance, so it is restored in finally and
				// later tests still see it even if the assertion fails.
				string appId = NavigationConfig.Instance.IosAppID;
				NavigationConfig.Instance.IosAppID = "";
				try
				{
					Assert.Throws<BranonoLibraryException>(() => game.Dispatch(RateEvent.INITIALIZE));
				}
				finally
				{
					NavigationConfig.Instance.IosAppID = appId;
				}
			}
		}

		// ---- In-app purchases ----

		[Fact]
		public void EditorPurchaseFlowLoadsBuysValidatesConsumesAndCloses()
		{
			// Without boot the shop is created and wired by hand; Initialize reports the product
			// list through the products delegate.
			using (Game game = new Game(boot: false))
			{
				Recorder recorder = new Recorder();
				InAppPurchaseServiceEditor shop = new GameObject("Shop").AddComponent<InAppPurchaseServiceEditor>();
				shop.GetProductsDelegate = recorder;
				shop.BuyProductDelegate = recorder;
				shop.ConsumeProductDelegate = recorder;
				shop.Initialize();
				Assert.Equal(new[] { "com.branono.template.testcreditspack", "com.branono.template.testitem" }, shop.ProductsList.Select(p => p.ProductIdentifier));
				Assert.Equal("1.79 €", shop.getProduct("com.branono.template.testitem").Price);
				Assert.Equal("Test Item", shop.ProductsDict["com.branono.template.testitem"].Title);

				shop.Purchase(shop.getProduct("com.branono.template.testitem"));
				// Purchasing creates a pending transaction keyed by transaction id and writes it
				// to the pendingTransactions file before any validation.
				InAppPurchaseTransaction transaction = shop.PendingTransactions["1000000124182611"];
				Assert.Equal("com.branono.template.testitem", transaction.ProductId);
				Assert.Contains("1000000124182611", Saved("pendingTransactions"));

				shop.ValidatePurchase(transaction.TransactionId);
				// Validation completes on simulated time: still invalid after 4 seconds, valid
				// after 5.5 in total, so its delay lies between those two.
				EngineHost.RunFor(4);
				Assert.False(transaction.IsValid);
				EngineHost.RunFor(1.5f);
				Assert.True(transaction.IsValid);
				shop.Consume(transaction);
				// Consumption also needs simulated time; the recorder then holds the whole
				// sequence, one callback per step.
				EngineHost.RunFor(5.5f);
				Assert.Equal(new[] { "products 2", "bought com.branono.template.testitem", "valid 1000000124182611", "consumed 1000000124182611" }, recorder.Calls);

				// A purchase left pending is validated again at the next start, until it is closed.
				EngineHost.Reset();
				InAppPurchaseServiceEditor next = new GameObject("Shop").AddComponent<InAppPurchaseServiceEditor>();
				next.BuyProductDelegate = recorder;
				Assert.Equal("com.branono.template.testitem", next.PendingTransactions["1000000124182611"].ProductId);
				EngineHost.RunFor(5.5f);
				Assert.Equal("valid 1000000124182611", recorder.Calls.Last());
				// Closing removes the transaction from the saved file, so a shop created after the
				// next Reset starts with none pending.
				next.ClosePendingTransaction("1000000124182611");
				EngineHost.Reset();
				Assert.Empty(new GameObject("Shop").AddComponent<InAppPurchaseServiceEditor>().PendingTransactions);
			}
		}

		[Fact]
		public void AndroidBillingAnswersUnpaid()
		{
			using (Game game = new Game(boot: false))
			{
				Recorder recorder = new Recorder();
				InAppPurchaseServiceAndroid shop = new GameObject("Shop").AddComponent<InAppPurchaseServiceAndroid>();
				shop.GetProductsDelegate = recorder;
				shop.BuyProductDelegate = recorder;
				shop.ConsumeProductDelegate = recorder;
				// In this host every billing call reports failure, in call order: both product
				// loads, the purchase and the consume; nothing is left pending and no product list
				// is set.
				shop.Setup(new[] { "com.quatelio.coins" });
				shop.Initialize();
				shop.GetProductsInformations();
				shop.Purchase("com.quatelio.coins");
				shop.Consume(new InAppPurchaseTransaction { TransactionId = "t-1", Receipt = "r-1" });
				EngineHost.RunFor(1);
				Assert.Equal(new[] { "no products", "no products", "failed", "not consumed" }, recorder.Calls);
				Assert.Empty(shop.PendingTransactions);
				Assert.Null(shop.ProductsList);
			}
		}

		// ---- Cloud save ----

		[Fact]
		public void CloudFactoryHandsOutTheDummyUnderTheLibrary()
		{
			using (Game game = new Game())
			{
				// The factory parents the service's game object under the library's root object,
				// and its CloudServiceComponent holds the same service instance.
				ICloudService service = CloudFactory.createCloudService();
				Assert.IsType<CloudServiceDummy>(service);
				GameObject go = (GameObject)service.ComponentGameObject;
				Assert.Equal("BranonoLibrary_Cloud", go.name);
				Assert.Same(BranonoLibraryUnity.BranonoLibrary.transform, go.transform.parent);
				Assert.Same(service, go.GetComponent<CloudServiceComponent>().Service);
			}
		}

		/// <summary>
		/// Builds a cloud service with fixed credentials and hosts it on a new game object's
		/// CloudServiceComponent; SocialID and Device reappear as fbid and device in request URLs.
		/// </summary>
		static CloudServiceBase NewCloud()
		{
			CloudServiceBase cloud = new CloudServiceBase { AppPath = "quatelio", PublicKey = "pub", PrivateKey = "priv", SocialID = "100001", Device = "d1" };
			new GameObject("Cloud").AddComponent<CloudServiceComponent>().Service = cloud;
			return cloud;
		}

		/// <summary>
		/// Feeds a success reply with the request's id put first; for id 42 and members
		/// "success":true the reply is {"id":"42","success":true}.
		/// </summary>
		static void Answer(CloudServiceBase cloud, ICloudRequest request, string members)
		{
			cloud.OnSuccessH("{\"id\":\"" + request.Id + "\"," + members + "}");
		}

		[Fact]
		public void CloudAuthenticatesFirstAndMatchesAnswersById()
		{
			using (Game game = new Game(boot: false))
			{
				CloudServiceBase cloud = NewCloud();
				string pushed = "not yet";
				// The error callback overwrites pushed; starting from "not yet" tells no callback
				// apart from a null error, which marks success.
				ICloudRequest push = CloudFactory.createPushRequest(cloud, error => pushed = error, "{\"best\":7}");
				Assert.Equal("POST", push.Method);
				// The token parameter is empty because the service has no token yet.
				Assert.Equal("dev.service.example/quatelio/cloud/push?id=" + push.Id + "&fbid=100001&device=d1&token=", push.Url);
				// The authorization is Hmac.Get256 over a JSON string of the timestamp and the
				// user data, keyed with PrivateKey.
				Assert.Equal(Hmac.Get256("{\"ts\":\"" + push.Variables["ts"] + "\",\"userData\":\"{\\\"best\\\":7}\"}", "priv"), push.Authorization);
				cloud.AddRequestBack(push);
				// With no token, running the queue puts an auth request ahead of the push.
				EngineHost.RunFor(1);
				ICloudRequest auth = cloud.GetFrontRequest();
				Assert.Equal("auth", auth.MethodName);

				// An answer to another id, or no answer, leaves the request at the front of the queue.
				cloud.OnSuccessH("{\"id\":\"999\",\"success\":true,\"token\":\"wrong\"}");
				EngineHost.RunFor(1);
				Assert.Null(cloud.Token);
				Assert.Same(auth, cloud.GetFrontRequest());

				Answer(cloud, auth, "\"success\":true,\"token\":\"t1\"");
				Assert.Equal("t1", cloud.Token);
				Assert.Same(push, cloud.GetFrontRequest());
				// The token is copied into the push only when it is sent on the next run.
				Assert.Null(push.Parameters["token"]);
				EngineHost.RunFor(1);
				Assert.Equal("t1", push.Parameters["token"]);
				// The host is not reachable from here: the push fails on the network and is sent again.
				cloud.Token = "t2";
				EngineHost.RunFor(1);
				// Each resend copies the service's current token, so changing Token between
				// retries changes what is sent.
				Assert.Equal("t2", push.Parameters["token"]);
				Assert.Equal("not yet", pushed);
				Answer(cloud, push, "\"success\":true");
				// A success reply calls the callback with a null error and empties the queue.
				Assert.Null(pushed);
				Assert.Null(cloud.GetFrontRequest());
			}
		}

		[Fact]
		public void CloudErrorCodesReauthenticateOrDropTheRequest()
		{
			using (Game game = new Game(boot: false))
			{
				CloudServiceBase cloud = NewCloud();
				cloud.Token = "t1";
				ICloudRequest pull = CloudFactory.createPullRequest(cloud, error => { });
				cloud.AddRequestBack(pull);
				EngineHost.RunFor(1);
				// NEED_REAUTH clears the token, so the next run queues auth in front, and the pull
				// is resent with the new token.
				Answer(cloud, pull, "\"success\":false,\"error\":" + (int)CloudErrorCodes.NEED_REAUTH);
				Assert.Null(cloud.Token);
				EngineHost.RunFor(1);
				ICloudRequest auth = cloud.GetFrontRequest();
				Assert.Equal("auth", auth.MethodName);
				Answer(cloud, auth, "\"success\":true,\"token\":\"t2\"");
				EngineHost.RunFor(1);
				Assert.Equal("t2", pull.Parameters["token"]);

				// UNAVAILABLE_SERVICE_METHOD drops the request and leaves the token as it was.
				Answer(cloud, pull, "\"success\":false,\"error\":" + (int)CloudErrorCodes.UNAVAILABLE_SERVICE_METHOD);
				Assert.Equal("t2", cloud.Token);
				Assert.Null(cloud.GetFrontRequest());

				// A reply that cannot be read ends the request in progress as well.
				FieldInfo inProgress = typeof(CloudServiceBase).GetField("isRequestInProgress", BindingFlags.Instance | BindingFlags.NonPublic);
				EngineHost.RunFor(1);
				cloud.AddRequestBack(CloudFactory.createPullRequest(cloud, error => { }));
				// Adding to an idle queue starts the request at once, and the unreadable reply
				// clears the in-progress flag.
				Assert.True((bool)inProgress.GetValue(cloud));
				cloud.OnSuccessH("not json");
				Assert.False((bool)inProgress.GetValue(cloud));
			}
		}

		[Fact]
		public void CloudPullSavesTheUserDataAndPushNeedsSome()
		{
			using (Game game = new Game(boot: false))
			{
				CloudServiceBase cloud = NewCloud();
				cloud.Token = "t1";
				// Without UserData a push request cannot be built: createPushRequest throws.
				Assert.Throws<NullReferenceException>(() => CloudFactory.createPushRequest(cloud, error => { }));
				List<string> errors = new List<string>();
				ICloudRequest orphan = CloudFactory.createPullRequest(cloud, errors.Add);
				cloud.AddRequestBack(orphan);
				EngineHost.RunFor(1);
				// A pull reply reaching a service with no storage reports an error to the
				// callback.
				Answer(cloud, orphan, "\"success\":true,\"userData\":\"{}\"");
				Assert.Equal(new[] { "Storage not set in Cloud user data." }, errors);

				cloud.UserData = new CloudUserData { UserData = StorageFactory.createPersistentData("cloud") };
				ICloudRequest pull = CloudFactory.createPullRequest(cloud, errors.Add);
				cloud.AddRequestBack(pull);
				EngineHost.RunFor(1);
				Answer(cloud, pull, "\"success\":true");
				// A reply without userData reports an error but keeps the pull at the front, so it
				// is resent on the next run.
				Assert.Equal("Response did not contain userData member.", errors.Last());
				Assert.Same(pull, cloud.GetFrontRequest());
				EngineHost.RunFor(1);
				Answer(cloud, pull, "\"success\":true,\"userData\":\"{\\\"best\\\":7}\"");
				// A reply with userData reports a null error and writes the data to the cloud
				// storage file.
				Assert.Null(errors.Last());
				Assert.Equal("{\"best\":7}", Saved("cloud"));

				ICloudRequest push = CloudFactory.createPushRequest(cloud, errors.Add);
				// A new push takes its user data from that storage, carrying back what the pull
				// saved.
				Assert.Equal("{\"best\":7}", push.Variables["userData"]);
			}
		}

		// ---- Utilities ----

		[Fact]
		public void UrlUtilsReadParametersAndUtm()
		{
			// Values stay percent-encoded; input without a question mark is parsed whole, and
			// empty input gives null.
			JSONObject parameters = URLUtils.ExtractParams("quatelio://open?a=1&b=x%20y");
			Assert.Equal("1", parameters.GetString("a"));
			Assert.Equal("x%20y", parameters.GetString("b"));
			Assert.Equal("1", URLUtils.ExtractParams("a=1").GetString("a"));
			Assert.Null(URLUtils.ExtractParams(""));
			// A key without '=' maps to an empty string, and the trailing '&' adds an empty key.
			Assert.Equal("{\"debug\":\"\",\"a\":\"1\",\"\":\"\"}", URLUtils.ExtractParams("quatelio://open?debug&a=1&").ToString());

			// fb_source becomes utm_medium and ref becomes utm_campaign, with utm_source facebook;
			// without ref the campaign repeats fb_source.
			Assert.Equal("utm_source=facebook&utm_medium=feed&utm_campaign=bookmark", URLUtils.ExtractUTM("https://apps.example/?fb_source=feed&ref=bookmark"));
			Assert.Equal("utm_source=facebook&utm_medium=feed&utm_campaign=feed", URLUtils.ExtractUTM("?fb_source=feed"));
			// Present utm parameters come back ordered source, medium, campaign; campaign may be
			// missing, but without medium the default is returned.
			Assert.Equal("utm_source=mail&utm_medium=news", URLUtils.ExtractUTM("?utm_source=mail&utm_medium=news", "none"));
			Assert.Equal("utm_source=mail&utm_medium=news&utm_campaign=spring", URLUtils.ExtractUTM("?utm_campaign=spring&utm_medium=news&utm_source=mail"));
			Assert.Equal("none", URLUtils.ExtractUTM("?utm_source=mail", "none"));
			Assert.Equal("none", URLUtils.ExtractUTM("", "none"));
			Assert.Equal("none", URLUtils.ExtractUTM("https://apps.example/?", "none"));
		}

		[Fact]
		public void TimeStampIsUnixSeconds()
		{
			// Reading the clock before and after bounds the stamp to whole Unix seconds.
			long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			long stamp = DateUtils.TimeStamp();
			Assert.InRange(stamp, before, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		}

		[Fact]
		public void ColorUtilsConvertHexBothWays()
		{
			// Hex output is uppercase and drops alpha; parsing lowercase hex gives full alpha.
			Assert.Equal("00C4CE", ColorUtils.ColorToHex(new Color32(0x00, 0xc4, 0xce, 0x10)));
			Color color = ColorUtils.HexToColor("85f3f9");
			Assert.Equal(new Color(0x85 / 255f, 0xf3 / 255f, 0xf9 / 255f, 1f), color);
		}
	}
}
