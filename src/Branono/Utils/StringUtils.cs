/*
 * Converts strings to and from their raw UTF-16 bytes. It also scrambles either form with a
 * position-dependent flip that reverses itself.
 */
using System;


namespace Branono.Utils
{
	public class StringUtils
	{
		public 
		StringUtils()
		{
		}

		public static byte[] GetBytes(string str)
		{
			if ( str == null )
			{
				throw new ArgumentNullException("str", "str must not be null");
			}
			// Each char takes two bytes, so "AB" becomes four bytes in memory order.
			byte[] bytes = new byte[str.Length * 2];
			System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		public static string GetString( byte[] bytes )
		{
			if ( bytes == null )
			{
				throw new ArgumentNullException("bytes", "bytes must not be null");
			}
			char [] chars = new char[bytes.Length / 2];
			System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new string(chars);
		}

		public static void Twist( ref string str )
		{
			char [] chars = str.ToCharArray();
			for ( int i = 0 ; i < chars.Length ; i++ )
			{
				// Uses the same flip as the byte overload, but wraps within the 16-bit char range,
				// so applying it twice still restores each char.
				chars[i] = (char)(255 - i %51 - chars[i]);
			}
			
			str = new string(chars);
		}

		public static void Twist( byte[] bytes )
		{
			if ( bytes == null )
			{
				throw new ArgumentNullException("bytes", "bytes must not be null");
			}
			for ( int i = 0 ; i < bytes.Length ; i++ )
			{
				// Each byte becomes 255 minus (index mod 51) minus itself, wrapping within a byte.
				// For example, byte 65 at index 52 gives 255 - 1 - 65 = 189, and 255 - 1 - 189
				// gives 65 again.
				bytes[i] = (byte)(255 - i %51 - bytes[i]);
			}
		}
	}
}
