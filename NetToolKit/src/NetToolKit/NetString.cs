using System;
using System.IO;
using System.Text;

namespace NetToolKit
{
	/// <summary>
	/// String helpers for paths and text encoding.
	/// </summary>
	public class NetString
	{
		/// <summary>
		/// A null or empty path stays as it is; a path that ends in a separator stays; otherwise the
		/// platform's separator is appended.
		/// </summary>
		public static string AppendBackslash(string path)
		{
			if (path == null || path.Length == 0)
				return path;
			if (path.EndsWith("\\") || path.EndsWith("/"))
				return path;
			return path + Path.DirectorySeparatorChar;
		}

		public static string Reverse(string text)
		{
			if (text == null)
				return null;
			char[] chars = text.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}

		/// <summary>
		/// UTF-8 bytes of the text, the encoding the category file reads back.
		/// </summary>
		public static byte[] StringToByteArray(string text)
		{
			if (text == null)
				return null;
			return Encoding.UTF8.GetBytes(text);
		}
	}
}
