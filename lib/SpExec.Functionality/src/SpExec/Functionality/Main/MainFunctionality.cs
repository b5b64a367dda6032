namespace SpExec.Functionality.Main
{
	/// <summary>
	/// Functions of the main window that the toolbars offer.
	/// </summary>
	public enum MainFunctionality
	{
		Login,
		BuyLicense,
		DictationShowError,
		TranscriptionServerShowError,
		SpeechMikeFullscreen,
		FootControlSetting,
		LaunchInterplayScriptLibrary,
		OpenRecorderToSetCommandsFunctionalityGuid,
		FIDM_STARTSPEECHMIKERECORDING,
		FIDM_STARTSPEECHMIKEPLAYBACK,
		FIDM_BUTTON_SEND,
		FIDM_PROGRESS_MODE,
		FIDM_ASRPROFILEMIGRATION,
		// The cloud drive functions: shown or hidden for the moment by the connection state.
		NEW_DICT,
		CLEAR_UPLOAD_QUEUE,
		GET_TRANSCRIPTION,
		SEND_TO_SPEECHLIVESR,
		SEND_TO_TS_TOOL,
		SEND_TO_TS_TIP,
		SEND_TO_ASR_TOOL,
	}
}
