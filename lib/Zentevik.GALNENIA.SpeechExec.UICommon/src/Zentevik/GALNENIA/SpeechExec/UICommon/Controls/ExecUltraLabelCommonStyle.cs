using Infragistics.Win.Misc;
using SpeechExec.Core.UI.WinForms.Styling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// Label in the common style.
	/// </summary>
	public class ExecUltraLabelCommonStyle : UltraLabel
	{
		/// <summary>
		/// Creates the label with the common fore colour and transparent back.
		/// </summary>
		public ExecUltraLabelCommonStyle()
		{
			Trace.LogEnter("ExecUltraLabelCommonStyle", "ExecUltraLabelCommonStyle");
			ForeColor = StyleConstants.DefaultForeColor;
			BackColor = System.Drawing.Color.Transparent;
		}
	}
}
