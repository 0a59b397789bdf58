/*
 * Request data objects for the Facebook adapters: each carries the arguments of one call plus the
 * caller's callback, and the web adapter keeps them by id until the reply arrives. FacebookApiData
 * converts its form data to and from JSON for the web path. FacebookOpenGraphData builds an Open
 * Graph action post whose object is a URL with its parameters encoded as path segments.
 */
using System;
using UnityEngine;
using Facebook;
using Boomlagoon.JSON;
using System.Collections.Generic;
using System.Text;

namespace Branono.Services
{
	
	public class FacebookInitData : IFacebookData
	{
		protected InitDelegate onInitComplete;
		
		public InitDelegate OnInitComplete { get { return this.onInitComplete; } set { this.onInitComplete = value; } }
		
		public FacebookInitData () 
		{
		}
		
		public FacebookInitData (InitDelegate initComplete) 
		{
			OnInitComplete = initComplete;
		}
	}

	public class FacebookLoginData : IFacebookData
	{
		protected string scope;
		protected FacebookDelegate callback;
		
		public string Scope { get { return this.scope; } set { this.scope = value; } }
		public FacebookDelegate Callback { get { return this.callback; } set { this.callback = value; } }
		
		public FacebookLoginData () 
		{
		}
		
		public FacebookLoginData (string scope, FacebookDelegate callback) 
		{
			Scope = scope;
			Callback = callback;
		}
	}

	public class FacebookLogoutData : IFacebookData
	{
		/// <summary>
		/// The callback can be set only through the constructor.
		/// </summary>
		public LogoutDelegate Callback { get; private set; }
			
		public FacebookLogoutData(LogoutDelegate callback) 
		{
			Callback = callback;
		}
	}

	public class FacebookApiData : IFacebookData
	{

		/// <summary>
		/// Lets FacebookOpenGraphData fill the properties itself instead of going through the
		/// public constructor.
		/// </summary>
		protected FacebookApiData()
		{
			
		}
		
		public FacebookApiData(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string,string> formData = null)
		{
			Query = query;
			Method = method;
			Callback = callback;
			FormData = formData;
		}
		
		public string Query { get; set; }
		public Facebook.HttpMethod Method { get; set; }
		public FacebookDelegate Callback { get; set; }
		public Dictionary<string,string> FormData { get; set; }
		
		/// <summary>
		/// Each get builds a new object, so changes to the returned JSON do not reach FormData. A
		/// null FormData gives an empty object.
		/// </summary>
		public JSONObject FormDataJson
		{
			get
			{
				JSONObject json = new JSONObject();
				
				if(FormData == null)
				{
					return json;
				}
				
				foreach(KeyValuePair<string,string> pair in FormData)
				{
					json[pair.Key] = pair.Value;
				}
				
				return json;
			}
			// A null value leaves FormData untouched. Otherwise FormData is cleared and refilled
			// from the JSON, so all existing entries are replaced.
			set
			{
				if(value == null)
				{
					return;
				}

				if(FormData == null)
				{
					FormData = new Dictionary<string, string>();
				}

				FormData.Clear();

				foreach(KeyValuePair<string,JSONValue> pair in value)
				{
					FormData.Add(pair.Key, pair.Value.Str);
				}
			}
		}
	}

	public class FacebookOpenGraphData : FacebookApiData
	{

		public FacebookOpenGraphData(
			string title,
			string description,
			string image,
			string link,
			string fbid,
			string fbAppId,
			string fbAppNamespace,
			string ogAction,
			string ogObject,
			string locale,
			bool isExplicit,
			string friendFbid,
			FacebookDelegate callback)
		{
			
			// Base64 output can contain '/', which would split a path segment in the URL built
			// below, so it is swapped for '-', while '+' and '=' are left as they are. For
			// example, the bytes of "hi?" encode to "aGk/" and become "aGk-". A null title,
			// description, image or link makes GetBytes throw.
			string title64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(title)).Replace('/','-');
			string description64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(description)).Replace('/','-');
			string image64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(image)).Replace('/','-');
			string link64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(link)).Replace('/','-');


			// The Graph path is /me/ followed by namespace:action. For example, namespace game and
			// action send give /me/game:send.
			Query = "/me/" + fbAppNamespace + ":" + ogAction;
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			parameters.Add("fb_appid", fbAppId);
			parameters.Add("namespace", fbAppNamespace);
			parameters.Add("action", ogAction);
			parameters.Add("object", ogObject);
			parameters.Add("title", title64);
			parameters.Add("desc", description64);
			parameters.Add("link", link64);
			parameters.Add("img", image64);
			parameters.Add("locale", locale);

			// With a friend id, three more segments carry that id, and the post also gets
			// fb:profile_id below.
			if(friendFbid != null)
			{
				parameters.Add("profile_id", friendFbid);
				parameters.Add("lastname", friendFbid);
				parameters.Add("firstname", friendFbid);
			}
			
			string url = "http://game.example/services/facebook/action";

			// Each pair appends two segments; for example, action send adds /action/send. Values
			// are not escaped, so only the Base64 fields have their '/' replaced.
			foreach(KeyValuePair<string, string> pair in parameters)
			{
				url += "/" + pair.Key + "/" + pair.Value;
			}

			Debug.Log(url);
			
			FormData = new Dictionary<string, string>();
			// The Open Graph object is posted with its own type name as the key and the built URL
			// as the value.
			FormData.Add(ogObject, url);
			
			if(isExplicit)
			{
				FormData.Add("fb:explicitly_shared", "true");
			}
			
			if(friendFbid!=null)
			{
				FormData.Add("fb:profile_id", friendFbid);
			}
			
			Callback = callback;
			Method = Facebook.HttpMethod.POST;
		}
	}

	public class FacebookAppRequestData : IFacebookData
	{
		public string Message { get; set; }
		/// <summary>
		///   IDs or usernames of the intended recipients.
		/// </summary>
		public string[] To { get; set; }     
		/// <summary>
		///   Filters to restrict to apps using Canvas Pages with different fan page preferences.
		/// </summary>
		public List<object> Filters { get; set; }
		/// <summary>
		///   IDs or usernames of recipients who should not be able to choose.
		/// </summary>
		public string[] ExcludeIds { get; set; }
		/// <summary>
		///   Maximum number of recipients a user can select when multiple selection is allowed.
		/// </summary>
		public int? MaxRecipients { get; set; }
		/// <summary>
		///   Additional data you may want to store for tracking.
		/// </summary>
		public string Data { get; set; }
		/// <summary>
		///   Title of the dialog.
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		///   Callback of the request.
		/// </summary>
		public FacebookDelegate Callback { get; set; }
		/// <summary>
		/// Type of action.
		/// </summary>
		public OGActionType ActionType { get; set; }
		/// <summary>
		/// ObjectId to use.
		/// </summary>
		public string ObjectId { get; set; }

		/// <summary>
		/// Optional text arguments default to empty strings, while the list and count arguments
		/// default to null.
		/// </summary>
		public FacebookAppRequestData(string message, OGActionType actionType, string objectId, string[] to, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", 
			string title = "", FacebookDelegate callback = null)
		{
			Message = message;
			ActionType = actionType;
			ObjectId = objectId;
			To = to;
			Filters = filters;
			ExcludeIds = excludeIds;
			MaxRecipients = maxRecipients;
			Data = data;
			Title = title;
			Callback = callback;
		}

		
	}


}
