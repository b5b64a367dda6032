using System;
using System.Windows.Forms;
using DragonEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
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
	/// The wrapper of the running engine: the profile open for live dictation, the engine's dialogs,
	/// spoken commands and the audio object.
	/// </summary>
	public class DragonWrapper
	{
		private readonly SmXAudio _smAudio = new SmXAudio();
		private LiveEngine _engine;

		/// <summary>Raised when an engine dialog was closed.</summary>
		public event DragonDialogHandler DialogClosed;

		/// <summary>The audio object of the engine.</summary>
		public SmXAudio SmAudio { get { return _smAudio; } }

		/// <summary>The engine with the open profile (null before a profile was opened).</summary>
		public LiveEngine Engine { get { return _engine; } }

		/// <summary>Opens the profile in the engine for live dictation.</summary>
		public void OpenUser(DragonProfile profile)
		{
			Trace.LogEnter("DragonWrapper", "OpenUser", "{0}", profile);
			LiveEngine engine = new LiveEngine(profile.RoamingFolderPath, (int)profile.DictationSource);
			if (_engine != null)
			{
				_engine.DialogClosed -= Engine_DialogClosed;
			}
			engine.DialogClosed += Engine_DialogClosed;
			_engine = engine;
		}

		/// <summary>Hides the engine's correction window (the stand-in engine shows none).</summary>
		public void HideDragonCorrectionWindow() { }

		/// <summary>Opens the training of the open profile.</summary>
		public void TrainUser(IWin32Window parent) { OpenedEngine().StartTraining(); }

		/// <summary>Opens the audio setup of the open profile.</summary>
		public void RunAudioSetupForOpenedUser(IWin32Window parent) { OpenedEngine().StartAudioSetup(); }

		/// <summary>Whether the audio setup of the open profile was done.</summary>
		public bool IsAudioSetUpForOpenedProfile() { return _engine != null && _engine.IsAudioSetUp; }

		/// <summary>Whether the profile was trained.</summary>
		public bool IsProfileTrained(string userPath, string user, int dictationSource) { return LiveEngine.IsTrained(userPath, dictationSource); }

		/// <summary>Saves the open profile.</summary>
		public void SaveUser()
		{
			if (_engine != null)
			{
				_engine.SaveUser();
			}
		}

		/// <summary>Carries out a spoken command.</summary>
		public void Mimic(string command) { OpenedEngine().Mimic(command); }

		/// <summary>Ends the engine process.</summary>
		public static void KillDragon(int waitMilliseconds, bool force) { }

		private LiveEngine OpenedEngine()
		{
			if (_engine == null)
			{
				throw new InvalidOperationException("No profile is open in the recognition engine.");
			}
			return _engine;
		}

		private void Engine_DialogClosed(EngineDialog dialog)
		{
			DragonDialogHandler handler = DialogClosed;
			if (handler != null)
			{
				handler(RecognitionState.Stopped);
			}
		}
	}

	/// <summary>
	/// The profiles known to the engine.
	/// </summary>
	public class DragonProfileManager
	{
		/// <summary>Notes that the profile was trained.</summary>
		public void UpdateIsTrained(string roamingFolderPath, string userName, DictationSource dictationSource) { }
	}
}
