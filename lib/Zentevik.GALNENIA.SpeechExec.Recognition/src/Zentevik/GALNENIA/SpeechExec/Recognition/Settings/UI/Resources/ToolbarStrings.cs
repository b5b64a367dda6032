using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources
{
	/// <summary>
	/// Texts of ToolbarStrings, looked up in ToolbarStrings.resx.
	/// </summary>
	public class ToolbarStrings
	{
		private static ResourceManager resourceMan;

		/// <summary>
		/// The resource manager of these texts.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings", typeof(ToolbarStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to Stopped.
		/// </summary>
		public static string AUDIO_STATE_STOP
		{
			get { return ResourceManager.GetString("AUDIO_STATE_STOP", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stopped.
		/// </summary>
		public static string AUDIO_STATE_STOPPED
		{
			get { return ResourceManager.GetString("AUDIO_STATE_STOPPED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Paused.
		/// </summary>
		public static string AUDIO_STATE_PAUSED
		{
			get { return ResourceManager.GetString("AUDIO_STATE_PAUSED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Playing.
		/// </summary>
		public static string AUDIO_STATE_PLAYING
		{
			get { return ResourceManager.GetString("AUDIO_STATE_PLAYING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Playback.
		/// </summary>
		public static string AUDIO_STATE_PLAYBACK
		{
			get { return ResourceManager.GetString("AUDIO_STATE_PLAYBACK", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Fast forward.
		/// </summary>
		public static string AUDIO_STATE_FASTFORWARD
		{
			get { return ResourceManager.GetString("AUDIO_STATE_FASTFORWARD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Fast rewind.
		/// </summary>
		public static string AUDIO_STATE_FASTREWIND
		{
			get { return ResourceManager.GetString("AUDIO_STATE_FASTREWIND", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Recording.
		/// </summary>
		public static string AUDIO_STATE_RECORDING
		{
			get { return ResourceManager.GetString("AUDIO_STATE_RECORDING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Dictating.
		/// </summary>
		public static string AUDIO_STATE_DICTATING
		{
			get { return ResourceManager.GetString("AUDIO_STATE_DICTATING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Record standby.
		/// </summary>
		public static string AUDIO_STATE_RECORDSTANDBY
		{
			get { return ResourceManager.GetString("AUDIO_STATE_RECORDSTANDBY", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Waiting for recognition.
		/// </summary>
		public static string AUDIO_STATE_WAITINGFORRECOGNITION
		{
			get { return ResourceManager.GetString("AUDIO_STATE_WAITINGFORRECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stop.
		/// </summary>
		public static string SHORT_AUDIO_STATE_STOP
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_STOP", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stop.
		/// </summary>
		public static string SHORT_AUDIO_STATE_STOPPED
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_STOPPED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Pause.
		/// </summary>
		public static string SHORT_AUDIO_STATE_PAUSED
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_PAUSED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Play.
		/// </summary>
		public static string SHORT_AUDIO_STATE_PLAYING
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_PLAYING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rec.
		/// </summary>
		public static string SHORT_AUDIO_STATE_RECORDING
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_RECORDING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rec.
		/// </summary>
		public static string SHORT_AUDIO_STATE_DICTATING
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_DICTATING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Standby.
		/// </summary>
		public static string SHORT_AUDIO_STATE_RECORDSTANDBY
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_RECORDSTANDBY", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Wait.
		/// </summary>
		public static string SHORT_AUDIO_STATE_WAITINGFORRECOGNITION
		{
			get { return ResourceManager.GetString("SHORT_AUDIO_STATE_WAITINGFORRECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Balance.
		/// </summary>
		public static string BALANCE
		{
			get { return ResourceManager.GetString("BALANCE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Speed.
		/// </summary>
		public static string SPEED
		{
			get { return ResourceManager.GetString("SPEED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Tone.
		/// </summary>
		public static string TONE
		{
			get { return ResourceManager.GetString("TONE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Volume.
		/// </summary>
		public static string VOLUME
		{
			get { return ResourceManager.GetString("VOLUME", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finish the dictation.
		/// </summary>
		public static string BUTTON_TOOLTIP_FINISH
		{
			get { return ResourceManager.GetString("BUTTON_TOOLTIP_FINISH", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;File.
		/// </summary>
		public static string MENU_CAPTION_FILE
		{
			get { return ResourceManager.GetString("MENU_CAPTION_FILE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Edit.
		/// </summary>
		public static string MENU_CAPTION_EDIT
		{
			get { return ResourceManager.GetString("MENU_CAPTION_EDIT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Dictation.
		/// </summary>
		public static string MENU_CAPTION_DICTATION
		{
			get { return ResourceManager.GetString("MENU_CAPTION_DICTATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Speech recognition.
		/// </summary>
		public static string MENU_CAPTION_SR
		{
			get { return ResourceManager.GetString("MENU_CAPTION_SR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to S&amp;ettings.
		/// </summary>
		public static string MENU_CAPTION_SETTINGS
		{
			get { return ResourceManager.GetString("MENU_CAPTION_SETTINGS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to &amp;Help.
		/// </summary>
		public static string MENU_CAPTION_HELP
		{
			get { return ResourceManager.GetString("MENU_CAPTION_HELP", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Cancel.
		/// </summary>
		public static string TOOL_CAPTION_CANCEL
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_CANCEL", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Close.
		/// </summary>
		public static string TOOL_CAPTION_CLOSE
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_CLOSE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finish.
		/// </summary>
		public static string TOOL_CAPTION_FINISH
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_FINISH", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Font name.
		/// </summary>
		public static string TOOL_CAPTION_FONTNAME
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_FONTNAME", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Font size.
		/// </summary>
		public static string TOOL_CAPTION_FONTSIZE
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_FONTSIZE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Send to correction.
		/// </summary>
		public static string TOOL_CAPTION_SENDTOCORRECTION
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_SENDTOCORRECTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Speed.
		/// </summary>
		public static string TOOL_CAPTION_SPEED
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_SPEED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Tone.
		/// </summary>
		public static string TOOL_CAPTION_TONE
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_TONE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Volume.
		/// </summary>
		public static string TOOL_CAPTION_VOLUME
		{
			get { return ResourceManager.GetString("TOOL_CAPTION_VOLUME", Culture); }
		}
	}
}
