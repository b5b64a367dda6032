namespace SpExec.Recorder.UI.Wpf
{
	/// <summary>
	/// The images of the recorder's transport buttons, one per button and visual state; the
	/// IDToImageConverter turns each into the pack URI of its file.
	/// </summary>
	public enum RecorderAudioFunctionalityImages
	{
		Record,
		Record_mouseover,
		Record_pressed,
		Play,
		Play_mouseover,
		Play_pressed,
		Pause,
		Pause_mouseover,
		Pause_pressed,
		Stop,
		Stop_mouseover,
		Stop_pressed,
		FastRewind,
		FastRewind_mouseover,
		FastRewind_pressed,
		FastForward,
		FastForward_mouseover,
		FastForward_pressed,
		Home,
		Home_mouseover,
		Home_pressed,
		End,
		End_mouseover,
		End_pressed
	}
}
