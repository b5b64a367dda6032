using Zentevik.GALNENIA.SpeechExec;
using System.Windows.Forms;
using System.Reflection;

namespace SpeechExec.Core.UI.WinForms.Forms
{
	/// <summary>
	/// Root of the product's forms: the help topic of the form and whether its position is restored.
	/// </summary>
	public class FrmCoreBase : Form
	{
		private bool m_bRestorePositionInFirstPaint = true;

		/// <summary>
		/// When true (the default), the form is placed where a form of the same name last was.
		/// </summary>
		public bool RestorePositionInFirstPaint
		{
			get { return m_bRestorePositionInFirstPaint; }
			set { m_bRestorePositionInFirstPaint = value; }
		}

		/// <summary>
		/// The help topic of the form.
		/// </summary>
		public int HelpID { get; set; }

		/// <summary>
		/// The help file of the form: a help wrapper with a Help(int topicId) method (the product's
		/// HelpWrapper lives in the WPF core assembly, which this WinForms layer does not reference).
		/// </summary>
		public object HelpWrapperObject { get; set; }

		/// <summary>
		/// Opens the form's help topic.
		/// </summary>
		public void ShowHelp()
		{
			Trace.LogEnter("FrmCoreBase", "ShowHelp");
			object wrapper = HelpWrapperObject;
			MethodInfo help = wrapper == null ? null : wrapper.GetType().GetMethod("Help", new[] { typeof(int) });
			if (help != null)
			{
				help.Invoke(wrapper, new object[] { HelpID });
			}
		}
	}
}
