using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Resources
{
	/// <summary>
	/// Error texts of the recognition layer, looked up in RecognitionErrorStrings.resx.
	/// </summary>
	public class RecognitionErrorStrings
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
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.Resources.RecognitionErrorStrings", typeof(RecognitionErrorStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to The adaptation folder is not accessible..
		/// </summary>
		internal static string ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE
		{
			get { return ResourceManager.GetString("ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The recognition engine does not respond. Please restart it..
		/// </summary>
		internal static string DRAGON_CALL_RESET
		{
			get { return ResourceManager.GetString("DRAGON_CALL_RESET", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The recognition engine cannot open the user profile..
		/// </summary>
		internal static string DRAGON_CAN_NOT_OPEN_USER_ERROR
		{
			get { return ResourceManager.GetString("DRAGON_CAN_NOT_OPEN_USER_ERROR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The recognition engine is used by another program..
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE", Culture); }
		}
		/// <summary>
		/// Looks up a localized string similar to General training.
		/// </summary>
		public static string DRAGON_DIALOG_GENERAL_TRAINING
		{
			get { return ResourceManager.GetString("DRAGON_DIALOG_GENERAL_TRAINING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The general training of the recognition engine is in progress..
		/// </summary>
		public static string DRAGON_GENERAL_TRAINING_IN_PROGRESS
		{
			get { return ResourceManager.GetString("DRAGON_GENERAL_TRAINING_IN_PROGRESS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Audio setup.
		/// </summary>
		public static string DRAGON_DIALOG_AUDIO_SETUP
		{
			get { return ResourceManager.GetString("DRAGON_DIALOG_AUDIO_SETUP", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The audio setup of the recognition engine is in progress..
		/// </summary>
		public static string DRAGON_AUDIO_SETUP_IN_PROGRESS
		{
			get { return ResourceManager.GetString("DRAGON_AUDIO_SETUP_IN_PROGRESS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The audio setup of the user profile has not been done..
		/// </summary>
		public static string DRAGON_USER_IS_NOT_CALIBRATED
		{
			get { return ResourceManager.GetString("DRAGON_USER_IS_NOT_CALIBRATED", Culture); }
		}
	}
}
