using System;
using System.IO;

namespace NetToolKit
{
	/// <summary>
	/// File name helpers.
	/// </summary>
	public class NetFile
	{
		/// <summary>
		/// Splits a path into device ("C:" or ""), directory (ending in a separator, or ""), name
		/// and extension (with its dot, or "").
		/// </summary>
		public static void SplitPath(string path, ref string device, ref string dir, ref string name, ref string ext)
		{
			device = "";
			dir = "";
			name = "";
			ext = "";
			if (path == null)
				return;

			if (path.Length >= 2 && path[1] == ':')
			{
				device = path.Substring(0, 2);
				path = path.Substring(2);
			}

			int separator = path.LastIndexOfAny(new char[] { '\\', '/' });
			dir = path.Substring(0, separator + 1);
			string fileName = path.Substring(separator + 1);

			int dot = fileName.LastIndexOf('.');
			if (dot < 0)
			{
				name = fileName;
				return;
			}
			name = fileName.Substring(0, dot);
			ext = fileName.Substring(dot);
		}
	}
}
