namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// A recorder command the host is told about before it runs.
	/// </summary>
	public enum UIControlEvent
	{
		/// <summary>The dictation is closed.</summary>
		Close,
		/// <summary>The recorder is left without finishing.</summary>
		Exit,
		/// <summary>The dictation is finished.</summary>
		Finish,
		/// <summary>The dictation is suspended.</summary>
		Suspend,
		/// <summary>The first custom button.</summary>
		Custom1,
		/// <summary>The second custom button.</summary>
		Custom2,
		/// <summary>The third custom button.</summary>
		Custom3,
		/// <summary>The fourth custom button.</summary>
		Custom4
	}
}
