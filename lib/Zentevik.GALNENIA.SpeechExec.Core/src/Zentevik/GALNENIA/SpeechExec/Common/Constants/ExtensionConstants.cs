using System;
using System.IO;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Common.Constants
{
	/// <summary>
	/// File extensions the product knows.
	/// </summary>
	public static class ExtensionConstants
	{
		/// <summary>
		/// The audio (media) file extensions of a dictation, lower case with the dot.
		/// </summary>
		public static readonly string[] MediaExtensions = { ".dss", ".ds2", ".wav", ".mp3", ".wma", ".m4a", ".aif", ".aiff", ".ogg", ".opus", ".amr" };

		/// <summary>
		/// True when the file name (or a bare extension such as ".wav") has a media extension.
		/// </summary>
		public static bool fileHasMediaExtension(this string fileName)
		{
			if (String.IsNullOrEmpty(fileName))
			{
				return false;
			}
			string extension = Path.GetExtension(fileName);
			return MediaExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
		}
	}
}
