namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// The colour of the audio state text (recording modes in full colour, standby in light colour).
	/// </summary>
	public enum AudioStateDescriptionColor
	{
		/// <summary>The normal text colour.</summary>
		None,
		/// <summary>Insert recording.</summary>
		Red,
		/// <summary>Overwrite recording.</summary>
		Orange,
		/// <summary>Append recording.</summary>
		Green,
		/// <summary>Insert standby.</summary>
		LightRed,
		/// <summary>Overwrite standby.</summary>
		LightOrange,
		/// <summary>Append standby.</summary>
		LightGreen,
		/// <summary>Special instruction recording.</summary>
		Yellow
	}
}
