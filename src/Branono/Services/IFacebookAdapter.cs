/*
 * A Facebook wrapper: start-up, login and logout, Graph API calls, app requests and deep links,
 * with the session's state. The mobile adapter calls the SDK, the web adapter the page's script,
 * and FacebookService forwards to either.
 */
namespace Branono.Services
{
	public interface IFacebookAdapter
	{
		void Init(FacebookInitData data);
		void Login(FacebookLoginData data);
		void Logout(FacebookLogoutData data);
		void Api(FacebookApiData data);
		void AppRequest(FacebookAppRequestData data);
		void GetDeepLink(FacebookDelegate callback);

		string UserId { get; set; }
		string AccessToken { get; set; }
		bool IsLoggedIn { get; set; }
		bool IsInitialized { get; set; }
	}
}
