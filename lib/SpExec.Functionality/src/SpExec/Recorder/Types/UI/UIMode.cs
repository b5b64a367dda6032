namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// How the recorder window is laid out.
	/// </summary>
	public enum UIMode
	{
		/// <summary>The full window with menus and all buttons.</summary>
		None,
		/// <summary>The small window: transport buttons and position bar only.</summary>
		Compact
	}
}
