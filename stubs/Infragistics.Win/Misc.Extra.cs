// Stand-in for the Infragistics WinForms "Misc" controls: the members the device configuration
// wizard (001) needs beyond Misc.cs (style library names, a panel border in Infragistics terms, and a
// label that follows later changes of its appearance).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		/// <summary>Name of the style library the label takes its look from (kept, not applied).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Name of the style set in that library (kept, not applied).</summary>
		public string StyleSetName { get; set; }

		/// <summary>
		/// Applies the appearance again (callers change its colours and alignment after assigning
		/// it) and draws its background image stretched over the label.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (m_appearance != null)
			{
				if (!m_appearance.BackColor.IsEmpty && BackColor != m_appearance.BackColor) { BackColor = m_appearance.BackColor; }
				if (!m_appearance.ForeColor.IsEmpty && ForeColor != m_appearance.ForeColor) { ForeColor = m_appearance.ForeColor; }
				ContentAlignment align = Align(m_appearance.TextHAlign, m_appearance.TextVAlign, TextAlign);
				if (align != TextAlign) { TextAlign = align; }
			}
			base.OnPaintBackground(e);
			Image background = m_appearance == null ? null : m_appearance.ImageBackground;
			if (background != null)
			{
				e.Graphics.DrawImage(background, ClientRectangle);
			}
		}

		private static ContentAlignment Align(HAlign h, VAlign v, ContentAlignment current)
		{
			int col = h == HAlign.Left ? 0 : h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : Column(current);
			int row = v == VAlign.Top ? 0 : v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : Row(current);
			return (ContentAlignment)(1 << (row * 4 + col));
		}

		private static int Column(ContentAlignment a)
		{
			int bit = 0;
			while ((1 << bit) != (int)a) { bit++; }
			return bit % 4;
		}

		private static int Row(ContentAlignment a)
		{
			int bit = 0;
			while ((1 << bit) != (int)a) { bit++; }
			return bit / 4;
		}
	}

	public partial class UltraGroupBox
	{
		/// <summary>Name of the style library the box takes its look from (kept, not applied).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Name of the style set in that library (kept, not applied).</summary>
		public string StyleSetName { get; set; }
	}

	public partial class UltraPanel
	{
		private UIElementBorderStyle m_borderStyle;

		/// <summary>Border: None (or Default) draws none, any other style a single line.</summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set
			{
				m_borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
					? System.Windows.Forms.BorderStyle.None
					: System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
	}
}
