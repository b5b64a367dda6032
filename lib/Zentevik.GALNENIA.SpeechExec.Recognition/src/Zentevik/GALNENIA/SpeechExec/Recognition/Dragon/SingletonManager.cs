using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
	/// <summary>
	/// The text buffer exchange of the engine with the editor.
	/// </summary>
	public class GetChangesInformation
	{
		/// <summary>Whether the editor has changes.</summary>
		public bool HaveChanges;
		/// <summary>Start of the changed range.</summary>
		public int Start;
		/// <summary>Length of the changed range (-1: to the end).</summary>
		public int NumChars;
		/// <summary>The text of the range.</summary>
		public string Text;
		/// <summary>Selection start.</summary>
		public int SelStart;
		/// <summary>Selection length.</summary>
		public int SelNumChars;
		/// <summary>Start of the visible text.</summary>
		public int VisibleStart;
		/// <summary>Length of the visible text.</summary>
		public int VisibleNumChars;
	}

	/// <summary>
	/// The wrapper of the running engine. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public class DragonWrapper
	{
		private readonly SmXAudio _smAudio = new SmXAudio();

		/// <summary>Raised when an engine dialog was closed.</summary>
		public event DragonDialogHandler DialogClosed;

		/// <summary>The audio object of the engine.</summary>
		public SmXAudio SmAudio { get { return _smAudio; } }

		/// <summary>Hides the engine's correction window.</summary>
		public void HideDragonCorrectionWindow() { }

		/// <summary>Opens the training of the open profile.</summary>
		public void TrainUser(IWin32Window parent) { throw new NotSupportedException("The recognition engine cannot train here."); }

		/// <summary>Opens the audio setup of the open profile.</summary>
		public void RunAudioSetupForOpenedUser(IWin32Window parent) { throw new NotSupportedException("The recognition engine cannot run the audio setup here."); }

		/// <summary>Whether the audio setup of the open profile was done.</summary>
		public bool IsAudioSetUpForOpenedProfile() { return false; }

		/// <summary>Whether the profile was trained.</summary>
		public bool IsProfileTrained(string userPath, string user, int dictationSource) { return false; }

		/// <summary>Saves the open profile.</summary>
		public void SaveUser() { }

		/// <summary>Ends the engine process.</summary>
		public static void KillDragon(int waitMilliseconds, bool force) { }
	}

	/// <summary>
	/// The profiles known to the engine. Plainest form; the on-line recognition issue completes it.
	/// </summary>
	public class DragonProfileManager
	{
		/// <summary>Notes that the profile was trained.</summary>
		public void UpdateIsTrained(string roamingFolderPath, string userName, DictationSource dictationSource) { }
	}
}
