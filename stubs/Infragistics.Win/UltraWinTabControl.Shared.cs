// Stand-in for the Infragistics WinForms tab control (Infragistics.Win.UltraWinTabControl): shared
// controls (shown on every tab: the shared page moves into the selected tab's page), tab options and
// the layout members the offline recognition panel (003) sets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>An integer with a "use the default" state.</summary>
	public struct DefaultableInteger
	{
		/// <summary>Creates a set value.</summary>
		public DefaultableInteger(int value) { Value = value; IsDefault = false; }
		/// <summary>The value.</summary>
		public int Value { get; private set; }
		/// <summary>Whether no value was set.</summary>
		public bool IsDefault { get; private set; }
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>How tabs are laid out (one row here).</summary>
	public enum TabLayoutStyle { Default, SingleRowAutoSize, SingleRowFixed, SingleRowSizeToFit, SingleRowTabsPerRow, MultiRowAutoSize, MultiRowFixed, MultiRowSizeToFit, MultiRowTabsPerRow }

	/// <summary>When a tab shows a close button (never here).</summary>
	public enum TabCloseButtonVisibility { Default, Always, Never, WhenSelected, WhenSelectedOrHotTracked, WhenHotTracked }
}

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>Drawing styles (drawn as the plain tab control).</summary>
	public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007, Office2010, Office2013 }

	public partial class UltraTab
	{
		private string m_toolTipText;

		/// <summary>Closing by the user (never here).</summary>
		public DefaultableBoolean AllowClosing { get; set; }
		/// <summary>Moving by the user (never here).</summary>
		public DefaultableBoolean AllowMoving { get; set; }
		/// <summary>Close button (never shown here).</summary>
		public UltraWinTabs.TabCloseButtonVisibility CloseButtonVisibility { get; set; }

		/// <summary>Tip of the tab.</summary>
		public string ToolTipText
		{
			get { return m_toolTipText; }
			set { m_toolTipText = value; if (Page != null) { Page.ToolTipText = value; } }
		}
	}

	public partial class UltraTabControl
	{
		private List<Control> m_sharedControls;

		/// <summary>The controls shown on every tab (they sit on the shared page).</summary>
		public List<Control> SharedControls
		{
			get
			{
				if (m_sharedControls == null)
				{
					m_sharedControls = new List<Control>();
					SelectedTabChanged += delegate { ShowSharedControlsPage(); };
					HandleCreated += delegate { ShowSharedControlsPage(); };
				}
				return m_sharedControls;
			}
		}

		/// <summary>Size of tab images.</summary>
		public Size ImageSize { get; set; }
		/// <summary>Space between tabs (ignored).</summary>
		public DefaultableInteger InterTabSpacing { get; set; }
		/// <summary>Space before the first tab (ignored).</summary>
		public DefaultableInteger SpaceBeforeTabs { get; set; }
		/// <summary>Tab layout (ignored).</summary>
		public UltraWinTabs.TabLayoutStyle TabLayoutStyle { get; set; }
		/// <summary>Drawing style (ignored).</summary>
		public ViewStyle ViewStyle { get; set; }
		/// <summary>Style library (kept, not applied).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Style set (kept, not applied).</summary>
		public string StyleSetName { get; set; }

		/// <summary>Moves the shared page into the selected tab's page, over the tab's own controls.</summary>
		internal void ShowSharedControlsPage()
		{
			UltraTab tab = SelectedTab;
			if (SharedControlsPage == null || tab == null || tab.Page == null) { return; }
			if (SharedControlsPage.Parent != tab.Page)
			{
				Size size = tab.Page.ClientSize;
				SharedControlsPage.Parent = tab.Page;
				SharedControlsPage.Bounds = new Rectangle(Point.Empty, size);
				SharedControlsPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			}
			SharedControlsPage.Visible = true;
			SharedControlsPage.BringToFront();
		}
	}
}

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>Handler of active tab changes.</summary>
	public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

	/// <summary>Data of an active tab change.</summary>
	public class ActiveTabChangedEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public ActiveTabChangedEventArgs(UltraTab previousActiveTab, UltraTab tab) { PreviousActiveTab = previousActiveTab; Tab = tab; }
		/// <summary>The tab active before.</summary>
		public UltraTab PreviousActiveTab { get; private set; }
		/// <summary>The active tab.</summary>
		public UltraTab Tab { get; private set; }
	}
}
