using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Branono {
	public class HttpRequestLoaderMobile : ICoroutineDelegate, IHttpService {
		
		#region Variables
		
		protected IHttpServiceDelegate serviceDelegate;
		protected WWW www;
		protected GameObject go;
		protected Coroutine wwwCoroutine;
		
		#endregion
		
		#region Methods

		public void Send(IHttpRequest request, IHttpServiceDelegate serviceDelegate = null)
        {
            if (WWWCoroutine == null)
            {
                throw new System.NullReferenceException("WWWCoroutine must not be null.");
            }

            WWWForm form = new WWWForm();

            // Starts from the form's own headers; the request values set below replace any entries
            // with the same name.
            Hashtable headers = form.headers;
		    headers["Accept"] = request.Accept;

            if (request.ContentType != null)
            {
                headers["Content-Type"] = request.ContentType;
            }

            if (request.XPublic != null)
            {
                headers["X-Public"] = request.XPublic;
            }

            if (request.Language != null)
            {
                headers["Accept-Language"] = request.Language;
            }

            if (request.Authorization != null)
            {
                headers["Authorization"] = "Digest " + request.Authorization;
            }

            // Variables become form fields only for POST and PUT; for other methods they are
            // ignored.
            if (request.Method == HttpMethod.POST || request.Method == HttpMethod.PUT )
            {
                if (request.Variables != null)
                {
                    foreach (KeyValuePair<string, string> keyValuePair in request.Variables)  
                    {  
                        form.AddField(keyValuePair.Key, keyValuePair.Value);
                    }  
                }
            }

            // GET and DELETE send no body, and other methods send the encoded form. A non-null
            // Body replaces either, so a Body of "{}" sends those two UTF-8 bytes.
            byte[] body = request.Method == HttpMethod.GET || request.Method == HttpMethod.DELETE ? null : form.data;
            if (request.Body != null)
            {
                body = Encoding.UTF8.GetBytes(request.Body);
            }

			www = new WWW("https://" + request.Url, body, headers);
            // The delegate is stored before Execute so that CoroutineH can capture it, and
            // CoroutineParameter hands the coroutine the www just created.
            this.serviceDelegate = serviceDelegate;
            WWWCoroutine.CoroutineDelegate = this;
			WWWCoroutine.Execute();
		}
		
		#endregion
		
		#region Getters Setters
		
		public GameObject Go { 
			get {
				return go;
			} 
			set {
				go = value;
                // Each assignment adds another Coroutine component to the new object and replaces
                // WWWCoroutine.
                WWWCoroutine = go.AddComponent<Coroutine>();
			} 
		}

        public Coroutine WWWCoroutine
        {
            get
            {
                return wwwCoroutine;
            }
            set
            {
                wwwCoroutine = value;
            }

        }

		#endregion
		
		#region ICoroutineDelegate implementation
		
		public IEnumerator CoroutineH(object o = null)
		{
			// This request's own WWW and delegate, kept before a later Send replaces the fields.
			WWW www = (WWW)o;
			IHttpServiceDelegate serviceDelegate = this.serviceDelegate;
			// Yielding the WWW makes Unity resume this coroutine once the download has finished.
			yield return o;
			
			// A null error means success, and the response text goes to OnSuccessH. Errors are
			// only logged when no delegate was given.
			if (www.error == null)
			{				
				if (serviceDelegate != null)
				{
					serviceDelegate.OnSuccessH(www.text);
				}
			}
			else
			{
				if (serviceDelegate != null)
				{
					serviceDelegate.OnErrorH(www.error);
				}
				else
				{				
					Debug.Log("HttpRequestLoader Call Error: " + www.error);
				}
			}
		}

        public object CoroutineParameter { 
			get {
				return www;
			} 
		}
		
		#endregion
		
	}
}
