/*
 * Runs cloud requests one at a time from an in-memory queue, authenticating first when no token is
 * held. A ProcessLoop coroutine ticks every 0.1 seconds, and a tick may send the front request
 * when none is in flight and about half a second has passed since the last send. Sending never
 * removes the front request. It leaves the queue only when its callback returns true for a reply
 * with a matching "id", or on an unavailable-method error, so any other outcome sends it again.
 * Replies come back through OnSuccessH and OnErrorH, which always clear the in-flight flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boomlagoon.JSON;

namespace Branono.Services
{
    public class CloudServiceBase : ICloudService, IHttpServiceDelegate
    {
        /// <summary>
        /// Minimum gap between sends, measured against time counted only by ProcessLoop ticks.
        /// </summary>
        private const float secondsToWaitBeforeNewRequest = 0.5f;

        private float secondsElapsedSinceLastRequest;
        private List<ICloudRequest> queue;

        /// <summary>
        /// True from a send until OnSuccessH or OnErrorH runs; while it is set, nothing else is
        /// sent.
        /// </summary>
        private bool isRequestInProgress;

        private CloudArch arch;
        private string requestBaseUrl;

        public string Token { get; set; }

        // PROPERTIES
        public string Device { get; set; }

		public string SocialID { get; set; }

        public string PublicKey { get; set; }

        public string PrivateKey { get; set; }

        public object ComponentGameObject { get; set; }

        public string AppPath { get; set; }

        public ICloudUserData UserData { get; set; }

        public CloudArch Arch
        {
            get
            {
                return this.arch;
            }
            set
            {
                this.arch = value;
                // Clears the cached URL so the next RequestBaseUrl read rebuilds it for the new
                // environment.
                this.requestBaseUrl = null;
            }
        }

        public string RequestBaseUrl
        {
            get
            {
                // Built once and cached. Only setting Arch clears the cache, so AppPath must be
                // set before the first read.
                if (this.requestBaseUrl == null)
                {
                    string _arch;

                    switch (this.arch)
                    {
                        case CloudArch.DEV:
                            _arch = "dev";
                            break;

                        case CloudArch.PREPROD:
                            _arch = "game-pp";
                            break;

                        case CloudArch.PROD:
                        default:
                            _arch = "game";
                            break;
                    }

                    // Joins the arch prefix and the service host with a dot, then adds AppPath and
                    // "cloud" as path segments. For example, PREPROD with AppPath "mygame" starts
                    // with "game-pp" and ends with "/mygame/cloud". Values without a case use the
                    // "game" prefix.
                    this.requestBaseUrl = string.Format("{0}.{1}/{2}/{3}", new object[] { _arch, "service.example", this.AppPath, "cloud" });
                }

                return this.requestBaseUrl;
            }
        }

        public string Name
        {
            get
            {
                // Throws if ComponentGameObject is not a GameObject; the setter ignores its value.
                return (this.ComponentGameObject as GameObject).name;
            }
            set
            {
            }
        }
        // END PROPERTIES


        public CloudServiceBase()
        {
            this.queue = new List<ICloudRequest>();
            this.isRequestInProgress = false;
            this.secondsElapsedSinceLastRequest = 0.0f;
        }

        public virtual IEnumerator ProcessLoop()
        {
            while (true)
            {
                // Runs until the coroutine is stopped or its GameObject is destroyed; each pass
                // adds 0.1 seconds toward the send gap.
                this.ProcessQueue();
                this.secondsElapsedSinceLastRequest += 0.1f;
                yield return new WaitForSeconds(0.1f);
            }
        }

        private bool IsNetworkDown()
        {
            return false;
        }

        private bool CanProcessQueue()
        {
            // Example: after a send resets the counter to 0, ticks must raise it above 0.5 before
            // the next send, so sends are spaced about half a second or more apart.
            return !this.isRequestInProgress && this.secondsElapsedSinceLastRequest > CloudServiceBase.secondsToWaitBeforeNewRequest;
        }

        private bool CanNotProcessQueue()
        {
            return !this.CanProcessQueue();
        }

        private bool NeedsAuth(ICloudRequest request)
        {
            if (request == null)
            {
                return false;
            }

            // The auth request itself is exempt; otherwise it would queue another auth in front of
            // itself.
            return (request.MethodName != "auth") && this.Token == null;
        }

        private void Auth()
        {
            ICloudRequest authRequest = CloudFactory.createAuthRequest(this);
            // Inserting at the front with process true re-enters ProcessQueue at once. The queue
            // is still free, so the auth request goes out in this same tick, ahead of the request
            // that needed it.
            this.AddRequestFront(authRequest, true);
        }

        private void SendRequest(ICloudRequest request)
        {
            if (request == null)
            {
                return;
            }

            // Requests may be built before a token exists, so the current token is written in at
            // send time.
            request.Parameters["token"] = this.Token;
            IHttpService loader = new HttpRequestLoaderMobile();
            loader.Go = this.ComponentGameObject as GameObject;
            // The service itself is the HTTP delegate, so replies arrive at OnSuccessH or OnErrorH
            // below.
            loader.Send(request, this);
            Debug.Log("Request Sent");

            this.isRequestInProgress = true;
            this.secondsElapsedSinceLastRequest = 0.0f;
        }

        public virtual void ProcessQueue()
        {
            if (this.IsNetworkDown() || this.CanNotProcessQueue())
            {
                return;
            }

            // The front request is read but not removed; only ProcessResponse or ProcessError
            // removes it.
            ICloudRequest request = this.GetFrontRequest();
            if (request == null)
            {
                return;
            }

            if (this.NeedsAuth(request))
            {
                this.Auth();
                return;
            }

            this.SendRequest(request);
        }

        public virtual void AddRequestBack(ICloudRequest request, bool process=true)
        {
            // With process true the request may go out at once, without waiting for the next tick
            // but still subject to the gap check.
            this.queue.Add(request);

            if (process)
            {
                this.ProcessQueue();
            }
        }

        public virtual void AddRequestFront(ICloudRequest request, bool process)
        {
            this.queue.Insert(0, request);

            if (process)
            {
                this.ProcessQueue();
            }
        }

        private void RemoveRequestFromQueue(ICloudRequest request)
        {
            if (this.queue.Contains(request))
            {
                this.queue.Remove(request);
            }
        }

        private bool DoesRequestHaveCallback(ICloudRequest request)
        {
            return (request.Callback != null);
        }

        private bool RequestCallbackSucceed(ICloudRequest request, JSONObject response)
        {
            if (!this.DoesRequestHaveCallback(request))
            {
                return true;
            }

            return request.Callback(response);
        }

        public virtual void ProcessResponse(ICloudResponse response)
        {
            ICloudRequest request = response.Request;

            // A request without a callback counts as succeeded and is removed.
            if (this.RequestCallbackSucceed(request, response.Response))
            {
                this.RemoveRequestFromQueue(request);
            }
        }

        public virtual ICloudRequest GetFrontRequest()
        {
            if (this.queue.Count > 0)
            {
                return this.queue[0];
            }

            return null;
        }

        public virtual ICloudResponse MatchAndCreateResponse(string responseString)
        {
            JSONObject response = JSONObject.Parse(responseString);
            // A reply that fails to parse, has no "id" or matches no queued request yields null
            // and leaves the queue unchanged.
            if (response == null || !response.ContainsKey("id"))
            {
                return null;
            }

            string id = response["id"].Str;
            ICloudRequest request = null;
            foreach (ICloudRequest req in this.queue)
            {
				Console.WriteLine(req.Id);
                // Ids are compared as strings against each queued request's Id, and the first
                // match wins.
                if (req.Id == id)
                {
                    request = req;
                    break;
                }
            }
            
            if (request == null)
            {
                return null;
            }
            
            ICloudResponse serviceResponse = new CloudResponse();
            serviceResponse.Response = response;
            serviceResponse.Request = request;
            return serviceResponse;
        }

        private bool ResponseDidSucceed(ICloudResponse response)
        {
            JSONObject responseJson = response.Response;
            if (responseJson == null || !responseJson.ContainsKey("success"))
            {
                return false;
            }

            // A reply without a "success" key counts as failed and goes to ProcessError.
            return responseJson["success"].Boolean;
        }

        private void ProcessError(ICloudResponse response)
        {
            JSONObject responseJson = response.Response;
            if (responseJson == null || !responseJson.ContainsKey("error"))
            {
                return;
            }
            
            // The numeric "error" field is cast directly to CloudErrorCodes. Codes without a case
            // below change nothing, so the request is simply sent again.
            CloudErrorCodes code = (CloudErrorCodes) ((int) responseJson["error"].Number);
            
            switch (code)
            {
                // Clearing the token makes the next ProcessQueue call queue a new auth before the
                // request is resent.
                case CloudErrorCodes.TOO_MANY_REQUESTS:
                    Debug.Log("Cloud Service : Too many requests dispatch.");
                    this.Token = null;
                    break;
                    
                case CloudErrorCodes.INVALID_CREDENTIALS:
                    Debug.Log ("Cloud Service : Invalid credentials.");
                    this.Token = null;
                    break;

                case CloudErrorCodes.MISSING_URL_PARAMETER:
                    Debug.Log ("Cloud Service : Missing URL parameter.");
                    this.Token = null;
                    break;
                    
                case CloudErrorCodes.NEED_REAUTH:
                    Debug.Log("Cloud Service : Auth/Reauth required.");
                    this.Token = null;
                    break;
                    
                case CloudErrorCodes.UNAVAILABLE_SERVICE_METHOD:
                    Debug.Log("Cloud Service : Service method unavailable.");
                    // Only this error drops the request from the queue, and its callback is never
                    // run.
                    this.queue.Remove(response.Request);
                    break;
            }
        }

        public void OnSuccessH(object result)
        {
            Debug.Log("Success");

            // A non-string result only clears the in-flight flag; the front request stays and is
            // sent again.
            string responseString = result as string;
            if (responseString == null)
            {
                this.isRequestInProgress = false;
                return;
            }

            Debug.Log(responseString);
            
            ICloudResponse response = this.MatchAndCreateResponse(responseString);
            
            if (response == null)
            {
                this.isRequestInProgress = false;
                return;
            }

            // A successful reply runs the request's callback; any other reply goes to error
            // handling without calling it.
            if (this.ResponseDidSucceed(response))
            {
                this.ProcessResponse(response);
            }
            else
            {
                this.ProcessError(response);
            }

            this.isRequestInProgress = false;
        }

        public void OnErrorH(string error)
        {
            Debug.Log(string.Format("Cloud Service Error :{0}", error));
            // The request stays at the front of the queue and is sent again.
            this.isRequestInProgress = false;
        }
    }
}
