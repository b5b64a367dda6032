// Stand-in for the Infragistics WinForms tab control: the members the device configuration wizard
// (001) needs beyond UltraWinTabControl.cs (removing a tab, and the wizard style that hides the tab
// headers so the program moves between pages itself).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>Drawing styles of the tab control; Wizard shows no tab headers.</summary>
	public enum UltraTabControlStyle { Default, Flat, Wizard, Office2003, Office2007Ribbon, VisualStudio2005, PropertyPage, Excel }

	public partial class UltraTabsCollection
	{
		/// <summary>Removes a tab and its page; a tab not in the list is ignored.</summary>
		public void Remove(UltraTab tab)
		{
			if (tab == null || !m_tabs.Remove(tab)) { return; }
			m_owner.RemoveTab(tab);
		}
	}

	public partial class UltraTabControl
	{
		private UltraTabControlStyle m_style;

		/// <summary>Drawing style; Wizard hides the tab headers.</summary>
		public UltraTabControlStyle Style
		{
			get { return m_style; }
			set { m_style = value; PlaceTabControl(); }
		}

		/// <summary>Takes the tab's page out of the plain tab control.</summary>
		internal void RemoveTab(UltraTab tab)
		{
			if (tab.Page != null) { m_tabControl.TabPages.Remove(tab.Page); }
			tab.TabControl = null;
		}

		/// <summary>Keeps the header-less page area over the whole control in the wizard style.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			PlaceTabControl();
		}

		private void PlaceTabControl()
		{
			if (m_style != UltraTabControlStyle.Wizard)
			{
				m_tabControl.Dock = DockStyle.Fill;
				return;
			}
			// The plain tab control always draws headers, so it is moved up and out by the size of
			// its frame: only its page area shows inside this control.
			m_tabControl.Dock = DockStyle.None;
			Rectangle page = m_tabControl.DisplayRectangle;
			int frameWidth = m_tabControl.Width - page.Width;
			int frameHeight = m_tabControl.Height - page.Height;
			Rectangle bounds = new Rectangle(-page.Left, -page.Top, ClientSize.Width + frameWidth, ClientSize.Height + frameHeight);
			if (m_tabControl.Bounds != bounds) { m_tabControl.Bounds = bounds; }
		}
	}
}
