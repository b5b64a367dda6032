using System;
using System;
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
		/// The path with its last extension removed, e.g. "C:\a\b.dss.xml" gives "C:\a\b.dss". The
		/// folder part is kept as written.
		/// </summary>
		public static string getFullFileNameWithoutExtension(string path)
		{
			int separator = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
			int dot = path.LastIndexOf('.');
			return dot > separator ? path.Substring(0, dot) : path;
		}

		/// <summary>
		/// The folder of the product information (registration) file, shared by the product's programs:
		/// the common application data folder plus "Zentevik Speech/SpeechExec/ProductInfo".
		/// </summary>
		public static string PRODUCT_INFO_FOLDER = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zentevik Speech", "SpeechExec", "ProductInfo");

		/// <summary>
		/// True when the file exists; false for a null or empty path or when the check fails.
		/// </summary>
		public static bool CommonFastFileExists(string path)
		{
			try
			{
				return !string.IsNullOrEmpty(path) && File.Exists(path);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The folder of the program's files for the current UI language: the language subfolder
		/// (e.g. "en") of the program folder when it exists, else the program folder.
		/// </summary>
		public static string getSpeechExecAppDirectoryForActualLanguage()
		{
			string appDirectory = AppDomain.CurrentDomain.BaseDirectory;
			string languageDirectory = Path.Combine(appDirectory, System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
			return Directory.Exists(languageDirectory) ? languageDirectory : appDirectory;
		}

		/// <summary>
		/// Deletes the file (also a read-only one); false when it could not be deleted.
		/// </summary>
		public static bool deleteFileSafe(string path)
		{
			try
			{
				if (File.Exists(path))
				{
					File.SetAttributes(path, FileAttributes.Normal);
					File.Delete(path);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
