using System;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions
{
	/// <summary>
	/// The connected foot control does not let its pedal settings be read or changed.
	/// </summary>
	[Serializable]
	public class PedalSettingsNotAvailableException : Exception
	{
		/// <summary>
		/// Creates the exception with its message.
		/// </summary>
		public PedalSettingsNotAvailableException(string message)
			: base(message)
		{
		}
	}
}
