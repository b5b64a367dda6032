namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// State of the audio player / recorder. The correction player reports Playing, FastForwarding,
	/// Rewinding and Paused (a finished play list or wind, or a stop); the recorder uses the rest.
	/// </summary>
	public enum AudioState
	{
		/// <summary>No audio open.</summary>
		Closed = 0,
		/// <summary>Not known.</summary>
		Invalid,
		/// <summary>Stopped at a position.</summary>
		Stopped,
		/// <summary>Stop requested (recorder).</summary>
		Stop,
		/// <summary>Paused: nothing is playing or winding.</summary>
		Paused,
		/// <summary>Playing.</summary>
		Playing,
		/// <summary>Play requested (recorder).</summary>
		Play,
		/// <summary>Playback requested (recorder).</summary>
		Playback,
		/// <summary>Winding forward.</summary>
		FastForwarding,
		/// <summary>Fast forward requested (recorder).</summary>
		FastForward,
		/// <summary>Winding backward.</summary>
		Rewinding,
		/// <summary>Rewind requested (recorder).</summary>
		Rewind,
		/// <summary>Fast rewind requested (recorder).</summary>
		FastRewind,
		/// <summary>Recording.</summary>
		Recording,
		/// <summary>Ready to record.</summary>
		RecordingStandby,
		/// <summary>Recording in insert mode.</summary>
		Insert,
		/// <summary>Recording a spoken instruction.</summary>
		SpokenInstructionRecording,
		/// <summary>Playing, muted.</summary>
		MutePlaying,
		/// <summary>Recording, muted.</summary>
		MuteRecording,
		/// <summary>Ready to record, muted.</summary>
		MuteRecordingStandby,
		/// <summary>Playing while ready to record, muted.</summary>
		MutePlayRecordingStandby
	}
}
