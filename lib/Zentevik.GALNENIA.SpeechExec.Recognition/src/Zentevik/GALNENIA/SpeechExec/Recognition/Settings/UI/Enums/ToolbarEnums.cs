namespace Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums
{
	/// <summary>
	/// The text tools of the recognition and correction toolbars (the member name is the tool key).
	/// None and Nothing are both "no tool".
	/// </summary>
	public enum RTFToolbarItems
	{
		None = 0,
		Nothing = 0,
		Print = 1, PrintPreview, Preview, Cut, Copy, Paste, Undo, Redo, Find,
		Bold, Italic, Underline, StrikeOut, StrikeThrough, Strikethrough, Bullets, Numbering,
		LeftAlign, AlignLeft, CenterAlign, Center, AlignCenter, RightAlign, AlignRight,
		FontFamilyName, Font, FontName, FontSize, Capitalize, Capping, Merge,
		DictationProperties, CloseRTFWindow
	}

	/// <summary>
	/// The toolbars of the recognition and correction editors (the member name is the toolbar key).
	/// </summary>
	public enum Toolbars
	{
		Menu, MenuTlBar, Recording, RecordingTlBar, Workflow, WorkflowTlBar, RTFEdit, EditTlBar, RTFFormat, FormatTlBar, RTFSetting
	}

	/// <summary>
	/// The menus of the recognition and correction editors (the member name is the menu key).
	/// </summary>
	public enum PopupMenus
	{
		File, Edit, Dictation, SR, Settings, Help, Volume, Speed, Tone
	}
}
