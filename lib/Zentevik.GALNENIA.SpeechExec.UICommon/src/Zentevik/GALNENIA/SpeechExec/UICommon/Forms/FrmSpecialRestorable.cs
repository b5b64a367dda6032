using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A form that may be switched between sizable and fixed size while it is open.
	/// </summary>
	public class FrmSpecialRestorable : FrmBase
	{
		/// <summary>
		/// Whether the user may size the form.
		/// </summary>
		protected bool _sizeable = true;

		/// <summary>
		/// Makes the form sizable (and maximizable) or fixed.
		/// </summary>
		public virtual void SetSizable(bool sizeable)
		{
			Trace.LogEnter("FrmSpecialRestorable", "SetSizable", "{0}", sizeable);
			_sizeable = sizeable;
			FormBorderStyle = sizeable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
			MaximizeBox = sizeable;
		}
	}
}
