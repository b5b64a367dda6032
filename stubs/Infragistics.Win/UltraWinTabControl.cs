// Stand-in for the Infragistics WinForms tab control (Infragistics.Win.UltraWinTabControl), built on
// TabControl: each UltraTab gets a TabPage that holds its UltraTabPageControl. Types are partial so
// other files may add members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>Page that holds the controls of one tab.</summary>
	public partial class UltraTabPageControl : Panel
	{
		/// <summary>The tab this page belongs to.</summary>
		public UltraTab Tab { get; internal set; }

		/// <summary>
		/// Makes the anchored children keep their distances to the page's current size (the
		/// designer sizes the page after adding them; Mono would keep the distances to the old size).
		/// </summary>
		internal void RecordChildAnchors()
		{
			foreach (Control c in Controls)
			{
				AnchorStyles a = c.Anchor;
				if (c.Dock != DockStyle.None || a == (AnchorStyles.Top | AnchorStyles.Left)) { continue; }
				c.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				c.Anchor = a;
			}
		}
	}

	/// <summary>Page for controls shown on every tab (kept hidden here).</summary>
	public partial class UltraTabSharedControlsPage : Panel
	{
		/// <summary>Creates the hidden page.</summary>
		public UltraTabSharedControlsPage() { Visible = false; }
	}

	/// <summary>One tab of an <see cref="UltraTabControl"/>.</summary>
	public partial class UltraTab
	{
		private string m_text = "";
		private UltraTabPageControl m_tabPage;
		private Appearance m_appearance;

		/// <summary>Creates a tab.</summary>
		public UltraTab() { }
		/// <summary>Creates a tab with key and text.</summary>
		public UltraTab(string key, string text) { Key = key; Text = text; }

		/// <summary>Key of the tab.</summary>
		public string Key { get; set; }
		/// <summary>Designer hint which resources to force (ignored).</summary>
		public string ForceApplyResources { get; set; }
		/// <summary>The control that shows this tab.</summary>
		public UltraTabControl TabControl { get; internal set; }
		/// <summary>The TabPage of the plain tab control.</summary>
		internal TabPage Page { get; set; }

		/// <summary>Text of the tab.</summary>
		public string Text
		{
			get { return m_text; }
			set { m_text = value ?? ""; if (Page != null) { Page.Text = m_text; } }
		}

		/// <summary>The page with the tab's controls.</summary>
		public UltraTabPageControl TabPage
		{
			get { return m_tabPage; }
			set { m_tabPage = value; if (value != null) { value.Tab = this; } }
		}

		/// <summary>Look of the tab.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; }
		}

		/// <summary>Whether the tab shows.</summary>
		public bool Visible { get; set; } = true;

		/// <summary>Position in the tab list.</summary>
		public int Index { get { return TabControl == null ? -1 : TabControl.Tabs.IndexOf(this); } }
	}

	/// <summary>The tabs of an <see cref="UltraTabControl"/>.</summary>
	public partial class UltraTabsCollection : IEnumerable
	{
		private readonly List<UltraTab> m_tabs = new List<UltraTab>();
		private readonly UltraTabControl m_owner;

		internal UltraTabsCollection(UltraTabControl owner) { m_owner = owner; }

		/// <summary>Number of tabs.</summary>
		public int Count { get { return m_tabs.Count; } }
		/// <summary>Tab at <paramref name="index"/>.</summary>
		public UltraTab this[int index] { get { return m_tabs[index]; } }
		/// <summary>Tab with <paramref name="key"/>, null if none.</summary>
		public UltraTab this[string key] { get { return m_tabs.Find(t => t.Key == key); } }

		/// <summary>Adds a tab.</summary>
		public UltraTab Add(UltraTab tab) { m_tabs.Add(tab); m_owner.AddTab(tab); return tab; }
		/// <summary>Adds a tab with key and text.</summary>
		public UltraTab Add(string key, string text) { return Add(new UltraTab(key, text)); }
		/// <summary>Adds several tabs.</summary>
		public void AddRange(UltraTab[] tabs) { foreach (UltraTab t in tabs) { Add(t); } }
		/// <summary>Index of <paramref name="tab"/>.</summary>
		public int IndexOf(UltraTab tab) { return m_tabs.IndexOf(tab); }
		/// <summary>Enumerates the tabs.</summary>
		public IEnumerator GetEnumerator() { return m_tabs.GetEnumerator(); }
	}

	/// <summary>Event data of a tab change.</summary>
	public partial class SelectedTabChangedEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public SelectedTabChangedEventArgs(UltraTab previousTab, UltraTab tab) { PreviousSelectedTab = previousTab; Tab = tab; }
		/// <summary>The tab selected before.</summary>
		public UltraTab PreviousSelectedTab { get; private set; }
		/// <summary>The tab selected now.</summary>
		public UltraTab Tab { get; private set; }
	}

	/// <summary>Handler of <see cref="UltraTabControl.SelectedTabChanged"/>.</summary>
	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	/// <summary>Tab control on <see cref="System.Windows.Forms.TabControl"/>.</summary>
	public partial class UltraTabControl : UserControl, ISupportInitialize
	{
		private readonly TabControl m_tabControl;
		private readonly UltraTabsCollection m_tabs;
		private Appearance m_appearance;
		private UltraTab m_lastSelected;

		/// <summary>Creates an empty tab control.</summary>
		public UltraTabControl()
		{
			m_tabs = new UltraTabsCollection(this);
			m_tabControl = new TabControl();
			m_tabControl.Dock = DockStyle.Fill;
			m_tabControl.SelectedIndexChanged += delegate
			{
				UltraTab prev = m_lastSelected;
				m_lastSelected = SelectedTab;
				if (SelectedTabChanged != null) { SelectedTabChanged(this, new SelectedTabChangedEventArgs(prev, m_lastSelected)); }
			};
			Controls.Add(m_tabControl);
		}

		/// <summary>Raised after another tab was selected.</summary>
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		/// <summary>The tabs.</summary>
		public UltraTabsCollection Tabs { get { return m_tabs; } }

		/// <summary>The page for shared controls (kept hidden).</summary>
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		/// <summary>Look of the control.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; }
		}

		/// <summary>The selected tab, null when none.</summary>
		public UltraTab SelectedTab
		{
			get
			{
				int i = m_tabControl.SelectedIndex;
				return i < 0 || i >= m_tabs.Count ? null : m_tabs[i];
			}
			set
			{
				if (value != null && value.Page != null) { m_tabControl.SelectedTab = value.Page; }
			}
		}

		/// <summary>The active tab (same as <see cref="SelectedTab"/>).</summary>
		public UltraTab ActiveTab
		{
			get { return SelectedTab; }
			set { SelectedTab = value; }
		}

		/// <summary>Puts the tab's page into a new TabPage.</summary>
		internal void AddTab(UltraTab tab)
		{
			tab.TabControl = this;
			// Size the plain tab control now (docking waits for the layout) so the page does not
			// shrink first and distort its anchored children.
			if (m_tabControl.Size != ClientSize) { m_tabControl.Size = ClientSize; }
			TabPage page = new TabPage(tab.Text);
			page.UseVisualStyleBackColor = true;
			tab.Page = page;
			if (tab.TabPage != null) { page.Size = tab.TabPage.Size; }
			m_tabControl.TabPages.Add(page);
			if (tab.TabPage != null)
			{
				tab.TabPage.RecordChildAnchors();
				page.Controls.Add(tab.TabPage);
				tab.TabPage.Dock = DockStyle.Fill;
			}
			if (m_lastSelected == null) { m_lastSelected = SelectedTab; }
		}

		/// <summary>Designer init start (nothing to do).</summary>
		public void BeginInit() { }
		/// <summary>Designer init end (nothing to do).</summary>
		public void EndInit() { }
	}
}
