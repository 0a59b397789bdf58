/*
 * Sends signed REST calls to the AppCenter backend for one resource type at a time. Each public
 * verb builds an HttpRequest through buildRequest and sets Authorization from Hmac.Get256 over the
 * body text and privateKey. It then adjusts the URL and hands the request to a new mobile loader
 * bound to this component's GameObject. Results arrive later through the IHttpServiceDelegate the
 * caller passes in, not through return values.
 */
using System;

using Branono;
using Branono.Services;

using Boomlagoon.JSON;

using UnityEngine;


namespace Branono
{
    public class AppCenterService : MonoBehaviour
    {
        public static string APPCENTER_REST_URI = "appcenter/";
        public static string privateKey = "YOUR_APPCENTER_PRIVATE_KEY";

        /// <summary>
        /// Throws when the component is constructed if privateKey has been set to the empty string.
        /// </summary>
        public AppCenterService () : base()
        {
            if (privateKey == string.Empty)
            {
                throw new NullReferenceException("The private key of the AppCenter should not be empty.");
            }
        }

        public void Get (
			IHttpServiceDelegate httpDelegate, 
			string resourceType, 
			string searchKey = "", 
			string withValue = "")
		{
			HttpRequest request = buildRequest("GET", resourceType);
			// GET sends no body, so the signature covers the empty string.
			request.Authorization = Hmac.Get256(string.Empty, privateKey);

			// The query is added only when both values are given: searchKey "name" with withValue
			// "bob" gives a URL ending in "?search=bob&in=name".
			if (searchKey != string.Empty && withValue != string.Empty)
			{
				request.Url += "?search=" + withValue + "&in=" + searchKey;
			}

			buildRequestLoader(request, httpDelegate);
        }

        public void Post(
			IHttpServiceDelegate httpDelegate, 
			string resourceType, 
			AppCenterVariables variables)
        {
			HttpRequest request = buildRequest("POST", resourceType);
			// The signature covers the JSON text of variables, including its "ts" entry. The same
			// entries are sent as a flat string dictionary.
			request.Authorization = Hmac.Get256(variables.ToString(), privateKey);
			request.Variables = variables.ToDictionary();

			buildRequestLoader(request, httpDelegate);
        }

        public void Put(
			IHttpServiceDelegate httpDelegate, 
			string resourceType, 
			string resourceId, 
			AppCenterVariables variables)
        {
			HttpRequest request = buildRequest("PUT", resourceType);
			request.Authorization = Hmac.Get256(variables.ToString(), privateKey);
			request.Variables = variables.ToDictionary();
			request.Url += "/" + resourceId;	// Update need to have Url as "resource_type/resource_id"

			buildRequestLoader(request, httpDelegate);
        }

        public void Delete(
			IHttpServiceDelegate httpDelegate, 
			string resourceType, 
			string resourceId)
        {
			HttpRequest request = buildRequest("DELETE", resourceType);
			request.Authorization = Hmac.Get256(string.Empty, privateKey);
			request.Url += "/" + resourceId;

			buildRequestLoader(request, httpDelegate);
        }

		private HttpRequest buildRequest(string method, string resourceType)
		{
			// The verb is also a path segment: AppCenterUrl "u", resourceType "users" and method
			// "GET" give "u/appcenter/users/GET".
			return new HttpRequest() {
				Method = method,
				Url = Config.Instance.AppCenterUrl + "/" + APPCENTER_REST_URI + resourceType + "/" + method,
				XPublic = Config.Instance.AppCenterPublicKey
			};
		}

		private void buildRequestLoader(
			IHttpRequest request,
			IHttpServiceDelegate httpDelegate)
		{
			IHttpService loader = new HttpRequestLoaderMobile();
			loader.Go = this.gameObject;
			loader.Send(request, httpDelegate);
		}
    }
}
