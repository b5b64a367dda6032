namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// What the recorder title shows after the product and mode.
	/// </summary>
	public enum TitleBarTextStyle
	{
		/// <summary>The name of the open dictation file.</summary>
		MachineName,
		/// <summary>A text the user enters.</summary>
		CustomText
	}
}
