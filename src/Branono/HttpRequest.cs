/*
 * Holds one HTTP request for the loaders to send: a URL without protocol, header values, query
 * parameters, form variables and an optional raw body. Only Url does any work: it adds the query
 * string on read and checks the protocol on write. Defaults are GET and Accept "*"; other fields
 * start null, and the loaders leave out any header whose value is null.
 */
using System.Collections.Generic;

namespace Branono {
	public class HttpRequest : IHttpRequest {
		
		
		#region Variables

		protected string url;
		
		protected string xPublic;
		
		protected string method = HttpMethod.GET;

		protected string authorization;
		
		protected string accept = HttpContentType.ALL;

		protected string contentType; 
		
		protected string language;

        protected Dictionary<string, string> parameters;
        /// <summary>
        /// Form fields; the loaders send them only for POST and PUT.
        /// </summary>
        protected Dictionary<string, string> variables;
		
		protected string body;
		
		#endregion
		
		
		
		
		#region Properties

        /// <summary>
        /// Builds the query string on every read, without URL-encoding and in the dictionary's
        /// enumeration order. For url "host/api" and Parameters {a: 1, b: 2} it returns
        /// "host/api?a=1&amp;b=2"; with null or empty Parameters it returns just url.
        /// </summary>
        public string Url
        {
            get
            {
                string query = string.Empty;

                if (Parameters != null && Parameters.Count > 0)
                {
                    query += "?";

                    foreach (KeyValuePair<string, string> keyValuePair in Parameters)
                    {
                        // query equals "?" only before the first pair, so "&" goes between pairs
                        // and never right after the question mark.
                        if (query != "?")
                        {
                            query += "&";
                        }

                        query = query + keyValuePair.Key + "=" + keyValuePair.Value;
                    }
                }


                return url + query;
            }

            set
            {
                // The stored url must not start with "http" because both loaders prepend the
                // protocol themselves. value must be non-null and at least four characters long,
                // since Substring(0, 4) throws otherwise.
                if (value.Substring(0, 4) == "http")
                {
                    throw new System.Exception("HttpRequest Url protocol should not be shown. Eg: http://dev.appcenter.example/Appcenter2 must be dev.appcenter.example/Appcenter2");
                }

                url = value;
            }
        }
		
		public string XPublic { 
			get {
				return xPublic;
			} 
			set {
				xPublic = value;
			} 
		}

		public string Authorization { 
			get {
				return authorization;
			} 
			set {
				authorization = value;
			} 
		}

		public string Method { 
			get {
				return method;
			} 
			set {
				method = value;
			} 
		}
		
		public string Accept { 
			get {
				return accept;
			} 
			set {
				accept = value;
			} 
		}

		public string ContentType { 
			get {
				return contentType;
			} 
			set {
				contentType = value;
			} 
		}

		public string Language { 
			get {
				return language;
			} 
			set {
				language = value;
			} 
		}
		
        
        public Dictionary<string, string> Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        public Dictionary<string, string> Variables
        {
            get
            {
                return variables;
            }
            set
            {
                variables = value;
            }
        }        

		public string Body {
			get {
				return body;
			} 
			set {
				body = value;
			} 
		}
		
		#endregion

        #region Methods

        /// <summary>
        /// Creates the dictionary on first use. Dictionary.Add throws ArgumentException for a key
        /// already present, so a parameter cannot be replaced this way.
        /// </summary>
        public void AddParameter(string key, string value)
        {

            if (Parameters == null)
            {
                Parameters = new Dictionary<string, string>();
            }

            Parameters.Add(key, value);
        }

        public void AddVariable(string key, string value)
        {

            if (Variables == null)
            {
                Variables = new Dictionary<string, string>();
            }

            Variables.Add(key, value);
        }
        
        #endregion

    }
}
