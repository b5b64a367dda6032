using System;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The licence reservation of the audio: the worklist's licensing sets the name of the mutex it
	/// holds while the base feature is checked out (through reflection), and clears it when the
	/// feature is released.
	/// </summary>
	public partial class AudioManager
	{
		private static string s_reserved = string.Empty;

		/// <summary>Raised when the licence reservation is set or cleared.</summary>
		public static event Action ReservedChanged;

		/// <summary>The audio is reserved by a checked-out base feature.</summary>
		public static bool IsReservedByLicense
		{
			get { return !string.IsNullOrEmpty(s_reserved); }
		}

		/// <summary>The name of the licence mutex; empty when no base feature is checked out.</summary>
		private static string Reserved
		{
			get { return s_reserved; }
			set
			{
				string name = value ?? string.Empty;
				if (name != s_reserved)
				{
					s_reserved = name;
					ReservedChanged?.Invoke();
				}
			}
		}
	}
}
