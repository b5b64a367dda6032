namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// Where the title bar of the compact recorder goes.
	/// </summary>
	public enum TitleBarInCompactModeType
	{
		/// <summary>The title moves below the content when the window is dragged above the screen edge.</summary>
		Automatic,
		/// <summary>The title always stays on top.</summary>
		AlwaysDisplay
	}
}
