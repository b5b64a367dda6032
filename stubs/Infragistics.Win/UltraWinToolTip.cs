// Stand-in for the Infragistics WinForms tool tip manager (Infragistics.Win.UltraWinToolTip), built on
// the plain WinForms ToolTip: one tip text (title and text) per control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>The tip of one control.</summary>
	public class UltraToolTipInfo
	{
		/// <summary>Creates an empty tip.</summary>
		public UltraToolTipInfo() { }
		/// <summary>Creates a tip.</summary>
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			ToolTipText = toolTipText;
			ToolTipTitle = toolTipTitle;
			Enabled = enabled;
		}

		/// <summary>Text of the tip.</summary>
		public string ToolTipText { get; set; }
		/// <summary>Text of the tip with formatting (shown as plain text).</summary>
		public string ToolTipTextFormatted { get; set; }
		/// <summary>Title of the tip.</summary>
		public string ToolTipTitle { get; set; }
		/// <summary>Whether the tip shows (False hides it).</summary>
		public DefaultableBoolean Enabled { get; set; }
	}

	/// <summary>Standard tip images.</summary>
	public enum ToolTipImage { Default, None, Error, Info, Warning }

	/// <summary>Shows the tips set for controls.</summary>
	public class UltraToolTipManager : Component
	{
		private readonly ToolTip m_toolTip = new ToolTip();
		private readonly System.Collections.Generic.Dictionary<Control, UltraToolTipInfo> m_infos = new System.Collections.Generic.Dictionary<Control, UltraToolTipInfo>();

		/// <summary>Creates the manager.</summary>
		public UltraToolTipManager() { }

		/// <summary>Creates the manager in <paramref name="container"/>.</summary>
		public UltraToolTipManager(IContainer container)
		{
			if (container != null) { container.Add(this); }
		}

		/// <summary>Time in ms a tip stays.</summary>
		public int AutoPopDelay
		{
			get { return m_toolTip.AutoPopDelay; }
			set { m_toolTip.AutoPopDelay = value; }
		}

		/// <summary>The control whose children get tips.</summary>
		public Control ContainingControl { get; set; }
		/// <summary>Drawing style (ignored).</summary>
		public ToolTipDisplayStyle DisplayStyle { get; set; }

		/// <summary>The tip of <paramref name="control"/>, created empty when it has none.</summary>
		public UltraToolTipInfo GetUltraToolTip(Control control)
		{
			UltraToolTipInfo info;
			if (!m_infos.TryGetValue(control, out info))
			{
				info = new UltraToolTipInfo();
				m_infos[control] = info;
			}
			return info;
		}

		/// <summary>Sets the tip of <paramref name="control"/> and shows it on hover.</summary>
		public void SetUltraToolTip(Control control, UltraToolTipInfo info)
		{
			m_infos[control] = info;
			string text = info == null || info.Enabled == DefaultableBoolean.False ? null : (info.ToolTipText ?? info.ToolTipTextFormatted);
			m_toolTip.ToolTipTitle = info == null ? "" : (info.ToolTipTitle ?? "");
			m_toolTip.SetToolTip(control, text);
		}

		/// <summary>Releases the plain tool tip.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) { m_toolTip.Dispose(); }
			base.Dispose(disposing);
		}
	}
}
