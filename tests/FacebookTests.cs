/*
 * Tests that drive a fully booted Game through clicks and context-dispatcher events, covering
 * Facebook login and logout, the user's profile, friends, best score, rankings, sharing,
 * notifications and app requests. They check the results through UI labels, the Game's Output
 * text, the backend's request log and event payloads collected by Listen. Binding a
 * ScriptedFacebook as IFacebookAdapter changes how every later command's Facebook calls are
 * answered, so it has to be bound before the dispatch it should affect. Each test ends by
 * asserting that EngineHost.Exceptions is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Boomlagoon.JSON;
using Branono.Services;
using Facebook;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FacebookTests
	{
		// What the context dispatcher sends with each event of that key, from now on.
		private static List<object> Listen(Game game, object key)
		{
			List<object> data = new List<object>();
			// The lambda captures the returned list, so the list keeps growing as events arrive
			// after the call. Events dispatched before Listen are not recorded.
			game.Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(key, (IEvent e) => data.Add(e.data));
			return data;
		}

		private static Game LoggedIn()
		{
			Game game = new Game();
			// Dispatch runs frames until idle, so the login has finished when the game is
			// returned.
			game.Dispatch(FBEvent.LOGIN);
			return game;
		}

		/// <summary>
		/// The null-conditional turns a missing row into null. Expected arrays can then end with
		/// null to prove the list has no further rows.
		/// </summary>
		private static string Item(int i) => Player.Commands.Find("RankingItem" + i + "/Label")?.GetComponent<UILabel>().text;

		/// <summary>
		/// Replacing '/' with '-' matches how the shared title is written into the post URL, where
		/// a '/' would start a new path segment.
		/// </summary>
		private static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).Replace('/', '-');

		[Fact]
		public void ConnectPopupLoginRanksPlayersAndBeatingFriendsSharesAndNotifies()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				Assert.DoesNotContain("Facebook login", game.Output.ToString()); // not a web player: no login first
				game.Click("BtnFbLogin");
				Assert.Equal("RankingView", game.BottomPopup);
				// The global top lists five rows in descending score order (25, 9, 5, 2, 1), and a
				// sixth row does not exist.
				Assert.Equal(new[] { "Jade\n25", "Léa\n9", "Camille\n5", "Hugo\n2", "Louis\n1", null }, Enumerable.Range(1, 6).Select(Item));
				Assert.NotNull(Player.Commands.Find("RankingItem1/Avatar").GetComponent<UITexture>().mainTexture);

				game.Click("BtnFriends");
				Assert.Equal(new[] { "Camille\n5", "Hugo\n2", "Léa\n9", "Sam\n0", null }, Enumerable.Range(1, 5).Select(Item));
				game.Click("BtnGlobal");
				Assert.Equal("Louis\n1", Item(5));

				game.Click("BtnPlay");
				// Three taps give a score of 3. That beats the friend with 2 but not the friends
				// with 5 or 9, so the beaten view names the friend with 2.
				for (int i = 0; i < 3; i++)
					game.Click("BtnAdd");
				game.Click("BtnEnd");
				Assert.Equal("FriendBeatenView", game.View);
				Assert.Equal("I have just beaten Hugo in Quatelio", game.Label("Description"));
				Assert.Equal("Sam\n3", game.Label("LabelUp"));
				Assert.Equal("Hugo\n2", game.Label("LabelDown"));
				game.Click("BtnShare");
				Assert.Contains("Facebook post by Sam Carter: quatelio:beat profile=", game.Output.ToString());
				Assert.Contains("/title/" + Base64("I have just beaten Hugo in Quatelio") + "/", game.Output.ToString());

				Assert.Equal("StartView", game.View);
				// Back at the start view, the next friend to beat is the one with the lowest score
				// above 3, which is 5.
				Assert.Equal("Beat Camille", game.Label("Title"));
				Assert.Equal("5", game.Label("FriendScore"));
				game.Click("BtnPlay");
				// Six taps give 6, which passes the friend with 5. The friend with 9 stays ahead.
				for (int i = 0; i < 6; i++)
					game.Click("BtnAdd");
				game.Click("BtnEnd");
				Assert.Equal("I have just beaten Camille in Quatelio", game.Label("Description"));
				Assert.Equal("Sam\n6", game.Label("LabelUp"));
				// Skipping the share still sends the push to the beaten friend's fbuid.
				game.Click("BtnSkip");
				Assert.Contains("push to fbuid=100002: I have set a score of 6. Can you do better?", game.Output.ToString());
				Assert.Equal("StartView", game.View);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void LogoutFromParametersClearsTheAccountAndBringsTheConnectPopupBack()
		{
			using (Game game = LoggedIn())
			{
				// After the restart on the same data folder, the fbuid is still set, which shows
				// that the login was persisted.
				game.Restart();
				IUser user = game.Get<IUser>();
				Assert.Equal("100001", user.Fbuid);
				game.Click("BtnParameters");
				game.Click("CheckAccount/Background");
				Assert.Contains("Facebook logout", game.Output.ToString());
				Assert.Equal(string.Empty, user.Fbuid);
				// Logout clears all three grant flags along with the fbuid.
				Assert.False(user.GrantPublicProfile || user.GrantUserFriend || user.GrantPublishActions);

				game.Click("BtnBack");
				game.Click("BtnPlay");
				Assert.Equal("FacebookConnect", game.BottomPopup);
				// A second restart checks that the emptied fbuid was persisted too.
				game.Restart();
				Assert.Equal(string.Empty, game.Get<IUser>().Fbuid);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void LoginSetsTheAccountFetchesItsDataAndAnnouncesIt()
		{
			using (Game game = new Game(boot: false))
			{
				game.Boot(frames: false); // the login comes before the start-up config and Facebook's start
				IUser user = game.Get<IUser>();
				user.BestScore = 7; // the logged-out profile's
				// The listeners are added before LOGIN, so they record only events caused by the
				// login.
				List<object> loggedIn = Listen(game, FBEvent.IS_LOGGED_IN), bestScore = Listen(game, UserEvent.REFRESH_BEST_SCORE);
				game.Dispatch(FBEvent.LOGIN);
				Assert.Equal("100001", user.Fbuid);
				Assert.Single(loggedIn);
				Assert.Equal(new object[] { 0 }, bestScore); // Sam's own profile, not the logged-out one
				// A plain login grants public_profile and user_friends but not publish_actions.
				Assert.True(user.GrantPublicProfile && user.GrantUserFriend);
				Assert.False(user.GrantPublishActions);
				Assert.Equal("Sam", user.Me.GetString("first_name"));
				Assert.Equal(new[] { "Camille", "Hugo", "Léa" }, user.Friends.Select(f => f.Obj.GetString("first_name")));

				FBResult answer = null;
				// Asking for an extra permission hands the FBResult to the caller's callback
				// instead of announcing IS_LOGGED_IN again.
				game.Dispatch(FBEvent.LOGIN, new FacebookLoginData("publish_actions", r => answer = r));
				Assert.Contains("\"is_logged_in\":true", answer.Text);
				Assert.Contains("grants public_profile,user_friends,publish_actions", game.Output.ToString());
				Assert.Single(loggedIn); // the caller's callback takes the answer
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void RefusedLoginDispatchesTheErrorAndKeepsTheConnectPopup()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				// The rebound adapter answers every login with is_logged_in false and no error
				// string.
				game.Main.context.injectionBinder.Bind<IFacebookAdapter>().To(new ScriptedFacebook { LoginText = "{\"is_logged_in\":false}" });
				List<object> errors = Listen(game, FBEvent.LOGGIN_ERROR), loggedIn = Listen(game, FBEvent.IS_LOGGED_IN);
				game.Click("BtnFbLogin");
				// With LoginText left null, the scripted login returns an error, so this dispatch
				// fails in a second way.
				game.Main.context.injectionBinder.Bind<IFacebookAdapter>().To(new ScriptedFacebook());
				game.Dispatch(FBEvent.LOGIN);
				// Both the refused login and the failed one dispatch LOGGIN_ERROR, which gives
				// exactly two.
				Assert.Equal(2, errors.Count);
				Assert.Empty(loggedIn);
				Assert.Equal(string.Empty, game.Get<IUser>().Fbuid);
				Assert.Equal("FacebookConnect", game.BottomPopup);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void MeBringsTheBestScoreAndTheServersScoreIntoLine()
		{
			using (Game game = LoggedIn())
			{
				IUser user = game.Get<IUser>();
				// The local best of 12 is above the server's, so GET_ME posts 12 to the ranking.
				user.BestScore = 12;
				game.Dispatch(FBEvent.GET_ME);
				Assert.Contains(Server.BackendServer.Requests, r => r.StartsWith("POST /appcenter/ranking/POST") && r.Contains("uid=100001") && r.Contains("score=12"));

				user.BestScore = 4;
				// With a lower local best of 4, the server's 12 replaces it and no second POST is
				// made.
				game.Dispatch(FBEvent.GET_ME);
				Assert.Equal(12, user.BestScore);
				Assert.Equal(1, Server.BackendServer.Requests.Count(r => r.StartsWith("POST /appcenter/ranking")));

				// A server with no entry for the player: the local best score is sent.
				List<object> sends = Listen(game, RankingEvent.SEND_BEST_SCORE);
				Task<string> search = LibraryTests.Listen();
				game.Dispatch(FBEvent.GET_ME);
				// The player is searched by uid before anything is sent.
				Assert.StartsWith("GET /appcenter/ranking/GET?search=100001&in=uid", search.Result);
				Assert.Single(sends);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void FriendsPermissionsAndListStateFollowTheSession()
		{
			using (Game game = new Game())
			{
				List<object> state = Listen(game, FBEvent.FRIENDS_LIST_STATE), ready = Listen(game, FBEvent.FRIENDS_LIST_READY);
				// While logged out, the list state is false and GET_FRIENDS announces nothing.
				game.Dispatch(FBEvent.GET_FRIENDS_LIST_STATE);
				game.Dispatch(FBEvent.GET_FRIENDS);
				Assert.Equal(new object[] { false }, state);
				Assert.Empty(ready);

				// The login asks only for publish_actions, so user_friends stays ungranted and the
				// friends list stays empty.
				game.Dispatch(FBEvent.LOGIN, new FacebookLoginData("publish_actions", null));
				IUser user = game.Get<IUser>();
				game.Dispatch(FBEvent.GET_GRANTED_PERMS);
				Assert.True(user.GrantPublishActions && user.GrantPublicProfile);
				Assert.False(user.GrantUserFriend);
				game.Dispatch(FBEvent.GET_FRIENDS);
				Assert.Single(ready);
				Assert.Empty(user.Friends); // user_friends not granted

				FBResult answer = null;
				// FBEvent.API forwards a Graph query and hands the answer to the caller's
				// callback.
				game.Dispatch(FBEvent.API, new FacebookApiData("200001?fields=first_name", HttpMethod.GET, r => answer = r));
				Assert.Equal("{\"id\":\"200001\",\"first_name\":\"Jade\"}", answer.Text);
				// A plain login grants user_friends, so the list state turns true and friends are
				// loaded.
				game.Dispatch(FBEvent.LOGIN);
				game.Dispatch(FBEvent.GET_FRIENDS_LIST_STATE);
				Assert.Equal(new object[] { false, true }, state);
				Assert.NotEmpty(user.Friends);
				// Before any ranking is read, each friend carries a score of 0.
				Assert.All(user.Friends, f => Assert.Equal(0, f.Obj.GetNumber("score")));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void FriendToBeatAndFriendBeatenFollowTheScores()
		{
			using (Game game = LoggedIn())
			{
				IUser user = game.Get<IUser>();
				List<object> toBeat = Listen(game, UserEvent.FRIEND_TO_BEAT), beaten = Listen(game, UserEvent.REFRESH_LAST_BEAT_FRIEND);
				game.Dispatch(UserEvent.GET_FRIEND_TO_BEAT);
				Assert.Null(toBeat.Single()); // friends' scores unknown until the friends' ranking is read
				game.Dispatch(RankingEvent.GET_FRIENDS_TOP_20);
				// With best 0 and friend scores 5, 2 and 9 read from the ranking, the friend to
				// beat is the lowest score above 0, which is 2.
				game.Dispatch(UserEvent.GET_FRIEND_TO_BEAT);
				Assert.Equal("Hugo", ((JSONObject)toBeat[1]).GetString("first_name"));
				Assert.Null(user.GetBeatFriend());

				// At 5, the friend to beat is the one with 9 and the beaten friend is the one with
				// 2. The friend with an equal 5 counts as neither.
				user.BestScore = 5;
				Assert.Equal("Léa", user.GetFriendToBeat().GetString("first_name"));
				Assert.Equal("Hugo", user.GetBeatFriend().GetString("first_name"));
				// At 9, no friend is left to beat, because the equal 9 does not count. The highest
				// score below 9, which is 5, is the beaten friend.
				user.BestScore = 9;
				Assert.Null(user.GetFriendToBeat());
				Assert.Equal("Camille", user.GetBeatFriend().GetString("first_name"));
				game.Dispatch(UserEvent.GET_LAST_BEAT_FRIEND);
				Assert.Equal("Camille", ((JSONObject)beaten.Single()).GetString("first_name"));

				// After logout there is no friend to beat, and the notify event sends no push.
				game.Dispatch(FBEvent.LOGOUT);
				Assert.Null(user.GetFriendToBeat());
				game.Dispatch(UserEvent.NOTIFY_MY_BEAT_FRIEND);
				Assert.DoesNotContain("push to", game.Output.ToString());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void SharesAskForPublishRightsOnceThenPost()
		{
			using (Game game = new Game())
			{
				IUser user = game.Get<IUser>();
				// Sharing while logged out does nothing. After login, a share with false neither
				// posts nor asks for publish_actions.
				game.Dispatch(UserEvent.SHARE_MY_SCORE);
				game.Dispatch(FBEvent.LOGIN);
				game.Dispatch(UserEvent.SHARE_MY_BEST_SCORE, false);
				Assert.DoesNotContain("Facebook post", game.Output.ToString());
				Assert.DoesNotContain("publish_actions", game.Output.ToString());

				user.BestScore = 12;
				// A share with true first asks again at login for publish_actions, then posts the
				// highscore action.
				game.Dispatch(UserEvent.SHARE_MY_BEST_SCORE, true);
				string output = game.Output.ToString();
				Assert.Contains("grants public_profile,user_friends,publish_actions", output);
				Assert.True(user.GrantPublishActions);
				Assert.Contains("Facebook post by Sam Carter: quatelio:reach highscore=http://game.example/services/facebook/action/fb_appid/418205637719264/namespace/quatelio/action/reach/object/highscore/title/" + Base64("My new highscore is 12. Can you beat it?") + "/", output);
				Assert.EndsWith("fb:explicitly_shared=true", output.Split('\n').Single(l => l.Contains(":reach")).TrimEnd());

				// The second share adds a post but no third login line, because publish rights are
				// already held.
				game.Dispatch(UserEvent.SHARE_MY_BEST_SCORE, true);
				output = game.Output.ToString();
				Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("Facebook login")));
				Assert.Equal(2, output.Split('\n').Count(l => l.Contains(":reach")));

				// Publish rights refused at the login: nothing is granted and nothing is shared.
				user.GrantPublishActions = user.AlreadyAskedPerms = false;
				// The rebound adapter refuses the login that would grant publish rights.
				game.Main.context.injectionBinder.Bind<IFacebookAdapter>().To(new ScriptedFacebook { LoginText = "{\"is_logged_in\":false}" });
				List<object> posts = Listen(game, FBEvent.OG);
				game.Dispatch(UserEvent.SHARE_MY_SCORE);
				Assert.False(user.GrantPublishActions);
				Assert.Empty(posts);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void AppRequestGoesToFriendsThenInvitableFriendsAtMostFifty()
		{
			using (Game game = new Game())
			{
				game.Dispatch(FBEvent.LOGIN, new FacebookLoginData("publish_actions", null)); // the invite asks for user_friends
				game.Dispatch(FBEvent.APP_REQUEST, new FacebookAppRequestData("Play with me", OGActionType.Send, null, null, title: "Invite"));
				// Recipients are the three friends followed by the two invitable friends.
				Assert.Contains("Facebook app request \"Invite\" to 100002, 100003, 100004, inv-1, inv-2: Play with me", game.Output.ToString());

				ScriptedFacebook facebook = new ScriptedFacebook { Friends = 50 };
				game.Main.context.injectionBinder.Bind<IFacebookAdapter>().To(facebook);
				game.Dispatch(FBEvent.APP_REQUEST, new FacebookAppRequestData("Play with me", OGActionType.Send, null, null));
				// With 50 friends, exactly 50 recipients are sent, starting with the first friend,
				// so the invitable friends are not appended.
				Assert.Equal(50, facebook.Sent.To.Length);
				Assert.Equal("f0", facebook.Sent.To[0]);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void SendBestScorePostsOnlyForALoggedInPlayer()
		{
			using (Game game = new Game())
			{
				game.Get<IUser>().BestScore = 4;
				// Logged out, SEND_BEST_SCORE makes no ranking POST.
				game.Dispatch(RankingEvent.SEND_BEST_SCORE);
				Assert.DoesNotContain(Server.BackendServer.Requests, r => r.StartsWith("POST /appcenter/ranking"));
				game.Dispatch(FBEvent.LOGIN);
				game.Get<IUser>().BestScore = 3;
				// Logged in, the current best of 3 is posted as it stands, even though it is lower
				// than the earlier 4.
				game.Dispatch(RankingEvent.SEND_BEST_SCORE);
				string post = Server.BackendServer.Requests.Single(r => r.StartsWith("POST /appcenter/ranking/POST"));
				Assert.Contains("uid=100001", post);
				Assert.Contains("score=3", post);
			}
		}

		[Fact]
		public void FriendsThenGlobalTop20AreReadNamedAndKept()
		{
			using (Game game = LoggedIn())
			{
				List<object> global = Listen(game, RankingEvent.REFRESH_GLOBAL_TOP_20), friends = Listen(game, RankingEvent.REFRESH_FRIENDS_TOP_20);
				// Counts the ranking GET requests made so far.
				Func<int> gets = () => Server.BackendServer.Requests.Count(r => r.StartsWith("GET /appcenter/ranking/GET"));
				game.Dispatch(RankingEvent.GET_FRIENDS_TOP_20);
				Dictionary<string, RankingVO> top = (Dictionary<string, RankingVO>)friends.Single();
				// The friends' ranking is keyed by uid, with the three friends first and the
				// player last, and each friend's score is written back into the user's Friends.
				Assert.Equal(new[] { "100002", "100003", "100004", "100001" }, top.Keys);
				Assert.Equal(5, game.Get<IUser>().Friends[0].Obj.GetNumber("score"));

				game.Dispatch(RankingEvent.GET_GLOBAL_TOP_20);
				top = (Dictionary<string, RankingVO>)global.Last();
				Assert.Equal(new[] { "Jade:25", "Léa:9", "Camille:5", "Hugo:2", "Louis:1" }, top.Values.Select(v => v.Name + ":" + v.Score));
				// Each entry's picture is the Graph picture URL built from its uid.
				Assert.Equal("https://graph.facebook.com/200001/picture", top["200001"].Picture);

				int before = gets();
				// Repeated requests are served from memory. No new GET is made, and the same
				// dictionary instance is dispatched again.
				game.Dispatch(RankingEvent.GET_GLOBAL_TOP_20);
				game.Dispatch(RankingEvent.GET_FRIENDS_TOP_20);
				Assert.Equal(before, gets());
				Assert.Same(top, global.Last());
				// Setting NeedGlobalReloaded forces exactly one new GET for the global top.
				game.Get<IRanking>().NeedGlobalReloaded = true;
				game.Dispatch(RankingEvent.GET_GLOBAL_TOP_20);
				Assert.Equal(before + 1, gets());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		// A Facebook account as the adapter answers it: logins answered with LoginText (an error
		// when null), user_friends granted, that many friends and two invitable friends.
		private class ScriptedFacebook : IFacebookAdapter
		{
			/// <summary>
			/// When LoginText is null, logins return the error "cancelled".
			/// </summary>
			public string LoginText;
			public int Friends;
			public FacebookAppRequestData Sent;

			public void Init(FacebookInitData data) { }
			/// <summary>
			/// The callback runs at once, inside the dispatch.
			/// </summary>
			public void Login(FacebookLoginData data) { data.Callback(new FBResult(LoginText, LoginText == null ? "cancelled" : null)); }
			public void Logout(FacebookLogoutData data) { }
			/// <summary>
			/// Records the request without calling back.
			/// </summary>
			public void AppRequest(FacebookAppRequestData data) { Sent = data; }
			public void GetDeepLink(FacebookDelegate callback) { }

			public void Api(FacebookApiData data)
			{
				// Queries containing "invitable" get two ids, i0 and i1. Other list queries get
				// Friends ids, f0 onward.
				bool invitable = data.Query.Contains("invitable");
				IEnumerable<string> ids = Enumerable.Range(0, invitable ? 2 : Friends).Select(i => "{\"id\":\"" + (invitable ? "i" : "f") + i + "\"}");
				// A permissions query is checked first and always answers with only user_friends
				// granted.
				string text = data.Query.Contains("permissions") ? "{\"data\":[{\"permission\":\"user_friends\",\"status\":\"granted\"}]}" : "{\"data\":[" + string.Join(",", ids) + "]}";
				data.Callback(new FBResult(text, null));
			}

			public string UserId { get; set; }
			public string AccessToken { get; set; }
			public bool IsLoggedIn { get; set; }
			/// <summary>
			/// Starts as initialized, so nothing has to wait for an Init answer.
			/// </summary>
			public bool IsInitialized { get; set; } = true;
		}
	}
}
