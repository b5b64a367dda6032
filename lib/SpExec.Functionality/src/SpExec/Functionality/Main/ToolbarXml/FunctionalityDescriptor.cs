namespace SpExec.Functionality.Main.ToolbarXml
{
	/// <summary>
	/// One tool of a toolbar layout: its functionality and whether it is shown.
	/// </summary>
	public class FunctionalityDescriptor
	{
		/// <summary>
		/// The functionality the tool runs.
		/// </summary>
		public MainFunctionality Functionality { get; set; }

		/// <summary>
		/// Whether the tool is shown.
		/// </summary>
		public bool IsVisible { get; set; }

		/// <summary>
		/// Whether the tool is always shown and can't be hidden.
		/// </summary>
		public bool IsAlwaysVisible { get; set; }
	}
}
