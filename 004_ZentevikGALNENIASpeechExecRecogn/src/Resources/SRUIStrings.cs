using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources
{
	/// <summary>
	/// Texts of SRUIStrings, looked up in SRUIStrings.resx.
	/// </summary>
	internal class SRUIStrings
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
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources.SRUIStrings", typeof(SRUIStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to The audio file {0} of the dictation is missing..
		/// </summary>
		internal static string CORRECTION_ERROR_AUDIO_FILE_MISSING
		{
			get { return ResourceManager.GetString("CORRECTION_ERROR_AUDIO_FILE_MISSING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Processing the document....
		/// </summary>
		internal static string CORRECTION_PROCESS_DOCUMENT
		{
			get { return ResourceManager.GetString("CORRECTION_PROCESS_DOCUMENT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The document could not be processed..
		/// </summary>
		internal static string ERROR_PROCESS_DOCUMENT
		{
			get { return ResourceManager.GetString("ERROR_PROCESS_DOCUMENT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Backward.
		/// </summary>
		internal static string FIND_DIRECTION_BACKWARD
		{
			get { return ResourceManager.GetString("FIND_DIRECTION_BACKWARD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Forward.
		/// </summary>
		internal static string FIND_DIRECTION_FORWARD
		{
			get { return ResourceManager.GetString("FIND_DIRECTION_FORWARD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to From beginning.
		/// </summary>
		internal static string FIND_DIRECTION_FROM_BEGINNING
		{
			get { return ResourceManager.GetString("FIND_DIRECTION_FROM_BEGINNING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The export file {0} already exists..
		/// </summary>
		internal static string MESSAGE_EXPORT_FILE_ALREADY_EXISTS
		{
			get { return ResourceManager.GetString("MESSAGE_EXPORT_FILE_ALREADY_EXISTS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The search of the dictation is finished..
		/// </summary>
		internal static string MESSAGE_INFO_DICTATION_SEARCH_FINISHED
		{
			get { return ResourceManager.GetString("MESSAGE_INFO_DICTATION_SEARCH_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Change export path.
		/// </summary>
		internal static string TEXT_CHANGE_EXPORT_PATH
		{
			get { return ResourceManager.GetString("TEXT_CHANGE_EXPORT_PATH", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Choose another file to export to..
		/// </summary>
		internal static string TEXT_CHANGE_EXPORT_PATH_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_CHANGE_EXPORT_PATH_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Do not export.
		/// </summary>
		internal static string TEXT_DO_NOT_EXPORT
		{
			get { return ResourceManager.GetString("TEXT_DO_NOT_EXPORT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finish the dictation without exporting the document..
		/// </summary>
		internal static string TEXT_DO_NOT_EXPORT_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_DO_NOT_EXPORT_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Overwrite file.
		/// </summary>
		internal static string TEXT_OVERWRITE_FILE
		{
			get { return ResourceManager.GetString("TEXT_OVERWRITE_FILE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Replace the existing file with the exported document..
		/// </summary>
		internal static string TEXT_OVERWRITE_FILE_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_OVERWRITE_FILE_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Save as an RTF file.
		/// </summary>
		internal static string TEXT_SAVE_AS_AN_RTF_FILE
		{
			get { return ResourceManager.GetString("TEXT_SAVE_AS_AN_RTF_FILE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Save as a DOC file.
		/// </summary>
		internal static string TEXT_SAVE_AS_A_DOC_FILE
		{
			get { return ResourceManager.GetString("TEXT_SAVE_AS_A_DOC_FILE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Correction - {0} - {1}.
		/// </summary>
		internal static string TEXT_SPEECHEXEC_CORRECTION_FILENAMES
		{
			get { return ResourceManager.GetString("TEXT_SPEECHEXEC_CORRECTION_FILENAMES", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Save as RTF file.
		/// </summary>
		internal static string EXPORT_OPTION_SAVE_AS_RTF
		{
			get { return ResourceManager.GetString("EXPORT_OPTION_SAVE_AS_RTF", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Save as DOC file.
		/// </summary>
		internal static string EXPORT_OPTION_SAVE_AS_DOC
		{
			get { return ResourceManager.GetString("EXPORT_OPTION_SAVE_AS_DOC", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Do not export.
		/// </summary>
		internal static string EXPORT_OPTION_DO_NOT_EXPORT
		{
			get { return ResourceManager.GetString("EXPORT_OPTION_DO_NOT_EXPORT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Export file with the word processor.
		/// </summary>
		internal static string EXPORT_OPTION_EXPORT_WITH_WORD
		{
			get { return ResourceManager.GetString("EXPORT_OPTION_EXPORT_WITH_WORD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Export the recognised text.
		/// </summary>
		internal static string EXPORT_OPTION_EXPORT_CRUDE
		{
			get { return ResourceManager.GetString("EXPORT_OPTION_EXPORT_CRUDE", Culture); }
		}
	}
}
