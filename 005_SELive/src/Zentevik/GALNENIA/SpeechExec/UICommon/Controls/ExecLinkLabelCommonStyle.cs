using SpeechExec.Core.UI.WinForms.Styling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// ExecLinkLabel using the default fore color of the common style.
	/// </summary>
	public class ExecLinkLabelCommonStyle : ExecLinkLabel
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ExecLinkLabelCommonStyle()
		{
			// Gives every instance the shared default fore color from StyleConstants.
			Trace.LogEnter("ExecLinkLabelCommonStyle", "ExecLinkLabelCommonStyle");
			
			ForeColor = StyleConstants.DefaultForeColor;
		}
	
		#endregion
	}
}
