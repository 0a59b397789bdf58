/*
 * Returns the HMAC-SHA256 of UTF-8 content under a UTF-8 key as 64 lowercase hex characters, made
 * by stripping the dashes from BitConverter's output and lowering its case.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;

namespace Branono
{
	public class Hmac
	{
		public Hmac()
		{
		}
		
		public static string Get256(string content, string key){
			UTF8Encoding encoding = new UTF8Encoding();
			
			byte[] keyByte = encoding.GetBytes(key);
			byte[] contentByte = encoding.GetBytes(content);
			
			HMACSHA256 hmac = new HMACSHA256(keyByte);
			return BitConverter.ToString(hmac.ComputeHash(contentByte)).Replace("-", string.Empty).ToLower();
		}
	}
}
