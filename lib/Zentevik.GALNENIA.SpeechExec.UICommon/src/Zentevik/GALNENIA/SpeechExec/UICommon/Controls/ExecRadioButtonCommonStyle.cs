using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Styling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// Radio button in the common style.
	/// </summary>
	public class ExecRadioButtonCommonStyle : RadioButton
	{
		/// <summary>
		/// Creates the radio button with the common fore colour.
		/// </summary>
		public ExecRadioButtonCommonStyle()
		{
			Trace.LogEnter("ExecRadioButtonCommonStyle", "ExecRadioButtonCommonStyle");
			ForeColor = StyleConstants.DefaultForeColor;
		}
	}
}
