namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// The kind of device that raised an audio control event.
	/// </summary>
	public enum AudioControlDeviceType
	{
		/// <summary>A SpeechMike.</summary>
		SpeechMike,
		/// <summary>A foot control.</summary>
		FootControl,
		/// <summary>The keyboard (hotkeys).</summary>
		Keyboard
	}
}
