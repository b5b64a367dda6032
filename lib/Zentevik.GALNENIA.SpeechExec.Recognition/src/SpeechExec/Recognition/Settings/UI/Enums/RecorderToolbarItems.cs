/*
 * Gives each toolbar and device function a numeric value in three bands: player, workflow and
 * editor items counted up from 1, recorder commands from 200 and device function items from 300.
 * None is 0 and Nothing is -1. ToolbarHelper uses a member's name as the tool key and to look up
 * its caption, so renaming a member changes both.
 */
namespace SpeechExec.Recognition.Settings.UI.Enums
{
	/// <summary>
	/// The player, workflow and device functions of the recognition and correction editors (the member
	/// name is the tool key), the recorder commands (CMD_…) and the device function items (TbItem…).
	/// </summary>
	public enum RecorderToolbarItems
	{
		None = 0,
		/// <summary>
		/// Nothing is kept apart from None, which is 0 and so the value of any field of this type
		/// that was never set.
		/// </summary>
		Nothing = -1,
		// player
		PlayPause = 1, Play_Pause, Playback, Stop, Record, Home, End, GoToStart, GoToEnd, FastForward, FastRewind,
		/// <summary>
		/// Each member's value depends on its position: Stop is 4 because Play_Pause and Playback
		/// come between it and PlayPause = 1. Inserting a member shifts every later value up to
		/// CMD_START_PLAYBACK.
		/// </summary>
		UnmarkFastForward, ForwardOne, RewindOne, PerWord, PreviusWord, PreviusBlock,
		MarkNextWord, MarkPreviousWord, MarkPreviousWordContinously,
		// volume, speed, tone
		Volume, VolumeIncrease, VolumeDecrease, ButtonVolumeIncrease, ButtonVolumeDecrease, IncreaseVolumeWAV, DecreaseVolumeWAV,
		ShowVolumeSlideControl, VolumeMeter, Speed, SpeedIncrease, SpeedDecrease, IncreaseSpeed, DecreaseSpeed, ResetSpeed,
		Tone, ToneIncrease, ToneDecrease, IncreasePitch, DecreasePitch, ResetPitch,
		// workflow
		Save, Finish, FinishAndArchive, FinishAndDraft, Suspend, Cancel, CancelEditing, Close, Restore,
		SendToCorrection, SendForCorrection, EndTopic, ContinuousEndTopic, Print, Help, DictationProperties,
		RecordingOptionsMenu, ShowIdxFileCopyDebugPopup,
		// recognition
		CorrectionDialog, SpellDialog, TrainWord, NewWord, VocabularyEditor, AudioSetup,
		// playback options
		PlaybackLoopBlock, PlaybackLoopBlockOnce, PlaybackPauseInSeconds, PlaybackPauseLong, PlaybackPauseMedium, PlaybackPauseReset,
		PlaybackStartAtCorrection, PlaybackStartAtSelection, PlaybackStartAtSelectionStop, PlaybackStartFromBeginning,
		PlaybackStopAtCorrection, PlaybackStopAtEnd, ReplaceSpeed, ReplaceSpeedContinueInNextLine, ReplaceSpeedCopy,
		ReplaceSpeedOverwrite, ReplaceSpeedRemainInCurrentLine, ReplaceSpeedScrollToEnd, ReplaceSpeedScrollToStart,
		LabelAtPosition, LabelRemove, RestoreAudio, UndoAudio,
		// recorder commands
		CMD_START_PLAYBACK = 200, CMD_STOP_PLAYBACK, CMD_TOGGLE_DICTATION, CMD_TOGGLE_RECORDING, CMD_DICTATE_SPELL,
		/// <summary>
		/// CMD_STOP_PLAYBACK is 201. Its fallback caption drops the underscores and, as every
		/// letter is upper case, adds no spaces, so it reads CMDSTOPPLAYBACK unless
		/// TOOL_CAPTION_CMD_STOP_PLAYBACK is found.
		/// </summary>
		CMD_DICTATE_VERVOLG, CMD_CORRECT_SPELLING, CMD_CORRECT_SPELLBACK, CMD_CORRECT_NONEXTORIA, CMD_CORRECT_VORIGETEKST,
		CMD_SM_BUTTON_1, CMD_SM_BUTTON_2, CMD_SM_CONNECTED, CMD_SM_DEVICE_STOP,
		// device function items
		TbItemNone = 300, TbItemPlayAudio, TbItemFastForwardAudio, TbItemRewindAudio, TbItemNextAudioFile, TbItemRecordStandby,
		/// <summary>
		/// Counting from TbItemNone = 300, TbItemPlayAudio is 301 and TbItemRecordingToggle is 306.
		/// </summary>
		TbItemRecordingToggle, TbItemStartEditing, TbItemStartEditingPressed, TbItemStartRecording, TbItemStartRecordingPressed,
		TbItemStopRecording, TbItemAutoIncorDCphWhilstRecording, TbItemAutoIncorrCphOsSpchBack
	}
}
