using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// A panel drawn with rounded corners: the area outside the corners takes the parent's colour and
	/// a one-pixel border follows the rounded outline.
	/// </summary>
	public class RoundedPanel : Panel
	{
		private int m_curvature;

		/// <summary>Creates the panel.</summary>
		public RoundedPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BorderColor = Color.FromArgb(42, 90, 125);
		}

		/// <summary>Radius of the corners in pixels (0: square corners).</summary>
		public int Curvature
		{
			get { return m_curvature; }
			set
			{
				m_curvature = value < 0 ? 0 : value;
				Invalidate();
			}
		}

		/// <summary>Colour of the border.</summary>
		public Color BorderColor { get; set; }

		/// <summary>
		/// The rounded outline of a rectangle with corners of <paramref name="radius"/>.
		/// </summary>
		public static GraphicsPath GetRoundedPath(Rectangle bounds, int radius)
		{
			GraphicsPath path = new GraphicsPath();
			int diameter = System.Math.Min(radius * 2, System.Math.Min(bounds.Width, bounds.Height));
			if (diameter <= 0)
			{
				path.AddRectangle(bounds);
				return path;
			}
			path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180, 90);
			path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270, 90);
			path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
			path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return path;
		}

		/// <summary>Paints the rounded background and border.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Color outside = Parent != null ? Parent.BackColor : BackColor;
			e.Graphics.Clear(outside);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
			using (GraphicsPath path = GetRoundedPath(bounds, m_curvature))
			using (SolidBrush brush = new SolidBrush(BackColor))
			using (Pen pen = new Pen(BorderColor))
			{
				e.Graphics.FillPath(brush, path);
				e.Graphics.DrawPath(pen, path);
			}
			base.OnPaint(e);
		}
	}
}
