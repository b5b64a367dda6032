/*
 * Virtual wrapper around Control.FindForm, so tests can override the lookup of a control's parent
 * form.
 */
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Utility
{
	public class ControlUtilities
	{
		// easier to stub when protected style
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public virtual Form FindForm(Control c)
		{
			Trace.LogEnter("ControlUtilities", "FindForm");
			// Returns null when the control is not placed on a form.
			return c.FindForm();
		}
	}
}
