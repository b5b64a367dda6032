using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources
{
	/// <summary>
	/// Texts of RecognitionUIErrorStrings, looked up in RecognitionUIErrorStrings.resx.
	/// </summary>
	internal class RecognitionUIErrorStrings
	{
		private static ResourceManager resourceMan;

		/// <summary>
		/// The resource manager of these texts.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources.RecognitionUIErrorStrings", typeof(RecognitionUIErrorStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to Error.
		/// </summary>
		internal static string ERROR_GENERIC_TITLE
		{
			get { return ResourceManager.GetString("ERROR_GENERIC_TITLE", Culture); }
		}
	}
}
