/*
 * Implements the Facebook adapter on mobile by forwarding each request straight to the Facebook
 * SDK's static FB calls. Login state is read live from the SDK rather than stored here.
 */
using Facebook;
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono.Services
{
	public class FacebookMobileAdapter : IFacebookAdapter
	{

		#region Constructors
			public FacebookMobileAdapter()
			{
				Debug.Log("Facebook created with FacebookMobileAdapter.");
		}
		#endregion

		#region IFacebookAdapter

		public void Init(FacebookInitData data)
		{
			FB.Init(data.OnInitComplete, null, null);
			IsInitialized = true;
		}
		
		public void Login(FacebookLoginData data)
		{
			FB.Login(data.Scope, data.Callback);
		}
		
		/// <summary>
		/// There is no SDK callback for logout here. The caller's callback, if any, runs right
		/// after FB.Logout returns.
		/// </summary>
		public void Logout(FacebookLogoutData data = null)
		{
			FB.Logout();

			if(data!=null)
			{
				if(data.Callback!=null)
				{
					data.Callback();
				}
			}
		}
		
		public void Api(FacebookApiData data)
		{
			FB.API(data.Query, data.Method, data.Callback, data.FormData);
		}
		
		public void Share()
		{

		}
		
		public void AppRequest(FacebookAppRequestData data)
		{
			FB.AppRequest(data.Message, data.To, data.Filters, data.ExcludeIds, data.MaxRecipients, data.Data, data.Title, data.Callback);
		}
		
		public void GetDeepLink(FacebookDelegate callback)
		{
			FB.GetDeepLink(callback);
		}
		
		/// <summary>
		/// The setters are empty, so assigning these four properties has no effect; their values
		/// always come from FB.
		/// </summary>
		public string UserId { get { return FB.UserId; } set { } }
		public string AccessToken { get { return FB.AccessToken; } set { } }
		public bool IsLoggedIn { get { return FB.IsLoggedIn; } set { } }
		public bool IsInitialized { get { return FB.IsInitialized; } set { } }

		public string Name { get; set; }
		public object ComponentGameObject { get; set; }
		#endregion
	}

}
