using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Styling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// Combo box in the common style.
	/// </summary>
	public class ExecComboBoxCommonStyle : ComboBox
	{
		/// <summary>
		/// Creates the combo box with the common fore colour.
		/// </summary>
		public ExecComboBoxCommonStyle()
		{
			Trace.LogEnter("ExecComboBoxCommonStyle", "ExecComboBoxCommonStyle");
			ForeColor = StyleConstants.DefaultForeColor;
		}
	}
}
