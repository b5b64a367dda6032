// Stand-in for the Infragistics WinForms "Misc" controls and colour table: the members the offline
// recognition panel (003) needs beyond Misc.cs and Misc.Extra.cs.
using System.Drawing;

namespace Infragistics.Win.Misc
{
	/// <summary>Border styles of a group box.</summary>
	public enum GroupBoxBorderStyle { Default, None, Rectangular3D, RectangularInset, RectangularRaised, RectangularSolid, RectangularDouble, Rounded, HeaderDouble, HeaderSolid }

	/// <summary>Padding inside a group box.</summary>
	public class GroupBoxContentPadding
	{
		/// <summary>Padding in pixels.</summary>
		public int Left { get; set; }
		/// <summary>Padding in pixels.</summary>
		public int Top { get; set; }
		/// <summary>Padding in pixels.</summary>
		public int Right { get; set; }
		/// <summary>Padding in pixels.</summary>
		public int Bottom { get; set; }
	}

	public partial class UltraGroupBox
	{
		private readonly GroupBoxContentPadding m_contentPadding = new GroupBoxContentPadding();

		/// <summary>Border style (drawn as the plain group box).</summary>
		public GroupBoxBorderStyle BorderStyle { get; set; }
		/// <summary>Padding inside the box (ignored).</summary>
		public GroupBoxContentPadding ContentPadding { get { return m_contentPadding; } }
	}
}

namespace Infragistics.Win
{
	public partial class Appearance
	{
		/// <summary>Border alpha (ignored).</summary>
		public Alpha BorderAlpha { get; set; }
	}

	/// <summary>The colours of the Office 2007 look.</summary>
	public static class Office2007ColorTable
	{
		private static readonly Office2007Colors m_colors = new Office2007Colors();
		/// <summary>The colours.</summary>
		public static Office2007Colors Colors { get { return m_colors; } }
	}

	/// <summary>Colours of the Office 2007 look (fixed blue scheme).</summary>
	public class Office2007Colors
	{
		/// <summary>Button text.</summary>
		public Color ButtonForeColor { get { return Color.FromArgb(21, 66, 139); } }
		/// <summary>Light end of a hot button.</summary>
		public Color ButtonHighlightGradientLight { get { return Color.FromArgb(255, 244, 204); } }
		/// <summary>Dark end of a hot button.</summary>
		public Color ButtonHighlightGradientDark { get { return Color.FromArgb(255, 214, 154); } }
		/// <summary>Border of a hot button.</summary>
		public Color ButtonHighlightBorderGradientDark { get { return Color.FromArgb(194, 169, 118); } }
	}
}

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>Look of a scroll bar (ignored).</summary>
	public class ScrollBarLook
	{
		/// <summary>Look of the track.</summary>
		public Appearance TrackAppearance { get; set; }
	}
}
