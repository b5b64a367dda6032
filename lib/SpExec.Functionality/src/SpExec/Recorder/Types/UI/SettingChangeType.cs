namespace SpExec.Recorder.Types.UI
{
	/// <summary>
	/// The direction of a volume, speed, tone or recording volume step.
	/// </summary>
	public enum SettingChangeType
	{
		/// <summary>One step up.</summary>
		Increase,
		/// <summary>One step down.</summary>
		Decrease
	}
}
