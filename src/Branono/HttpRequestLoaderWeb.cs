/*
 * Sends an IHttpRequest from a browser build by passing it to the page's JavaScript function
 * httpUnity.send through Application.ExternalCall. For POST and PUT, the variables become a JSON
 * object body; the headers always become a JSON object. The URL gets the page's own protocol when
 * that is http or https. The delegate's Name and the method names OnSuccessH and OnErrorH are
 * passed along with the request.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

using Boomlagoon.JSON;

namespace Branono {
	public class HttpRequestLoaderWeb : IHttpService {
        protected GameObject go;

		public HttpRequestLoaderWeb()
        {
            // Writes a start line to the browser console through JavaScript evaluation.
            Application.ExternalEval(@"console.log( 'HttpRequestLoaderWeb Start.' );");
        }

        public void Send(IHttpRequest request, IHttpServiceDelegate serviceDelegate = null)
        {
            JSONObject body = new JSONObject();

            if (request.Method == HttpMethod.POST || request.Method == HttpMethod.PUT)
            {
                if (request.Variables != null)
                {
                    foreach (KeyValuePair<string, string> keyValuePair in request.Variables)
                    {
                        body.Add(keyValuePair.Key, keyValuePair.Value); 
                    }
                }
            }




            // Header Build
            JSONObject headers = new JSONObject();

		    headers.Add("Accept", request.Accept);

            if (request.ContentType != null)
            {
                headers.Add("Content-Type", request.ContentType);
            }

            if (request.XPublic != null)
            {
                // The header value comes from Config.Instance.AppCenterPublicKey; the request's
                // own XPublic only decides whether the header is sent.
                headers.Add("X-Public", Config.Instance.AppCenterPublicKey);
            }

            if (request.Language != null)
            {
                headers.Add("Accept-Language", request.Language);
            }

            if (request.Authorization != null)
            {
                headers.Add("Authorization", "Digest " + request.Authorization);
            }

            string protocol = Regex.Split(Application.absoluteURL, "://")[0];

            bool isHttpOrHttps = (protocol == "http" || protocol == "https");



            // For methods other than POST and PUT the body argument is an empty string, and with
            // no delegate the name argument is null.
            Application.ExternalCall(
                        "httpUnity.send",
                        isHttpOrHttps ? protocol + "://" + request.Url : request.Url,
                        request.Method.ToString(),
                        headers,
                        serviceDelegate != null ? serviceDelegate.Name : null,
                        "OnSuccessH",
                        "OnErrorH",
                        request.Method == HttpMethod.POST || request.Method == HttpMethod.PUT ? body.ToString() : string.Empty);
        }
		
		#region Getters Setters
		
		public GameObject Go { 
			get {
				return go;
			} 
			set {
				go = value;
			} 
		}

		#endregion
        
	}
}
