using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
	/// <summary>
	/// The functions a hotkey, a toolbar shortcut or a device button can be bound to: the live
	/// dictation editor's (SR…) and the correction editor's (ffun… / fffun…).
	/// </summary>
	public enum enHotkeyableFunctionIDs
	{
		ffunNone = 0,
		ffunPlay, ffunStop, ffunFastForward, ffunFastRewind, ffunStartOfDocument, ffunEndOfDocument,
		ffunVolumeIncrease, ffunVolumeDecrease, ffunSpeedIncrease, ffunSpeedDecrease, ffunPitchIncrease, ffunPitchDecrease,
		ffunDictationProperties, ffunClose, ffunHelp, ffunCopy, ffunCut, ffunPaste, ffunBold, ffunItalic, ffunUnderline,
		fffunFinish, fffunSuspend,
		SRPlayPause = 100, SRStop, SRHome, SREnd, SRFastFwd, SRFastFwdMark, SRUnmarkRewind, SRRewindMark, SRBack, SRRecord,
		SRDeleteTopic, SRBeginTitle, SREndTitle, SRMarkNextWrongTitle, SRMarkPrevWrongTitle, SRCapitalize, SRPrepareForMerge,
		SRCorrectionDialog, SRLaunchAddToVocabDlg, SRLaunchSpellDlg, SROpenVocEditor, SRSelectTrainWord, SROpenRecorderOptionsDlg,
		SRFindText, SRReplaceText, SRFontSize, SRPrint, SRPrintHelpMultipleTopics, SRRtfCopy, SRRtfPaste, SRRtfPrint,
		SRRtfPrintPreview, SRRtfUndo, SRSelectLeftPane, SRSelectRightPane, SRShowActiveCategory, SRShowIcons,
		SRShowRecorderRule, SRSnapToGrid, SROpenLink, SRBuildingPreview,
		enuHFIDRecorderStart = 200, enuHFIDToggleRecord, enuHFIDRecorderStop, enuHFIDRecordNext,
		enuHFIDRecordKeep, enuHFIDRecordRedo, enuHFIDRecordDelete, enuHFIDPrepareStop,
		enuHFIDTogglePrepareStop, enuHFIDToggleEditorMode, enuHFIDToggleContinueMode, enuHFIDModeInsertFromCursor,
		enuHFIDModeInsertModeByCueing, enuHFIDPlaybackPause, enuHFIDPlaybackCueToStart, enuHFIDCueToEnd,
		enuHFIDPlaybackCueToCursor, enuHFIDPlaybackCueToLastMarkReturnPoint, enuHFIDPlaybackPreviousSentence, enuHFIDPlaybackNextSentence,
		enuHFIDCuePrevPageOrPara, enuHFIDCueNextPageOrPara, enuHFIDSaveRecord, enuHFIDCreateBookmark,
		enuHFIDOpenRecord, enuHFIDCloseRecord, enuHFIDToggleRepairMode, enuHFIDOpenTextFileToRecord,
		enuHFIDOpenRemoteRecord, enuHFIDMarkRecord, enuHFIDCallPrioritization
	}

	/// <summary>
	/// The settings tabs a hotkey belongs to (bits of <see cref="HotkeyItem.HotkeyTab"/>), as the live editor names them.
	/// </summary>
	public static class enHotkeyTab
	{
		/// <summary>The toolbar shortcuts of the live dictation editor.</summary>
		public const int Toolbar = 0x01;
	}

	/// <summary>
	/// The settings tabs a hotkey belongs to, as the correction editor names them.
	/// </summary>
	[Flags]
	public enum enHotkeyTabs
	{
		/// <summary>No tab.</summary>
		None = 0,
		/// <summary>The correction editor's toolbar shortcuts.</summary>
		HkGALNENIASpeex = 0x02
	}

	/// <summary>
	/// The settings tabs a hotkey belongs to, as the device button handlers name them.
	/// </summary>
	public static class Tabs
	{
		/// <summary>The SpeechMike function buttons.</summary>
		public const int SpeechMike = 0x04;
	}

	/// <summary>
	/// The tab bits of a hotkey: combines with int masks (<c>&amp;</c>) and answers <see cref="HasFlag"/> for a flags enum.
	/// </summary>
	public struct HotkeyTabValue
	{
		private readonly int m_value;

		/// <summary>Creates the value.</summary>
		public HotkeyTabValue(int value) { m_value = value; }

		/// <summary>The bits.</summary>
		public static implicit operator int(HotkeyTabValue tab) { return tab.m_value; }

		/// <summary>A value of the bits.</summary>
		public static implicit operator HotkeyTabValue(int value) { return new HotkeyTabValue(value); }

		/// <summary>Whether every bit of the flag is set.</summary>
		public bool HasFlag(Enum flag)
		{
			int bits = Convert.ToInt32(flag);
			return (m_value & bits) == bits;
		}

		/// <summary>The bits as text.</summary>
		public override string ToString() { return m_value.ToString(); }
	}

	/// <summary>
	/// The function a hotkey is bound to.
	/// </summary>
	public class HotkeyFunction
	{
		/// <summary>The function.</summary>
		public enHotkeyableFunctionIDs FuncID { get; set; }
	}

	/// <summary>
	/// One hotkey of the user's settings: a key with modifiers, or a device button, bound to a function.
	/// </summary>
	public class HotkeyItem
	{
		/// <summary>Creates an empty hotkey.</summary>
		public HotkeyItem()
		{
			Function = new HotkeyFunction();
		}

		/// <summary>The bound function.</summary>
		public HotkeyFunction Function { get; set; }
		/// <summary>The key code (a <see cref="System.Windows.Forms.Keys"/> value).</summary>
		public int ScanCode { get; set; }
		/// <summary>Alt held.</summary>
		public bool Alt { get; set; }
		/// <summary>Ctrl held.</summary>
		public bool Ctrl { get; set; }
		/// <summary>Shift held.</summary>
		public bool Shift { get; set; }
		/// <summary>The tabs the hotkey belongs to.</summary>
		public HotkeyTabValue HotkeyTab { get; set; }
		/// <summary>Whether this is a SpeechMike function button.</summary>
		public bool IsSpeechMikeItem { get; set; }
		/// <summary>The button's function mask.</summary>
		public int SpeechMikeCode { get; set; }
		/// <summary>The device event of the button.</summary>
		public enAudioControlDeviceEvent DeviceButtonCode { get; set; }
		/// <summary>The key combination as the menus show it, e.g. "Ctrl+F9".</summary>
		public string ShortcutString { get; set; }
	}
}
