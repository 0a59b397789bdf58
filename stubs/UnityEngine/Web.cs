// Stand-in for UnityEngine's WWW and WWWForm (Unity engine), over HttpClient. GET without post data, POST
// with it. Only this machine is reachable: other hosts fail at once with the error "offline", and
// self-signed certificates are accepted for loopback hosts only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler
		{
			ServerCertificateCustomValidationCallback = (request, cert, chain, errors) => errors == SslPolicyErrors.None || IsLoopback(request.RequestUri.Host)
		}) { Timeout = TimeSpan.FromSeconds(15) };

		readonly Task task;
		volatile bool done;
		byte[] body = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { Finish(null, "Malformed URL"); return; }
			if (!IsLoopback(uri.Host)) { Finish(null, "offline"); return; }
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					string name = h.Key.ToString(), value = h.Value == null ? null : h.Value.ToString();
					if (value == null) continue;
					if (!name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) request.Headers.TryAddWithoutValidation(name, value);
					else if (request.Content != null)
					{
						request.Content.Headers.Remove(name);
						request.Content.Headers.TryAddWithoutValidation(name, value);
					}
				}
			Interlocked.Increment(ref EngineHost.requestsInFlight);
			task = Send(request);
		}

		internal static bool IsLoopback(string host)
		{
			IPAddress address;
			return host == "localhost" || (IPAddress.TryParse(host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Finish(data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e) { Finish(null, e.Message); }
			finally { Interlocked.Decrement(ref EngineHost.requestsInFlight); }
		}

		void Finish(byte[] data, string failure)
		{
			if (data != null) body = data;
			error = failure;
			done = true;
		}

		// The frame loop waits for a request that a coroutine yields (HttpClient's timeout bounds it).
		internal bool WaitUntilDone()
		{
			if (!done && task != null) task.Wait(TimeSpan.FromSeconds(20));
			return done;
		}

		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(body); } }
		public Texture2D texture { get { return Texture2D.FromBytes(body); } }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

		// A new table on each call; it names the form's content type once the form has fields.
		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				if (fields.Count > 0) h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}
	}
}
