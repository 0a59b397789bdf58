/*
 * Unity component that stands in front of a Facebook adapter: every interface call and property is
 * passed to the adapter created in Awake. The private callbacks take JSON replies and look up the
 * request data stored under the reply's facebookDataId. Each callback then removes that data,
 * updates login state where relevant and runs the caller's callback.
 */
using Facebook;
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono.Services
{
	public class FacebookService : MonoBehaviour, IFacebookAdapter
	{

		protected IFacebookAdapter facebook;
		
        public FacebookService ()
        {
        }
		
        /// <summary>
        /// Awake runs when Unity creates the component. The facebook field is null until then, so
        /// any earlier call or property access throws.
        /// </summary>
        void Awake()
        {
            facebook = new FacebookMobileAdapter();
		}
		
		#region IFacebookAdapter

		public void Init(FacebookInitData data)
		{
			facebook.Init(data);
		}
		
		public void Login(FacebookLoginData data)
		{
			facebook.Login(data);
		}
		
		public void Logout(FacebookLogoutData data)
		{
			facebook.Logout(data);
		}
		
		public void Api(FacebookApiData data)
		{
			facebook.Api(data);
		}
		
		public void Share()
		{

		}
		
		public void AppRequest(FacebookAppRequestData data)
		{
			facebook.AppRequest(data);
		}
		
		public void GetDeepLink(FacebookDelegate callback)
		{
			facebook.GetDeepLink(callback);
		}

		public string UserId { get { return facebook.UserId; } set { facebook.UserId = value; } }
		public string AccessToken { get { return facebook.AccessToken; } set { facebook.AccessToken = value; } }
		public bool IsLoggedIn { get { return facebook.IsLoggedIn; } set { facebook.IsLoggedIn = value; } }
		public bool IsInitialized { get { return facebook.IsInitialized; } set { facebook.IsInitialized = value; } }

		public string Name { get; set; }
		public object ComponentGameObject { get; set; }
		#endregion
		
		#region Callbacks
		private void InitCallback(string response)
		{
			JSONObject jsonResponse = JSONObject.Parse(response);
			FacebookInitData data = (facebook as FacebookWebAdapter).GetFacebookData<FacebookInitData>(jsonResponse);
			
			// Marked initialized before the caller's callback runs, so the callback already sees
			// IsInitialized as true.
			facebook.IsInitialized = true;
			
			(facebook as FacebookWebAdapter).RemoveFacebookData(jsonResponse);

			if(data != null)
			{
				if(data.OnInitComplete != null)
				{
					data.OnInitComplete();
				}
			}
		}
		
		private void LoginCallback(string response)
		{
			Debug.Log("FB Login Callback Response : " + response);
			JSONObject jsonResponse = JSONObject.Parse(response);
			FacebookLoginData data = (facebook as FacebookWebAdapter).GetFacebookData<FacebookLoginData>(jsonResponse);
			
			(facebook as FacebookWebAdapter).RemoveFacebookData(jsonResponse);

			// Only the statuses connected and not_authorized change the stored login state. Any
			// other status, or a reply without a response object, leaves the previous values in
			// place.
			if(jsonResponse.ContainsKey("response"))
			{
				JSONObject r = jsonResponse.GetObject("response");
				string status = r.GetString("status");

				if(status == "connected")
				{
					Debug.Log("connected");
					IsLoggedIn = true;
					
					// For a connected reply, the token and user id come from
					// response.authResponse.accessToken and response.authResponse.userID.
					JSONObject authResponse = r.GetObject("authResponse");
					AccessToken = authResponse.GetString("accessToken");
					UserId = authResponse.GetString("userID");
				}
				else if(status == "not_authorized")
				{
					Debug.Log("not_authorized");
					IsLoggedIn = false;
					AccessToken = null;
					UserId = null;
				}
			}

			if(data != null)
			{
				if(data.Callback != null)
				{
					// The caller gets the login state rebuilt as JSON with the keys is_logged_in,
					// user_id and access_token, rather than the raw reply.
					JSONObject loginResultJson = new JSONObject();
					loginResultJson["is_logged_in"] = IsLoggedIn;
					loginResultJson["user_id"] = UserId;
					loginResultJson["access_token"] = AccessToken;
					
					data.Callback(new FBResult(loginResultJson.ToString(),null));
				}
			}
		}
		
		private void LogoutCallback(string response)
		{
			// State is cleared before the reply is parsed, so the user counts as logged out
			// whatever the reply contains.
			IsLoggedIn = false;
			AccessToken = null;
			UserId = null;

			JSONObject jsonResponse = JSONObject.Parse(response);
			FacebookLogoutData data = (facebook as FacebookWebAdapter).GetFacebookData<FacebookLogoutData>(jsonResponse);
			
			(facebook as FacebookWebAdapter).RemoveFacebookData(jsonResponse);
			
			if(data != null)
			{
				if(data.Callback != null)
				{
					data.Callback();
				}
			}
		}
		
		private void ApiCallback(string response)
		{
			JSONObject jsonResponse = JSONObject.Parse(response);
			FacebookApiData data = (facebook as FacebookWebAdapter).GetFacebookData<FacebookApiData>(jsonResponse);
			
			(facebook as FacebookWebAdapter).RemoveFacebookData(jsonResponse);
			
			string responseText = null;
			string error = null;

			// Without a response object, both text and error stay null. With one, error is its
			// error field and the text is the whole object serialized.
			if(jsonResponse.ContainsKey("response"))
			{
				JSONObject r = jsonResponse.GetObject("response");

				if(r != null)
				{
					error = r.GetString("error");
					responseText = r.ToString();
				}
			}

			if(data != null)
			{   
				if(data.Callback != null)
				{
					data.Callback(new FBResult(responseText, error));
				}
			}
		}
		
		#endregion

	}

}
