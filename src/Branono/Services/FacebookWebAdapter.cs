/*
 * Web build adapter that calls JavaScript functions on the hosting page through
 * Application.ExternalCall, passing the GameObject name and the callback method name for the
 * reply. Each request's data object is stored under a new numeric id that is sent along with the
 * call. The reply is expected to carry that id as facebookDataId, so GetFacebookData and
 * RemoveFacebookData can find and drop the data. ComponentGameObject must hold a GameObject before
 * any call, or reading its name throws.
 */
using Facebook;
using Boomlagoon.JSON;
using UnityEngine;
using System.Collections.Generic;

namespace Branono.Services
{
	public class FacebookWebAdapter : IFacebookAdapter
	{

		/// <summary>
		/// Request data waiting for a reply, keyed by the id string sent to the page.
		/// </summary>
		Dictionary<string, IFacebookData> facebookDatas = new Dictionary<string, IFacebookData>();
		private int currentFacebookDataId;
		
		#region Constructors
		public FacebookWebAdapter()
		{
			Debug.Log("Facebook created with FacebookWebAdapter.");
			IsInitialized = false;
		}
		#endregion

		/// <summary>
		/// Ids count up from 0 as strings, such as "0" and "1". A null data still consumes an id
		/// but stores nothing, so its reply finds no data.
		/// </summary>
		private string AddFacebookData(IFacebookData data)
		{
			string id;
			id = (currentFacebookDataId++).ToString();
			
			if(data != null)
			{
				facebookDatas.Add(id, data);
			}
			return id;
		}
		
		#region IFacebookAdapter

		public void Init(FacebookInitData data)
		{
			Application.ExternalCall(
				"facebook.init",
				FBSettings.AppId, 
				(this.ComponentGameObject as GameObject).name, 
				"InitCallback",
				AddFacebookData(data)
			);
		}
		
		public void Login(FacebookLoginData data)
		{
			Application.ExternalCall(
				"facebook.login",
				data.Scope, 
				(this.ComponentGameObject as GameObject).name, 
				"LoginCallback",
				AddFacebookData(data)
			);
		}
		
		public void Logout(FacebookLogoutData data)
		{
			Application.ExternalCall(
				"facebook.logout",
				(this.ComponentGameObject as GameObject).name, 
				"LogoutCallback",
				AddFacebookData(data)
			);
		}
		
		public void Api(FacebookApiData data)
		{
			Application.ExternalCall(
				"facebook.api",
				data.Query,
				(data.Method == Facebook.HttpMethod.GET) ? "GET" : "POST",
				data.FormDataJson.ToString(),
				(this.ComponentGameObject as GameObject).name, 
				"ApiCallback",
				AddFacebookData(data)
			);
		}
		
		public void Share()
		{

		}
		
		public void AppRequest(FacebookAppRequestData data)
		{
			JSONObject parameters = new JSONObject();
			parameters["method"] = "apprequests";
			parameters["message"] = data.Message;
			parameters["title"] = data.Title;

			// Recipients are joined with commas; for example, {"1","2"} becomes "1,2". An empty or
			// null list leaves out the key.
			if(data.To != null && data.To.Length > 0)
			{
				parameters["to"] = string.Join(",",data.To);
			}

			if(data.ActionType != null && data.ObjectId != null)
			{
				if(data.ActionType == OGActionType.AskFor)
				{
					parameters["action_type"] = "askfor";
				}
				else if(data.ActionType == OGActionType.Send)
				{
					parameters["action_type"] = "send";
				}

				parameters["object_id"] = data.ObjectId;
			}
			
			Application.ExternalCall(
				"facebook.ui",
				parameters.ToString(),
				(this.ComponentGameObject as GameObject).name, 
				"AppRequestCallback",
				AddFacebookData(data)
			);
		}
		
		public void GetDeepLink(FacebookDelegate callback)
		{
		}

		public string UserId { get; set; }
		public string AccessToken { get; set; }
		public bool IsLoggedIn { get; set; }
		public bool IsInitialized { get; set; }

		public string Name { get; set; }
		public object ComponentGameObject { get; set; }
		#endregion

		/// <summary>
		/// Returns null when the reply has no id, the id is unknown, or the stored object is of
		/// another type. The entry is not removed here.
		/// </summary>
		public T GetFacebookData<T>(JSONObject jsonResponse) where T : class, IFacebookData
		{
			IFacebookData data = null;
			
			if(jsonResponse != null)
			{
				if(jsonResponse.ContainsKey("facebookDataId"))
				{
					string facebookDataId = jsonResponse["facebookDataId"].Str;

					if(facebookDatas.ContainsKey(facebookDataId))
					{
						facebookDatas.TryGetValue(facebookDataId, out data);
					}
				}
			}
			
			return data as T;
		}
		
		public void RemoveFacebookData(JSONObject jsonResponse)
		{
			if(jsonResponse != null)
			{
				if(jsonResponse.ContainsKey("facebookDataId"))
				{
					string facebookDataId = jsonResponse["facebookDataId"].Str;
					
					if(facebookDatas.ContainsKey(facebookDataId))
					{
						facebookDatas.Remove(facebookDataId);
					}
				}
			}
		}
	}

}
