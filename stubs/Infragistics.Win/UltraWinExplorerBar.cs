// Stand-in for the Infragistics WinForms explorer bar (Infragistics.Win.UltraWinExplorerBar): groups
// of clickable items, drawn as a column of flat buttons with image and text. Group headers are not
// drawn; disabled items are greyed and do not raise ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>Drawing styles (all drawn alike here).</summary>
	public enum UltraExplorerBarViewStyle { Default, ExplorerBar, Listbar, OutlookNavigationPane, Office2003, Office2007, VisualStudio2005, XP }

	/// <summary>Handler of item events.</summary>
	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	/// <summary>Handler of active item changes.</summary>
	public delegate void ActiveItemChangedEventHandler(object sender, ItemEventArgs e);
	/// <summary>Handler of group collapsing.</summary>
	public delegate void GroupCollapsingEventHandler(object sender, CancelableGroupEventArgs e);
	/// <summary>Handler of group expanding.</summary>
	public delegate void GroupExpandingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Data of an item event.</summary>
	public class ItemEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		/// <summary>The item.</summary>
		public UltraExplorerBarItem Item { get; private set; }
	}

	/// <summary>Data of a cancelable group event.</summary>
	public class CancelableGroupEventArgs : CancelEventArgs
	{
		/// <summary>Creates the data.</summary>
		public CancelableGroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
		/// <summary>The group.</summary>
		public UltraExplorerBarGroup Group { get; private set; }
	}

	/// <summary>The small appearances of items.</summary>
	public class ItemAppearancesSmall
	{
		private Appearance m_appearance = new Appearance();
		internal Action Changed;
		/// <summary>Normal look.</summary>
		public Appearance Appearance { get { return m_appearance; } set { m_appearance = value ?? new Appearance(); if (Changed != null) { Changed(); } } }
		/// <summary>Look under the mouse (ignored).</summary>
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
	}

	/// <summary>The small appearances of groups.</summary>
	public class GroupAppearancesSmall
	{
		/// <summary>Header look (ignored).</summary>
		public Appearance Appearance { get; set; } = new Appearance();
		/// <summary>Look of the item area: its back colour fills the bar.</summary>
		public Appearance ItemAreaAppearance { get; set; } = new Appearance();
	}

	/// <summary>Settings of items.</summary>
	public class ItemSettings
	{
		private DefaultableBoolean m_enabled;
		internal Action Changed;
		/// <summary>Creates settings.</summary>
		public ItemSettings() { AppearancesSmall = new ItemAppearancesSmall(); AppearancesSmall.Changed = () => OnChanged(); }
		/// <summary>Appearances.</summary>
		public ItemAppearancesSmall AppearancesSmall { get; private set; }
		/// <summary>False disables the item.</summary>
		public DefaultableBoolean Enabled { get { return m_enabled; } set { m_enabled = value; OnChanged(); } }
		/// <summary>Lines of text (ignored).</summary>
		public int MaxLines { get; set; }
		/// <summary>Mnemonics in the text (kept as typed).</summary>
		public DefaultableBoolean UseMnemonics { get; set; }
		private void OnChanged() { if (Changed != null) { Changed(); } }
	}

	/// <summary>Settings of groups.</summary>
	public class GroupSettings
	{
		/// <summary>Creates settings.</summary>
		public GroupSettings() { AppearancesSmall = new GroupAppearancesSmall(); }
		/// <summary>Appearances.</summary>
		public GroupAppearancesSmall AppearancesSmall { get; private set; }
		/// <summary>Dragging (ignored).</summary>
		public DefaultableBoolean AllowDrag { get; set; }
		/// <summary>Dropping items (ignored).</summary>
		public DefaultableBoolean AllowItemDrop { get; set; }
		/// <summary>Header shows (headers are never drawn here).</summary>
		public DefaultableBoolean HeaderVisible { get; set; }
		/// <summary>Expansion indicator (ignored).</summary>
		public DefaultableBoolean ShowExpansionIndicator { get; set; }
		/// <summary>Mnemonics (ignored).</summary>
		public DefaultableBoolean UseMnemonics { get; set; }
	}

	/// <summary>Margins of the bar.</summary>
	public class ExplorerBarMargins
	{
		/// <summary>Margins in pixels.</summary>
		public int Left { get; set; }
		/// <summary>Margins in pixels.</summary>
		public int Top { get; set; }
		/// <summary>Margins in pixels.</summary>
		public int Right { get; set; }
		/// <summary>Margins in pixels.</summary>
		public int Bottom { get; set; }
	}

	/// <summary>One item.</summary>
	public class UltraExplorerBarItem
	{
		private string m_text = "";

		/// <summary>Creates an item.</summary>
		public UltraExplorerBarItem() : this(null) { }
		/// <summary>Creates an item with a key.</summary>
		public UltraExplorerBarItem(string key)
		{
			Key = key;
			Settings = new ItemSettings();
			Settings.Changed = OnChanged;
		}

		/// <summary>Key of the item.</summary>
		public string Key { get; set; }
		/// <summary>Text of the item.</summary>
		public string Text { get { return m_text; } set { m_text = value ?? ""; OnChanged(); } }
		/// <summary>Settings.</summary>
		public ItemSettings Settings { get; private set; }
		/// <summary>The group it is in.</summary>
		public UltraExplorerBarGroup Group { get; internal set; }
		/// <summary>Designer hint (ignored).</summary>
		public string ForceApplyResources { get; set; }

		/// <summary>Whether the item can be clicked: its own setting, or the bar's when Default.</summary>
		public bool IsEnabled
		{
			get
			{
				if (Settings.Enabled != DefaultableBoolean.Default) { return Settings.Enabled == DefaultableBoolean.True; }
				UltraExplorerBar bar = Group == null ? null : Group.ExplorerBar;
				return bar == null || bar.ItemSettings.Enabled != DefaultableBoolean.False;
			}
		}

		/// <summary>Clicks the item as the user does: raises ItemClick when it is enabled.</summary>
		public void PerformClick()
		{
			UltraExplorerBar bar = Group == null ? null : Group.ExplorerBar;
			if (bar != null && IsEnabled) { bar.OnItemClick(this); }
		}

		private void OnChanged()
		{
			if (Group != null && Group.ExplorerBar != null) { Group.ExplorerBar.Redraw(); }
		}
	}

	/// <summary>The items of a group.</summary>
	public class UltraExplorerBarItemsCollection : IEnumerable
	{
		private readonly List<UltraExplorerBarItem> m_items = new List<UltraExplorerBarItem>();
		private readonly UltraExplorerBarGroup m_group;
		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { m_group = group; }

		/// <summary>Number of items.</summary>
		public int Count { get { return m_items.Count; } }
		/// <summary>Item at <paramref name="index"/>.</summary>
		public UltraExplorerBarItem this[int index] { get { return m_items[index]; } }
		/// <summary>Item with <paramref name="key"/>; throws when absent.</summary>
		public UltraExplorerBarItem this[string key]
		{
			get
			{
				UltraExplorerBarItem item = m_items.Find(i => i.Key == key);
				if (item == null) { throw new ArgumentException("Key not found: " + key, "key"); }
				return item;
			}
		}
		/// <summary>Whether an item with <paramref name="key"/> is in the group.</summary>
		public bool Exists(string key) { return m_items.Exists(i => i.Key == key); }
		/// <summary>Adds an item.</summary>
		public UltraExplorerBarItem Add(UltraExplorerBarItem item) { item.Group = m_group; m_items.Add(item); m_group.Redraw(); return item; }
		/// <summary>Adds an item with key and text.</summary>
		public UltraExplorerBarItem Add(string key, string text) { return Add(new UltraExplorerBarItem(key) { Text = text }); }
		/// <summary>Adds items.</summary>
		public void AddRange(UltraExplorerBarItem[] items) { foreach (UltraExplorerBarItem i in items) { Add(i); } }
		/// <summary>Removes every item.</summary>
		public void Clear() { m_items.Clear(); m_group.Redraw(); }
		/// <summary>Enumerates the items.</summary>
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
	}

	/// <summary>A group of items.</summary>
	public class UltraExplorerBarGroup
	{
		/// <summary>Creates a group.</summary>
		public UltraExplorerBarGroup()
		{
			Items = new UltraExplorerBarItemsCollection(this);
			Settings = new GroupSettings();
			ItemSettings = new ItemSettings();
		}

		/// <summary>Key of the group.</summary>
		public string Key { get; set; }
		/// <summary>Header text (not drawn).</summary>
		public string Text { get; set; }
		/// <summary>The items.</summary>
		public UltraExplorerBarItemsCollection Items { get; private set; }
		/// <summary>Group settings.</summary>
		public GroupSettings Settings { get; private set; }
		/// <summary>Settings of the group's items (ignored).</summary>
		public ItemSettings ItemSettings { get; private set; }
		/// <summary>Designer hint (ignored).</summary>
		public string ForceApplyResources { get; set; }
		/// <summary>The bar.</summary>
		public UltraExplorerBar ExplorerBar { get; internal set; }
		/// <summary>Position in the bar.</summary>
		public int Index { get { return ExplorerBar == null ? -1 : ExplorerBar.Groups.IndexOf(this); } }

		internal void Redraw() { if (ExplorerBar != null) { ExplorerBar.Redraw(); } }
	}

	/// <summary>The groups of a bar.</summary>
	public class UltraExplorerBarGroupsCollection : IEnumerable
	{
		private readonly List<UltraExplorerBarGroup> m_groups = new List<UltraExplorerBarGroup>();
		private readonly UltraExplorerBar m_bar;
		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar) { m_bar = bar; }

		/// <summary>Number of groups.</summary>
		public int Count { get { return m_groups.Count; } }
		/// <summary>Group at <paramref name="index"/>.</summary>
		public UltraExplorerBarGroup this[int index] { get { return m_groups[index]; } }
		/// <summary>Group with <paramref name="key"/>, null when absent.</summary>
		public UltraExplorerBarGroup this[string key] { get { return m_groups.Find(g => g.Key == key); } }
		/// <summary>Adds a group.</summary>
		public UltraExplorerBarGroup Add(UltraExplorerBarGroup group) { group.ExplorerBar = m_bar; m_groups.Add(group); m_bar.Redraw(); return group; }
		/// <summary>Adds groups.</summary>
		public void AddRange(UltraExplorerBarGroup[] groups) { foreach (UltraExplorerBarGroup g in groups) { Add(g); } }
		/// <summary>Position of <paramref name="group"/>.</summary>
		public int IndexOf(UltraExplorerBarGroup group) { return m_groups.IndexOf(group); }
		/// <summary>Enumerates the groups.</summary>
		public IEnumerator GetEnumerator() { return m_groups.GetEnumerator(); }
	}

	/// <summary>The explorer bar: a column of item buttons.</summary>
	public class UltraExplorerBar : UserControl, ISupportInitialize
	{
		private readonly FlowLayoutPanel m_panel;
		private bool m_initializing;

		/// <summary>Creates an empty bar.</summary>
		public UltraExplorerBar()
		{
			Groups = new UltraExplorerBarGroupsCollection(this);
			ItemSettings = new ItemSettings();
			GroupSettings = new GroupSettings();
			Margins = new ExplorerBarMargins();
			m_panel = new FlowLayoutPanel();
			m_panel.Dock = DockStyle.Fill;
			m_panel.FlowDirection = FlowDirection.TopDown;
			m_panel.WrapContents = false;
			m_panel.AutoScroll = true;
			Controls.Add(m_panel);
		}

		/// <summary>Raised when an enabled item is clicked.</summary>
		public event ItemClickEventHandler ItemClick;
		/// <summary>Raised when the clicked item became the active one.</summary>
		public event ActiveItemChangedEventHandler ActiveItemChanged;
		/// <summary>Never raised (groups do not collapse here).</summary>
		public event GroupCollapsingEventHandler GroupCollapsing;
		/// <summary>Never raised (groups do not expand here).</summary>
		public event GroupExpandingEventHandler GroupExpanding;

		/// <summary>The groups.</summary>
		public UltraExplorerBarGroupsCollection Groups { get; private set; }
		/// <summary>Settings of all items.</summary>
		public ItemSettings ItemSettings { get; private set; }
		/// <summary>Settings of all groups.</summary>
		public GroupSettings GroupSettings { get; private set; }
		/// <summary>Margins around the items.</summary>
		public ExplorerBarMargins Margins { get; private set; }
		/// <summary>The last clicked item.</summary>
		public UltraExplorerBarItem ActiveItem { get; private set; }
		/// <summary>Draw filter (kept, not called).</summary>
		public IUIElementDrawFilter DrawFilter { get; set; }
		/// <summary>Context menu of the bar (none here).</summary>
		public bool ShowDefaultContextMenu { get; set; }
		/// <summary>Group reordering (ignored).</summary>
		public bool NavigationAllowGroupReorder { get; set; }
		/// <summary>Space between groups (ignored).</summary>
		public int GroupSpacing { get; set; }
		/// <summary>Drawing style (ignored).</summary>
		public UltraExplorerBarViewStyle ViewStyle { get; set; }
		/// <summary>Style library (kept, not applied).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Style set (kept, not applied).</summary>
		public string StyleSetName { get; set; }
		/// <summary>Border (None or a single line).</summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}
		private UIElementBorderStyle m_borderStyle;

		/// <summary>Designer init start: defers drawing.</summary>
		public void BeginInit() { m_initializing = true; }
		/// <summary>Designer init end.</summary>
		public void EndInit() { m_initializing = false; Redraw(); }

		internal void OnItemClick(UltraExplorerBarItem item)
		{
			if (ActiveItem != item)
			{
				ActiveItem = item;
				if (ActiveItemChanged != null) { ActiveItemChanged(this, new ItemEventArgs(item)); }
			}
			if (ItemClick != null) { ItemClick(this, new ItemEventArgs(item)); }
		}

		/// <summary>Builds the item buttons again.</summary>
		internal void Redraw()
		{
			if (m_initializing) { return; }
			m_panel.SuspendLayout();
			m_panel.Padding = new Padding(Margins.Left, Margins.Top, Margins.Right, Margins.Bottom);
			foreach (Control c in m_panel.Controls) { c.Dispose(); }
			m_panel.Controls.Clear();
			int width = Math.Max(ClientSize.Width - Margins.Left - Margins.Right - 4, 40);
			foreach (UltraExplorerBarGroup group in Groups)
			{
				foreach (UltraExplorerBarItem item in group.Items)
				{
					Button b = new Button();
					b.FlatStyle = FlatStyle.Flat;
					b.FlatAppearance.BorderSize = 0;
					b.TextAlign = ContentAlignment.MiddleLeft;
					b.ImageAlign = ContentAlignment.MiddleLeft;
					b.TextImageRelation = TextImageRelation.ImageBeforeText;
					b.UseMnemonic = false;
					b.Text = item.Text;
					b.Image = item.Settings.AppearancesSmall.Appearance.Image as Image;
					b.Enabled = item.IsEnabled;
					b.Width = width;
					b.Height = 24;
					b.Tag = item;
					b.Click += delegate { item.PerformClick(); };
					m_panel.Controls.Add(b);
				}
			}
			m_panel.ResumeLayout();
		}

		/// <summary>Fits the item buttons to the new width.</summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_panel != null) { Redraw(); }
		}
	}
}
