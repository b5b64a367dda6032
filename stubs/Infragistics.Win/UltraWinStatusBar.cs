// Stand-in for the Infragistics WinForms status bar (Infragistics.Win.UltraWinStatusBar) on StatusStrip:
// its Text is shown in one label that fills the bar.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>Drawing style (accepted and ignored).</summary>
	public enum ViewStyle { Default, Standard, Office2003, Office2007, VisualStudio2005 }

	/// <summary>A status bar showing one text.</summary>
	public class UltraStatusBar : StatusStrip
	{
		private readonly ToolStripStatusLabel m_label = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

		/// <summary>Creates the bar.</summary>
		public UltraStatusBar()
		{
			Items.Add(m_label);
			SizingGrip = false;
		}

		/// <summary>The text shown.</summary>
		public override string Text
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		/// <summary>Drawing style.</summary>
		public ViewStyle ViewStyle { get; set; }
		/// <summary>Style set name (ignored).</summary>
		public string StyleSetName { get; set; }
		/// <summary>Style library name (ignored).</summary>
		public string StyleLibraryName { get; set; }

		/// <summary>Whether the size grip is shown.</summary>
		public DefaultableBoolean SizeGripVisible
		{
			get { return SizingGrip ? DefaultableBoolean.True : DefaultableBoolean.False; }
			set { SizingGrip = value == DefaultableBoolean.True; }
		}
	}
}
