// Stand-in for the Infragistics WinForms "Misc" controls (Infragistics.Win.Misc): button, label,
// group box and panel, each built on its plain WinForms twin. Types are partial so other files may
// add members.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>Group box drawing styles (accepted and ignored).</summary>
	public enum GroupBoxViewStyle { Default, Standard, XP, VisualStudio2005, Office2003, Office2007, Office2010, Rectangular }

	/// <summary>Where a group box shows its header (accepted and ignored).</summary>
	public enum GroupBoxHeaderPosition { Default, TopOnBorder, TopInsideBorder, TopOutsideBorder, LeftOnBorder, BottomOnBorder, RightOnBorder }

	/// <summary>Button on <see cref="Button"/>; <see cref="Appearance"/> gives its colours and image.</summary>
	public partial class UltraButton : Button
	{
		private Appearance m_appearance;
		private Appearance m_hotTrackAppearance;

		/// <summary>Look of the button.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); if (value != null && value.Image is Image) { ImageAlign = ContentAlignment.MiddleCenter; } }
		}

		/// <summary>Look while the mouse is over the button: its image replaces the normal one.</summary>
		public Appearance HotTrackAppearance
		{
			get { return m_hotTrackAppearance ?? (m_hotTrackAppearance = new Appearance()); }
			set { m_hotTrackAppearance = value; }
		}

		/// <summary>Drawing style; Borderless and the seamless styles draw a flat button without border.</summary>
		public UIElementButtonStyle ButtonStyle
		{
			get { return m_buttonStyle; }
			set
			{
				m_buttonStyle = value;
				if (value == UIElementButtonStyle.Borderless || value == UIElementButtonStyle.Office2010ButtonSeamlessOnTab)
				{
					FlatStyle = FlatStyle.Flat;
					FlatAppearance.BorderSize = 0;
				}
			}
		}
		private UIElementButtonStyle m_buttonStyle;

		/// <summary>Size of the image (ignored: the image is drawn at its own size).</summary>
		public Size ImageSize { get; set; }
		/// <summary>Whether the focus rectangle shows (ignored).</summary>
		public bool ShowFocusRect { get; set; }
		/// <summary>Whether the outline shows (ignored).</summary>
		public bool ShowOutline { get; set; }
		/// <summary>Flat mode (ignored).</summary>
		public DefaultableBoolean UseFlatMode { get; set; }
		/// <summary>Hot tracking: whether <see cref="HotTrackAppearance"/> is used.</summary>
		public DefaultableBoolean UseHotTracking { get; set; }
		/// <summary>OS themes (ignored).</summary>
		public DefaultableBoolean UseOsThemes { get; set; }

		/// <summary>Shows the hot-track image.</summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (UseHotTracking != DefaultableBoolean.False && m_hotTrackAppearance != null && m_hotTrackAppearance.Image is Image)
			{
				Image = (Image)m_hotTrackAppearance.Image;
			}
		}

		/// <summary>Restores the normal image.</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_hotTrackAppearance != null && m_hotTrackAppearance.Image is Image && m_appearance != null)
			{
				Image = m_appearance.Image as Image;
			}
		}
	}

	/// <summary>Label on <see cref="Label"/>.</summary>
	public partial class UltraLabel : Label
	{
		private Appearance m_appearance;

		/// <summary>Look of the label.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); }
		}

		/// <summary>Outer border: None keeps none, any other style draws a single line.</summary>
		public UIElementBorderStyle BorderStyleOuter
		{
			get { return m_borderStyleOuter; }
			set { m_borderStyleOuter = value; BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? BorderStyle.None : BorderStyle.FixedSingle; }
		}
		private UIElementBorderStyle m_borderStyleOuter;
	}

	/// <summary>Group box on <see cref="GroupBox"/>.</summary>
	public partial class UltraGroupBox : GroupBox, ISupportInitialize
	{
		private Appearance m_appearance;
		private Appearance m_headerAppearance;

		/// <summary>Look of the box.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); }
		}

		/// <summary>Look of the header (ignored: a font here would pass to every child).</summary>
		public Appearance HeaderAppearance
		{
			get { return m_headerAppearance ?? (m_headerAppearance = new Appearance()); }
			set { m_headerAppearance = value; }
		}

		/// <summary>Drawing style (ignored).</summary>
		public GroupBoxViewStyle ViewStyle { get; set; }
		/// <summary>Header position (ignored).</summary>
		public GroupBoxHeaderPosition HeaderPosition { get; set; }

		/// <summary>Designer init start (nothing to do).</summary>
		public void BeginInit() { }
		/// <summary>Designer init end (nothing to do).</summary>
		public void EndInit() { }
	}

	/// <summary>Panel on <see cref="Panel"/>; child controls go into <see cref="ClientArea"/>.</summary>
	public partial class UltraPanel : Panel, ISupportInitialize
	{
		private readonly Panel m_clientArea;
		private Appearance m_appearance;

		/// <summary>Creates the panel with its client area.</summary>
		public UltraPanel()
		{
			m_clientArea = new Panel();
			m_clientArea.Dock = DockStyle.Fill;
			m_clientArea.BackColor = Color.Transparent;
			Controls.Add(m_clientArea);
		}

		/// <summary>The area that holds the child controls.</summary>
		public Panel ClientArea { get { return m_clientArea; } }

		/// <summary>Look of the panel.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); }
		}

		/// <summary>Designer init start (nothing to do).</summary>
		public void BeginInit() { }
		/// <summary>Designer init end (nothing to do).</summary>
		public void EndInit() { }
	}
}
