/*
 * Boots a game against the test backend, checks the splash screen, remote config values and
 * backend calls, then clicks through play and login, and restarts with the config request failing.
 */
using System.Linq;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void BootShowsSplashAppliesRemoteConfigAndReachesTheBackend()
		{
			using (Game game = new Game(boot: false))
			{
				// Clearing both settings first shows that the values asserted after boot come from
				// the remote config.
				NavigationConfig.Instance.FacebookNamespace = NavigationConfig.Instance.IosAppID = null;
				game.Boot();
				Assert.Equal("SplashView", game.View);
				Assert.Equal("Quatelio", game.Label("SplashView(Clone)/Title"));
				Assert.Null(game.BottomPopup);
				Assert.Equal("quatelio", NavigationConfig.Instance.FacebookNamespace);
				Assert.Equal("900000001", NavigationConfig.Instance.IosAppID);
				Assert.Contains(Server.BackendServer.Requests, r => r.StartsWith("GET /appcenter/config/GET"));
				Assert.Contains(Server.BackendServer.Requests, r => r.StartsWith("POST /insights"));

				game.Click("BtnPlay");
				Assert.Equal("StartView", game.View);
				Assert.Equal("Set a new score", game.Label("Title"));
				Assert.Equal("FacebookConnect", game.BottomPopup);

				game.Click("BtnFbLogin");
				Assert.Equal("RankingView", game.BottomPopup);
				Assert.Contains(Server.BackendServer.Requests, r => r.StartsWith("GET /appcenter/ranking/GET"));
				Assert.Empty(UnityEngine.EngineHost.Exceptions);

				// The config request fails: the game starts on its own settings all the same.
				game.Output.GetStringBuilder().Clear();
				NavigationConfig.Instance.IosAppID = null;
				// Game.FreePort supplies the port for the config URL, so the config request made
				// on restart fails.
				Config.Instance.AppCenterUrl = "127.0.0.1:" + Game.FreePort();
				game.Restart();
				Assert.Contains("MoPub banner quatelio-android-phone-banner at BottomCenter", game.Output.ToString());
				// The banner still loads, and the user id comes back from the social login
				// session.
				Assert.Equal("100001", game.Get<IUser>().Fbuid); // Facebook started, its session back
			}
		}
	}
}
