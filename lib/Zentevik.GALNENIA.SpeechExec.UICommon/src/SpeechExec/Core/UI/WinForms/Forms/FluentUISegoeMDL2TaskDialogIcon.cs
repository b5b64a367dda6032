using System.Windows.Forms;

namespace SpeechExec.Core.UI.WinForms.Forms
{
	/// <summary>
	/// The symbol of a task dialog's command button; it also tells the result the button closes the
	/// dialog with (Cancel: No, any other: Yes).
	/// </summary>
	public enum FluentUISegoeMDL2TaskDialogIcon
	{
		/// <summary>Overwrite the file.</summary>
		FileOverwrite,
		/// <summary>Cancel the operation.</summary>
		Cancel
	}

	/// <summary>
	/// Command buttons of a task dialog given by a symbol.
	/// </summary>
	public static class FrmTaskDialogIconExtensions
	{
		/// <summary>
		/// Button <paramref name="index"/> closes the dialog with No for the Cancel symbol, else with Yes.
		/// </summary>
		public static void SetButtonOptions(this FrmTaskDialog dialog, int index, string title, string description, FluentUISegoeMDL2TaskDialogIcon icon)
		{
			DialogResult result = icon == FluentUISegoeMDL2TaskDialogIcon.Cancel ? DialogResult.No : DialogResult.Yes;
			dialog.SetButtonOptions(index, title, description, (int)result, null);
		}
	}
}
