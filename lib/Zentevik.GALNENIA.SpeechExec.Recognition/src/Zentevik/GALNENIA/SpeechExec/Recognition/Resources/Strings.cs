using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Resources
{
	/// <summary>
	/// Texts of the recognition layer, looked up in Strings.resx.
	/// </summary>
	internal class Strings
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
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to The vocabulary extension failed..
		/// </summary>
		internal static string VOCABULARY_EXTENSION_FAILED
		{
			get { return ResourceManager.GetString("VOCABULARY_EXTENSION_FAILED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The vocabulary extension stopped because the recognition engine does not respond..
		/// </summary>
		internal static string VOCABULARY_EXTENSION_DRAGONCRASHED
		{
			get { return ResourceManager.GetString("VOCABULARY_EXTENSION_DRAGONCRASHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The vocabulary extension was canceled..
		/// </summary>
		internal static string VOCABULARY_EXTENSION_USER_CANCELED
		{
			get { return ResourceManager.GetString("VOCABULARY_EXTENSION_USER_CANCELED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The vocabulary extension is completed..
		/// </summary>
		internal static string VOCABULARY_EXTENSION_COMPLETED
		{
			get { return ResourceManager.GetString("VOCABULARY_EXTENSION_COMPLETED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Collecting the dictations for adaptation....
		/// </summary>
		internal static string ADAPTATION_COLLECTING_DICTATIONS
		{
			get { return ResourceManager.GetString("ADAPTATION_COLLECTING_DICTATIONS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Looking for unknown words in {0}....
		/// </summary>
		internal static string ADAPTATION_COLLECTING_UNKNOWN_WORDS
		{
			get { return ResourceManager.GetString("ADAPTATION_COLLECTING_UNKNOWN_WORDS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to {0} unknown words found..
		/// </summary>
		internal static string ADAPTATION_UNKNOWN_WORDS_FOUND
		{
			get { return ResourceManager.GetString("ADAPTATION_UNKNOWN_WORDS_FOUND", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Saving the user profile {0}....
		/// </summary>
		internal static string ADAPTATION_SAVING_USER
		{
			get { return ResourceManager.GetString("ADAPTATION_SAVING_USER", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Restoring the user profile {0}....
		/// </summary>
		internal static string ADAPTATION_RESTORING_USER
		{
			get { return ResourceManager.GetString("ADAPTATION_RESTORING_USER", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adding words to the user profile {0}....
		/// </summary>
		internal static string ADAPTATION_ADDING_WORDS
		{
			get { return ResourceManager.GetString("ADAPTATION_ADDING_WORDS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adapting the user profile {0} to {1} dictations....
		/// </summary>
		internal static string ADAPTATION_ACOUSTIC
		{
			get { return ResourceManager.GetString("ADAPTATION_ACOUSTIC", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The acoustic adaptation is completed..
		/// </summary>
		internal static string ADAPTATION_ACOUSTIC_COMPLETED
		{
			get { return ResourceManager.GetString("ADAPTATION_ACOUSTIC_COMPLETED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The adaptation was canceled..
		/// </summary>
		internal static string ADAPTATION_CANCELED
		{
			get { return ResourceManager.GetString("ADAPTATION_CANCELED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The user profile {0} did not exist and was created empty..
		/// </summary>
		internal static string PROFILE_CREATED
		{
			get { return ResourceManager.GetString("PROFILE_CREATED", Culture); }
		}
	}
}
