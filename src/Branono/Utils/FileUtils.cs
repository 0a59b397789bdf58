/*
 * Stores a string as a file holding a four-byte length followed by the string's UTF-16 bytes,
 * scrambled by StringUtils.Twist. Save and Load apply the same Twist, which undoes itself, so Load
 * gets back the text that Save wrote.
 */
using System;
using System.IO;


namespace Branono.Utils
{
	public class FileUtils
	{
		public 
		FileUtils()
		{
		}
		
		public static bool Load(string fullPath, out string data)
		{
			data = null;

			if (fullPath == null)
			{
				throw new ArgumentNullException("fullPath", "fullPath must not be null");
			}
			if ( !System.IO.File.Exists(fullPath) )
            {
                // A missing file is not an error here: Load returns false and data stays null.
                return false;
            }

			byte[] bytes = LoadBinary (fullPath);
			// Applying Twist a second time restores the bytes that Save wrote.
			StringUtils.Twist (bytes);
			data = StringUtils.GetString(bytes);
			return true;
        }

		private static byte[] LoadBinary(string fullPath)
        {
            if (fullPath == null)
            {
                throw new ArgumentNullException("fullPath", "fullPath must not be null");
            }
			
			FileStream fileStream = new FileStream (fullPath, FileMode.Open);
			BinaryReader reader = new BinaryReader (fileStream);
			try
			{
				// The prefix is the byte count written by SaveBinary, and only that many bytes are
				// read.
				int size = reader.ReadInt32();
				return reader.ReadBytes( size);
			}
			finally
			{
				reader.Close();
			}
        }
		
		public static bool Save(string fullPath, string data)
        {
			if ( data == null )
			{
				throw new ArgumentNullException("data", "data must not be null");
			}
			
			byte[] bytes = StringUtils.GetBytes (data);
			StringUtils.Twist (bytes);
			SaveBinary (fullPath, bytes);
			return true;
		}

		private static void SaveBinary(string fullPath, byte[] bytes)
        {
            if (fullPath == null)
            {
                throw new ArgumentNullException("fullPath", "fullPath must not be null");
            }
			if ( bytes == null )
			{
				throw new ArgumentNullException("bytes", "bytes must not be null");
			}
			// FileMode.Create truncates any existing file, so each save replaces the whole
			// content.
			FileStream fileStream = new FileStream (fullPath, FileMode.Create);
			BinaryWriter writer = new BinaryWriter (fileStream);
			// BinaryWriter writes the length as four bytes, which ReadInt32 reads back in
			// LoadBinary.
			writer.Write (bytes.Length);
			writer.Write (bytes);
			writer.Close();
		}
	}
}
