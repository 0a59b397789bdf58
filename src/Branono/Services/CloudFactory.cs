/*
 * Builds cloud requests, whose callbacks CloudServiceBase runs when a matching response arrives,
 * and creates the cloud service object. Every request starts in createRequestWithMethod, which
 * sets the URL, public key, an empty-body signature and the id, fbid, device and token parameters.
 * Push and pull then switch to POST and re-sign over their JSON variables. A callback that returns
 * true lets the queue drop its request; one that returns false keeps the request at the front to
 * be sent again.
 */
using System;
using System.Security.Cryptography;

using UnityEngine;
using Boomlagoon.JSON;

namespace Branono.Services
{
    public class CloudFactory
    {
        /// <summary>
        /// Both callbacks receive null on success and an error text otherwise.
        /// </summary>
        public delegate void PushRequestCallback(String error);

        public delegate void PullRequestCallback(String error);

        public CloudFactory()
        {
        }

        public static ICloudRequest createRequestWithMethod(ICloudService service, string method)
        {
            ICloudRequest request = new CloudRequest();
            // The method name becomes the last path segment: base "b" and method "push" give
            // "b/push".
            request.Url= string.Format("{0}/{1}", service.RequestBaseUrl, method);
            request.XPublic = service.PublicKey;
            request.Authorization = Hmac.Get256(string.Empty, service.PrivateKey);
            request.MethodName = method;
            request.AddParameter("id", request.Id);
            request.AddParameter("fbid", service.SocialID);
            request.AddParameter("device", service.Device);
            // The token may still be null here; CloudServiceBase overwrites this parameter with
            // its current token when it sends the request.
            request.AddParameter("token", service.Token);
            return request;
        }

        public static ICloudRequest createAuthRequest(ICloudService service)
        {
            ICloudRequest request = createRequestWithMethod(service, "auth");
            request.Method = "GET";
            // Stores the returned token on the service. A response without a token returns false,
            // so the auth request stays queued and is sent again.
            request.Callback = (JSONObject response) => {
                if (response.ContainsKey("token"))
                {
                    service.Token = response["token"].Str;
                    return true;
                }
                return false;
            };

            return request;
        }

        public static ICloudRequest createPushRequest(ICloudService service, PushRequestCallback callback, String userData = null)
        {
            if (userData == null)
            {
                // Without an explicit userData string, the service's stored JSON is serialized and
                // sent; any missing link in that chain throws.
                if (service.UserData == null || service.UserData.UserData == null 
                    || service.UserData.UserData.JsonData == null)
                {
                    throw new NullReferenceException("Missing Cloud user data or storage");
                }

                userData = service.UserData.UserData.JsonData.ToString();
            }

            ICloudRequest request = createRequestWithMethod(service, "push");
            AppCenterVariables variables = new AppCenterVariables();

            variables["userData"] = userData;

            request.Method = "POST";
            request.Variables = variables.ToDictionary();
            request.Authorization = Hmac.Get256(variables.ToString(), service.PrivateKey);
            // Any successful response counts as a completed push; the content of the reply is not
            // read.
            request.Callback = (JSONObject response) => {
                callback(null);
                return true;
            };

            return request;
        }

        public static ICloudRequest createPullRequest(ICloudService service, PullRequestCallback callback)
        {
            ICloudRequest request = createRequestWithMethod(service, "pull");
            AppCenterVariables variables = new AppCenterVariables();
            
            request.Method = "POST";
            request.Variables = variables.ToDictionary();
            request.Authorization = Hmac.Get256(variables.ToString(), service.PrivateKey);
            request.Callback = (JSONObject response) => {
                if (service.UserData == null || service.UserData.UserData == null)
                {
                    callback("Storage not set in Cloud user data.");
                    return true;
                }

                if (response.ContainsKey("userData"))
                {
                    string userDataString = response["userData"].Str;

                    service.UserData.UserData.Save(JSONObject.Parse(userDataString));
                    callback(null);
                    return true;
                }

                // Returning false keeps the pull request at the front of the queue, so it is sent
                // again after the next wait.
                callback("Response did not contain userData member.");
                return false;
            };

            return request;
        }

        public static ICloudService createCloudService()
        {
             GameObject go = new GameObject();
            go.name = "BranonoLibrary_Cloud";
            go.transform.parent = BranonoLibraryUnity.BranonoLibrary.transform;
            CloudServiceComponent component = go.AddComponent<CloudServiceComponent>();
            // The component hosts a CloudServiceDummy, so the returned service accepts requests
            // without queuing or sending them.
            component.Service = new CloudServiceDummy();
            
            return component.Service;
        }
    }

    public class CloudRequest : HttpRequest, ICloudRequest
    {
        private static int globalId = 0;
        public string Id { get; private set; }

        public CloudRequest()
        {
            // Ids come from one static counter shared by all requests: the first request gets "1",
            // the next "2". CloudServiceBase matches responses by this id.
            CloudRequest.globalId++;
            Id = CloudRequest.globalId.ToString();
        }

        public string MethodName { get; set; }
        
        public CloudRequestCallback Callback { get; set; }
    }

    public class CloudResponse : ICloudResponse
    {
        public CloudResponse()
        {
        }

        public JSONObject Response { get; set; }

        public ICloudRequest Request { get; set; }
    }
}
