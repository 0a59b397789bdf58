// Menu screens and the game flow (issue 6), played with clicks on the screens the prefabs build.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests drive the prefab-built screens only through clicks by object name. The current screen
	/// is read from game.View, and the lower popup from game.BottomPopup.
	/// </summary>
	public class MenuTests
	{
		// A game from the start screen: Play, Add `points` times, End.
		private static void Play(Game game, int points)
		{
			game.Click("BtnPlay");
			Assert.Equal("FakeGameView", game.View);
			for (int i = 0; i < points; i++)
				game.Click("BtnAdd");
			Assert.Equal("Score: " + points, game.Label("FakeGameView(Clone)/Score"));
			game.Click("BtnEnd");
		}

		/// <summary>
		/// The trailing comma in the prefix stops a short eid from matching a longer one, so 4000
		/// does not match an event with eid 40001.
		/// </summary>
		private static bool Tracked(int eid) => Server.BackendServer.InsightsEvents.Any(e => e.StartsWith("{\"eid\":" + eid + ","));

		private static bool Shown(string path) => Player.Commands.Find(path) != null;

		/// <summary>
		/// Only the interstitial placement is counted, not the cross-promo interstitial shown at
		/// start-up.
		/// </summary>
		private static int Interstitials(Game game) => game.Output.ToString().Split('\n').Count(l => l.StartsWith("MoPub interstitial quatelio-android-phone-interstitial shown"));

		[Fact]
		public void GamesLeadToBestScoreThenEndScreenAndTheFifthBestScoreToTheRateScreen()
		{
			using (Game game = new Game())
			{
				// The first Play click leaves the splash screen for the start screen. Play then
				// uses the start screen's own Play button.
				game.Click("BtnPlay");
				Play(game, 3);
				Assert.Equal("BestScoreView", game.View);
				Assert.Equal("3", game.Label("BestScoreView(Clone)/BestScore"));
				Assert.Equal("I have just reached a new highscore in Quatelio", game.Label("OgText"));
				game.Click("BtnSkip");
				Assert.Equal("StartView", game.View);
				Assert.Equal("Beat your Bestscore:", game.Label("StartView(Clone)/Title"));
				Assert.Equal("3", game.Label("StartView(Clone)/BestScore"));

				// Scores 1, 2 and 0 don't beat 3, so each of these games ends on EndView instead
				// of the best score screen.
				Play(game, 1);
				Assert.Equal("EndView", game.View);
				Assert.Equal("1", game.Label("EndView(Clone)/Score"));
				game.Click("BtnContinue");
				Assert.Equal("StartView", game.View);
				Play(game, 2);
				game.Click("BtnContinue");
				Play(game, 0);
				game.Click("BtnContinue");
				Assert.Equal("StartView", game.View);

				// This is the fifth game and a new best score, so skipping leads to the rate
				// screen instead of the start screen.
				Play(game, 4);
				Assert.Equal("4", game.Label("BestScoreView(Clone)/BestScore"));
				game.Click("BtnSkip");
				Assert.Equal("NotationView", game.View);
				Assert.Equal(4, game.Get<IUser>().BestScore);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void FxCheckBoxTogglesSoundAndSurvivesRestart()
		{
			using (Game game = new Game())
			{
				game.Click("BtnParameters");
				Assert.Equal("ParametersView", game.View);
				Assert.True(Shown("CheckFX/LabelON"));
				game.Click("CheckFX/Background");
				Assert.True(Shown("CheckFX/LabelOFF"));
				Assert.Equal(0f, PlayerPrefs.GetFloat("FX"));
				Assert.Equal(0f, AudioListener.volume);

				// The volume is set back to 1 before Restart, so the 0 that follows proves
				// start-up reapplied the saved FX preference.
				AudioListener.volume = 1;
				game.Restart();
				Assert.Equal(0f, AudioListener.volume);
				game.Click("BtnParameters");
				Assert.True(Shown("CheckFX/LabelOFF"));
				game.Click("CheckFX/Background");
				Assert.True(Shown("CheckFX/LabelON"));
				Assert.Equal(1f, PlayerPrefs.GetFloat("FX"));
				Assert.Equal(1f, AudioListener.volume);
			}
		}

		[Fact]
		public void SplashParametersButtonTakesPressedAndNormalTints()
		{
			using (Game game = new Game())
			{
				UISprite sprite = Player.Commands.Find("BtnParameters").GetComponent<UISprite>();
				Assert.Equal(NavigationConfig.Instance.ParamsbuttonColor, sprite.color);
				// OnPress is sent directly to the sprite, so the tint changes without any real
				// input.
				sprite.gameObject.SendMessage("OnPress", true);
				Assert.Equal(NavigationConfig.Instance.ParamsbuttonPressedColor, sprite.color);
				sprite.gameObject.SendMessage("OnPress", false);
				Assert.Equal(NavigationConfig.Instance.ParamsbuttonColor, sprite.color);
			}
		}

		[Fact]
		public void StartScreenShowsTheSavedBestScoreAndTracksWhichStart()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				Assert.Equal("0", game.Label("StartView(Clone)/BestScore"));
				Assert.True(Tracked(Metric.FIRST_START));
				Play(game, 2);

				game.Restart();
				// Events are cleared after Restart, so the assertions only see what the
				// start-screen click tracks.
				Server.BackendServer.InsightsEvents.Clear();
				game.Click("BtnPlay");
				Assert.Equal("Beat your Bestscore:", game.Label("StartView(Clone)/Title"));
				Assert.Equal("2", game.Label("StartView(Clone)/BestScore"));
				// With a saved best score the start screen tracks NEW_BEST_SCORE instead of
				// FIRST_START.
				Assert.True(Tracked(Metric.NEW_BEST_SCORE));
				Assert.False(Tracked(Metric.FIRST_START));
			}
		}

		[Fact]
		public void StartGameTracksAndShowsAnInterstitialEveryCountPartsToShowInterGames()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				Play(game, 1);
				Assert.True(Tracked(30001));
				Assert.False(Tracked(45000));
				game.Click("BtnSkip");
				for (int i = 0; i < 2; i++)
				{
					Play(game, 0);
					game.Click("BtnContinue");
				}
				// Three games give no interstitial yet. The fourth game's end shows the first one
				// and tracks eid 45000.
				Assert.Equal(0, Interstitials(game));
				Play(game, 0);
				Assert.Equal(1, Interstitials(game));
				Assert.True(Tracked(45000));
				game.Click("BtnContinue");
				for (int i = 0; i < 2; i++)
				{
					Play(game, 0);
					game.Click("BtnContinue");
				}
				Assert.Equal(1, Interstitials(game));
				Play(game, 0);
				// The second interstitial comes three games after the first, at the seventh game.
				Assert.Equal(2, Interstitials(game));
			}
		}

		[Fact]
		public void EndOfGameCountsSavesTheBestScoreAndSendsItWhenLoggedIn()
		{
			using (Game game = new Game())
			{
				IUser user = game.Get<IUser>();
				game.Click("BtnPlay");
				Play(game, 2);
				// A single game that sets a best score leaves both counters at 1. Without a login
				// no ranking POST is sent.
				Assert.Equal(1, user.NotationCount);
				Assert.Equal(1, user.InterParts);
				Assert.DoesNotContain(Server.BackendServer.Requests, r => r.StartsWith("POST /appcenter/ranking"));
				game.Click("BtnSkip");

				Play(game, 1);
				Assert.Equal("EndView", game.View);
				// The tuple compares all three values in one assertion: last score 1, best score
				// still 2, and 2 games counted for rating.
				Assert.Equal((1, 2, 2), (user.LastScore, user.BestScore, user.NotationCount));
				Assert.True(Branono.ServiceLocator.Instance.MoPub.InterstitialReady);
				Assert.True(Tracked(50000));

				// Logged in, the friends list not read yet: a best score still shows its screen.
				game.Click("BtnContinue");
				// Fbuid is set directly, so the friends list is never loaded, yet a best score
				// still leads to its own screen.
				user.Fbuid = "100001";
				Play(game, 3);
				Assert.Equal("BestScoreView", game.View);
			}
		}

		[Fact]
		public void EndScreenContinueSharesTheScoreWhenLoggedInAndReturnsToStart()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				game.Click("BtnFbLogin");
				Play(game, 1);
				game.Click("BtnSkip");
				Play(game, 0);
				Assert.Equal("EndView", game.View);
				Assert.Equal("0", game.Label("EndView(Clone)/Score"));
				game.Click("BtnContinue");
				Assert.Equal("StartView", game.View);
				string output = game.Output.ToString();
				// The last Facebook login line must ask for publish_actions, showing that publish
				// rights were requested before the post.
				Assert.Contains("publish_actions", output.Split('\n').Last(l => l.StartsWith("Facebook login")));
				Assert.Contains("Facebook post by Sam Carter: quatelio:set", output);
			}
		}

		[Fact]
		public void BestScoreShareAsksForPublishRightsThenPostsAndReturnsToStart()
		{
			using (Game game = new Game())
			{
				game.Click("BtnPlay");
				game.Click("BtnFbLogin");
				Play(game, 1);
				Assert.Equal("BestScoreView", game.View);
				game.Click("BtnShare");
				Assert.Equal("StartView", game.View);
				string output = game.Output.ToString();
				Assert.Contains("publish_actions", output.Split('\n').Last(l => l.StartsWith("Facebook login")));
				Assert.Contains("Facebook post by Sam Carter: quatelio:reach", output);
				// The TalkOg enum value is cast to its int, which is the eid tracked after
				// sharing.
				Assert.True(Tracked((int)Branono.InsightsConnectionBlock.Talk.TalkOg));
			}
		}

		[Fact]
		public void RateScreenRatesOnceAndItsOtherButtonReturnsToStart()
		{
			using (Game game = new Game())
			{
				IUser user = game.Get<IUser>();
				// With NotationCount at 4, the next game that sets a best score reaches the rate
				// screen, and reaching it resets the count to 0.
				user.NotationCount = 4;
				game.Click("BtnPlay");
				Play(game, 1);
				game.Click("BtnSkip");
				Assert.Equal("NotationView", game.View);
				Assert.Equal(0, user.NotationCount);
				game.Click("BtnRate");
				Assert.Contains("store page: rate the app", game.Output.ToString());
				Assert.True(Tracked(180001));
				game.Click("BtnLater");
				Assert.Equal("StartView", game.View);

				game.Restart();
				user = game.Get<IUser>();
				// The rating survives Restart, so later games skip the rate screen even when the
				// count and best score allow it.
				Assert.True(user.AlreadyRate);
				user.NotationCount = 4;
				game.Click("BtnPlay");
				Play(game, 2);
				game.Click("BtnSkip");
				Assert.Equal("StartView", game.View);
			}
		}

		[Fact]
		public void RateScreenWaitsForAGameEndingOnTheBestScore()
		{
			using (Game game = new Game())
			{
				IUser user = game.Get<IUser>();
				game.Click("BtnPlay");
				Play(game, 2);
				game.Click("BtnSkip");
				// The count is raised only after the first game. A non-best game then brings it to
				// 5 without opening the rate screen.
				user.NotationCount = 4;
				Play(game, 1);
				game.Click("BtnContinue");
				Assert.Equal("StartView", game.View);
				Assert.Equal(5, user.NotationCount);
			}
		}

		[Fact]
		public void ParametersAccountBoxLogsInAndOutPagesOpenAndBackReturnsToSplash()
		{
			using (Game game = new Game())
			{
				game.Click("BtnParameters");
				Assert.True(Shown("CheckAccount/LabelOFF"));
				// Clicking the account check box while logged out logs in, and the box shows ON
				// when the screen is opened again.
				game.Click("CheckAccount/Background");
				Assert.Equal("100001", game.Get<IUser>().Fbuid);
				game.Click("BtnBack");
				Assert.Equal("SplashView", game.View);
				game.Click("BtnParameters");
				Assert.True(Shown("CheckAccount/LabelON"));

				game.Click("BtnFacebook");
				game.Click("BtnTwitter");
				Assert.Contains("https://www.facebook.com/quatelio", game.Output.ToString());
				Assert.Contains("https://twitter.com/quatelio", game.Output.ToString());
				// Opening each social page tracks its own eid, 40020 or 40021.
				Assert.True(Tracked(40020) && Tracked(40021));
			}
		}

		[Fact]
		public void BottomPopupIsTheConnectPopupOrTheRankingOnMenuScreensOnly()
		{
			using (Game game = new Game())
			{
				Assert.Null(game.BottomPopup);
				game.Click("BtnParameters");
				Assert.Null(game.BottomPopup);
				game.Click("BtnBack");
				game.Click("BtnPlay");
				// The connect popup shows on the start and end screens. After a login it is
				// replaced by the ranking, and it is absent on the splash, parameters and game
				// screens.
				Assert.Equal("FacebookConnect", game.BottomPopup);
				game.Click("BtnPlay");
				Assert.Null(game.BottomPopup);
				game.Click("BtnEnd");
				Assert.Equal("EndView", game.View);
				Assert.Equal("FacebookConnect", game.BottomPopup);
				game.Click("BtnFbLogin");
				Assert.Equal("RankingView", game.BottomPopup);
				game.Click("BtnContinue");
				Assert.Equal("RankingView", game.BottomPopup);
				Play(game, 1);
				Assert.Equal("BestScoreView", game.View);
				Assert.Equal("RankingView", game.BottomPopup);
				game.Click("BtnHome");
				Assert.Null(game.BottomPopup);
			}
		}

		[Fact]
		public void NavigationHelpersColourTheirWidgetsFromTheConfig()
		{
			using (Game game = new Game())
			{
				NavigationConfig config = NavigationConfig.Instance;
				Color labelColor = config.ButtonsLabelColor;
				// Red differs from the widget's default white, so the assertion proves the helper
				// applied the config color. The original color is put back at the end of the test.
				config.ButtonsLabelColor = new Color(1, 0, 0, 1); // not the widget's default white
				game.Click("BtnPlay");
				Assert.Equal(config.PopupColor, Player.Commands.Find("StartView(Clone)").GetComponent<UISprite>().color);
				Assert.Equal(config.TitleColor, Player.Commands.Find("StartView(Clone)/Title").GetComponent<UILabel>().color);
				Assert.Equal(config.ScoreColor, Player.Commands.Find("StartView(Clone)/BestScore").GetComponent<UILabel>().color);
				Assert.Equal(config.ButtonsLabelColor, Player.Commands.Find("BtnPlay/Label").GetComponent<UILabel>().color);
				GameObject background = Player.Commands.Find("BtnPlay/Background");
				Assert.Equal(config.ButtonsNormalColor, background.GetComponent<UISprite>().color);
				// Pressed, hover and normal tints are checked by sending the messages directly to
				// the widgets.
				background.SendMessage("OnPress", true);
				Assert.Equal(config.ButtonsPressedColor, background.GetComponent<UISprite>().color);
				Assert.Equal(config.PopupColor, Player.Commands.Find("BottomPopup/Background").GetComponent<UISprite>().color);
				GameObject facebook = Player.Commands.Find("BtnFbLogin");
				facebook.SendMessage("OnHover", true);
				Assert.Equal(config.FacebookHoverColor, facebook.GetComponent<UISprite>().color);
				facebook.SendMessage("OnHover", false);
				Assert.Equal(config.FacebookNormalColor, facebook.GetComponent<UISprite>().color);
				config.ButtonsLabelColor = labelColor;
			}
		}
	}
}
