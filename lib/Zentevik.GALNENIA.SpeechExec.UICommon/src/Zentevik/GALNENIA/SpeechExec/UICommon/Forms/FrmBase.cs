using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Core.UI.WinForms.Styling;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// Base of the product's WinForms dialogs: the common background, and the size the user last
	/// gave a form of the same name, restored when the form first paints.
	/// </summary>
	public class FrmBase : FrmCoreBase
	{
		private static readonly Dictionary<string, Size> m_savedSizes = new Dictionary<string, Size>();
		private bool m_bRestoreSizeInFirstPaint = true;
		private bool m_bFirstPaintDone;

		/// <summary>
		/// Creates the form with the common background colour.
		/// </summary>
		public FrmBase()
		{
			Trace.LogEnter("FrmBase", "FrmBase");
			BackColor = StyleConstants.DefaultWindowBackgroundColor;
		}

		/// <summary>
		/// When true (the default), the first paint gives the form the size it had when a form of
		/// the same name last closed. Fixed-size dialogs set it to false.
		/// </summary>
		public bool RestoreSizeInFirstPaint
		{
			get { return m_bRestoreSizeInFirstPaint; }
			set { m_bRestoreSizeInFirstPaint = value; }
		}

		/// <summary>
		/// Restores the saved size on the first paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!m_bFirstPaintDone)
			{
				m_bFirstPaintDone = true;
				Size size;
				if (m_bRestoreSizeInFirstPaint && m_savedSizes.TryGetValue(Name, out size))
				{
					Size = size;
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Remembers the size for the next form of this name.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				m_savedSizes[Name] = Size;
			}
			base.OnFormClosed(e);
		}
	}
}
