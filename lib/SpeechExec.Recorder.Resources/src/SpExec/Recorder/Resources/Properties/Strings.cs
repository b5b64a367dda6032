using System.Globalization;
using System.Resources;

namespace SpExec.Recorder.Resources.Properties
{
	/// <summary>
	/// The recorder's texts (title parts and audio state descriptions).
	/// </summary>
	public static class Strings
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		/// <summary>
		/// The resource manager of these texts.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("SpExec.Recorder.Resources.Properties.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture the texts are looked up for; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// Looks up a localized string similar to SpeechExec.
		/// </summary>
		public static string TextSpeechExec
		{
			get { return ResourceManager.GetString("TextSpeechExec", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Recorder.
		/// </summary>
		public static string TextRecorder
		{
			get { return ResourceManager.GetString("TextRecorder", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Player.
		/// </summary>
		public static string TextPlayer
		{
			get { return ResourceManager.GetString("TextPlayer", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to read only.
		/// </summary>
		public static string TextReadOnly
		{
			get { return ResourceManager.GetString("TextReadOnly", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Overwrite recording.
		/// </summary>
		public static string AudioStateDescriptionOverwriteRecording
		{
			get { return ResourceManager.GetString("AudioStateDescriptionOverwriteRecording", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Insert recording.
		/// </summary>
		public static string AudioStateDescriptionInsertRecording
		{
			get { return ResourceManager.GetString("AudioStateDescriptionInsertRecording", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Append recording.
		/// </summary>
		public static string AudioStateDescriptionAppendRecording
		{
			get { return ResourceManager.GetString("AudioStateDescriptionAppendRecording", resourceCulture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Recording standby.
		/// </summary>
		public static string AudioStateDescriptionRecordingStandby
		{
			get { return ResourceManager.GetString("AudioStateDescriptionRecordingStandby", resourceCulture); }
		}
	}
}
