/*
 * Describes one web request: target URL, method, header values and body. It also holds two
 * string-to-string collections, Parameters and Variables, each of which can be replaced whole or
 * filled one entry at a time through its Add method.
 */
using System.Net;
using System.Collections.Generic;
using UnityEngine;

namespace Branono
{
	public interface IHttpRequest
	{
		string Url{ get; set; }
		string XPublic { get; set; }
		string Authorization { get; set; }
		string Method { get; set; }
		string Accept { get; set; }
		string ContentType { get; set; }
		string Language { get; set; }

		Dictionary<string,string> Parameters { get; set; }
		void AddParameter(string key, string value);
		
		Dictionary<string,string> Variables { get; set; }
		void AddVariable(string key, string value);
		
		string Body { get; set; }
	}
}
