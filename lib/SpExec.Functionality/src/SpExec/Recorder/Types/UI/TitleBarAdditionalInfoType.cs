namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// The position information put before the recorder title.
	/// </summary>
	public enum TitleBarAdditionalInfoType
	{
		/// <summary>Nothing.</summary>
		None,
		/// <summary>The played part in percent.</summary>
		RemainingFraction,
		/// <summary>The time played.</summary>
		SecondsPlayed,
		/// <summary>The time left.</summary>
		SecondsRemaining
	}
}
