using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// Path helpers.
	/// </summary>
	public static class DirectoryHelper
	{
		/// <summary>
		/// The full path without a trailing directory separator.
		/// </summary>
		public static string resolvePath(string path)
		{
			string fullPath = Path.GetFullPath(path);
			string root = Path.GetPathRoot(fullPath);
			return fullPath.Length > root.Length ? fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : fullPath;
		}

		/// <summary>
		/// The path with a trailing directory separator.
		/// </summary>
		public static string addMissingBackslash(string path)
		{
			if (string.IsNullOrEmpty(path) || path.EndsWith(Path.DirectorySeparatorChar.ToString()) || path.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
			{
				return path;
			}
			return path + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// The path with its last extension removed, e.g. "C:\a\b.dss.xml" gives "C:\a\b.dss".
		/// </summary>
		public static string getFullFileNameWithoutExtension(string path)
		{
			string directory = Path.GetDirectoryName(path);
			string name = Path.GetFileNameWithoutExtension(path);
			return string.IsNullOrEmpty(directory) ? name : Path.Combine(directory, name);
		}
	}
}
