// Stands in for the Infragistics WinForms progress bar (Infragistics.Win.UltraWinProgressBar) and the
// editor that embeds a control in grid cells (UltraControlContainerEditor): a plain ProgressBar and a
// component that remembers the control it draws cells with.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// A progress bar (0 to 100 by default) with the Infragistics flat/theme switches.
	/// </summary>
	public class UltraProgressBar : ProgressBar
	{
		/// <summary>Flat look (accepted, the plain bar has one look).</summary>
		public DefaultableBoolean UseFlatMode { get; set; }

		/// <summary>Drawn with the system theme (accepted).</summary>
		public DefaultableBoolean UseOsThemes { get; set; }

		/// <summary>The application style library is used (accepted).</summary>
		public bool UseAppStyling { get; set; }

		/// <summary>Style library name (accepted).</summary>
		public string StyleLibraryName { get; set; }

		/// <summary>Style set name (accepted).</summary>
		public string StyleSetName { get; set; }
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// An editor that shows grid cells through a control (RenderingControl), e.g. a progress bar in
	/// a cell.
	/// </summary>
	public class UltraControlContainerEditor : Component, ISupportInitialize
	{
		/// <summary>An editor owned by the container.</summary>
		public UltraControlContainerEditor(IContainer container)
		{
			container?.Add(this);
		}

		/// <summary>The control that holds the editor.</summary>
		public Control ContainingControl { get; set; }

		/// <summary>The control that draws the cells.</summary>
		public Control RenderingControl { get; set; }

		/// <summary>The control that edits a cell (the rendering control when not set).</summary>
		public Control EditingControl { get; set; }

		/// <summary>The name of the editor.</summary>
		public string Name { get; set; }

		/// <summary>Begins initialization.</summary>
		public void BeginInit() { }

		/// <summary>Ends initialization.</summary>
		public void EndInit() { }
	}
}
