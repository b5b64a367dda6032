// Stand-in for the Infragistics WinForms toolbars manager (Infragistics.Win.UltraWinToolbars): the manager
// keeps the tools and toolbars as a model and draws them as plain ToolStrip / MenuStrip rows in the top
// dock area (or the container). Tools placed on several toolbars or menus are instances of one root tool:
// they share SharedProps (caption, enabled, visible, image, shortcut), the checked state and the value, and
// each has its own InstanceProps. Only the members the parts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Edge of the container a dock area sits on.</summary>
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }

	/// <summary>Grab handle of a toolbar (accepted and ignored).</summary>
	public enum GrabHandleStyle { Default, None, Standard, Office2007 }

	/// <summary>Where a tool's caption goes beside its image.</summary>
	public enum TextPlacement { Default, BelowImage, Left, Right, Top }

	/// <summary>Handler of <see cref="UltraToolbarsManager.ToolClick"/>.</summary>
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	/// <summary>Handler of a tool's key events.</summary>
	public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);

	/// <summary>Handler of a tool's drop-down events.</summary>
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

	/// <summary>Arguments of a tool click: the tool instance clicked.</summary>
	public class ToolClickEventArgs : EventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public ToolClickEventArgs(ToolBase tool, object listToolItem) { Tool = tool; }
		/// <summary>The tool clicked.</summary>
		public ToolBase Tool { get; private set; }
	}

	/// <summary>Arguments of a key event in a tool.</summary>
	public class ToolKeyEventArgs : KeyEventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public ToolKeyEventArgs(ToolBase tool, Keys keyData) : base(keyData) { Tool = tool; }
		/// <summary>The tool.</summary>
		public ToolBase Tool { get; private set; }
	}

	/// <summary>Arguments of a drop-down opened or closed.</summary>
	public class ToolDropdownEventArgs : EventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public ToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
		/// <summary>The tool.</summary>
		public ToolBase Tool { get; private set; }
	}

	/// <summary>The small-image appearance of a tool.</summary>
	public class ToolAppearances
	{
		private readonly Appearance m_appearance = new Appearance();
		/// <summary>The appearance (its Image is the tool's picture).</summary>
		public Appearance Appearance { get { return m_appearance; } }
	}

	/// <summary>Properties every instance of a tool shares.</summary>
	public class SharedProps
	{
		private string m_caption = string.Empty;
		private bool m_enabled = true;
		private bool m_visible = true;
		private Shortcut m_shortcut = Shortcut.None;
		private string m_toolTipText;
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();
		internal bool Checked;
		internal object Value;

		/// <summary>Creates the properties.</summary>
		public SharedProps()
		{
			AppearancesSmall = new ToolAppearances();
			AppearancesLarge = new ToolAppearances();
		}

		/// <summary>The caption.</summary>
		public string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; Refresh(); } }
		/// <summary>Whether the tool can be clicked.</summary>
		public bool Enabled { get { return m_enabled; } set { m_enabled = value; Refresh(); } }
		/// <summary>Whether the tool is shown.</summary>
		public bool Visible { get { return m_visible; } set { m_visible = value; Refresh(); } }
		/// <summary>The keyboard shortcut shown in menus.</summary>
		public Shortcut Shortcut { get { return m_shortcut; } set { m_shortcut = value; Refresh(); } }
		/// <summary>The tool tip.</summary>
		public string ToolTipText { get { return m_toolTipText; } set { m_toolTipText = value; Refresh(); } }
		/// <summary>The small image.</summary>
		public ToolAppearances AppearancesSmall { get; private set; }
		/// <summary>The large image.</summary>
		public ToolAppearances AppearancesLarge { get; private set; }
		/// <summary>Display style (accepted and ignored).</summary>
		public int DisplayStyle { get; set; }

		/// <summary>Applies the shared state to every drawn item.</summary>
		internal void Refresh()
		{
			foreach (ToolStripItem item in Items.ToArray())
			{
				ToolBase tool = item.Tag as ToolBase;
				if (tool != null)
				{
					tool.Apply(item);
				}
			}
		}
	}

	/// <summary>Properties of one placement of a tool.</summary>
	public class InstanceProps
	{
		private readonly ToolBase m_owner;
		private bool m_isFirstInGroup;
		private string m_buttonGroup;
		private int m_width;

		internal InstanceProps(ToolBase owner) { m_owner = owner; }

		/// <summary>Whether a separator precedes the tool.</summary>
		public bool IsFirstInGroup { get { return m_isFirstInGroup; } set { m_isFirstInGroup = value; m_owner.Invalidate(); } }
		/// <summary>Tools with the same group name are drawn together.</summary>
		public string ButtonGroup { get { return m_buttonGroup; } set { m_buttonGroup = value; m_owner.Invalidate(); } }
		/// <summary>The width of an editor tool.</summary>
		public int Width { get { return m_width; } set { m_width = value; m_owner.Invalidate(); } }

		internal void CopyFrom(InstanceProps other)
		{
			m_isFirstInGroup = other.m_isFirstInGroup;
			m_buttonGroup = other.m_buttonGroup;
			m_width = other.m_width;
		}
	}

	/// <summary>Base of every tool.</summary>
	public abstract class ToolBase
	{
		private SharedProps m_sharedProps;
		private InstanceProps m_instanceProps;
		internal ToolBase Root;
		internal UltraToolbarsManager Manager;
		internal object Owner;

		/// <summary>Creates a root tool.</summary>
		protected ToolBase(string key)
		{
			Key = key;
			m_sharedProps = new SharedProps();
			m_instanceProps = new InstanceProps(this);
			Root = this;
		}

		/// <summary>The tool's key.</summary>
		public string Key { get; private set; }
		/// <summary>The shared properties.</summary>
		public SharedProps SharedProps { get { return m_sharedProps; } }
		/// <summary>The properties of this placement.</summary>
		public InstanceProps InstanceProps { get { return m_instanceProps; } }
		/// <summary>The manager that holds the tool.</summary>
		public UltraToolbarsManager ToolbarsManager { get { return Root.Manager; } }

		/// <summary>Whether the tool has the keyboard focus; setting it focuses or leaves the tool.</summary>
		public bool IsActiveTool
		{
			get { return SharedProps.Items.Any(i => i.Selected); }
			set
			{
				ToolStripItem item = SharedProps.Items.FirstOrDefault(i => i.Owner != null);
				if (item != null && value)
				{
					item.Select();
				}
			}
		}

		internal ToolBase CreateInstance(object owner)
		{
			ToolBase instance = (ToolBase)MemberwiseClone();
			instance.m_instanceProps = new InstanceProps(instance);
			instance.m_instanceProps.CopyFrom(m_instanceProps);
			instance.Root = Root;
			instance.Owner = owner;
			instance.OnInstanceCreated();
			return instance;
		}

		internal virtual void OnInstanceCreated() { }

		internal void Invalidate()
		{
			UltraToolbarsManager manager = Root.Manager;
			if (manager != null)
			{
				manager.Invalidate();
			}
		}

		/// <summary>Draws this placement as a strip item.</summary>
		internal ToolStripItem CreateItem(bool inMenu, bool largeImages)
		{
			ToolStripItem item = CreateItemCore(inMenu, largeImages);
			item.Tag = this;
			item.Name = Key;
			SharedProps.Items.Add(item);
			Apply(item);
			return item;
		}

		internal abstract ToolStripItem CreateItemCore(bool inMenu, bool largeImages);

		/// <summary>Applies the shared state to one drawn item.</summary>
		internal virtual void Apply(ToolStripItem item)
		{
			item.Text = SharedProps.Caption;
			item.Enabled = SharedProps.Enabled;
			item.Available = SharedProps.Visible;
			item.ToolTipText = SharedProps.ToolTipText ?? SharedProps.Caption;
			Image image = SharedProps.AppearancesSmall.Appearance.Image as Image;
			if (image != null && !(item is ToolStripControlHost))
			{
				item.Image = image;
			}
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null && !(this is PopupMenuTool))
			{
				menuItem.ShortcutKeyDisplayString = SharedProps.Shortcut == Shortcut.None ? null : ((Keys)SharedProps.Shortcut).ToString().Replace(", ", "+");
			}
		}

		internal void RaiseClick()
		{
			UltraToolbarsManager manager = Root.Manager;
			if (manager != null)
			{
				manager.RaiseToolClick(this);
			}
		}
	}

	/// <summary>A push button.</summary>
	public class ButtonTool : ToolBase
	{
		/// <summary>Creates the tool.</summary>
		public ButtonTool(string key) : base(key) { }

		internal override ToolStripItem CreateItemCore(bool inMenu, bool largeImages)
		{
			ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			item.Click += delegate { RaiseClick(); };
			return item;
		}
	}

	/// <summary>A button that stays pressed (checked) until clicked again.</summary>
	public class StateButtonTool : ToolBase
	{
		/// <summary>Creates the tool.</summary>
		public StateButtonTool(string key) : base(key) { }

		/// <summary>Whether the button is pressed. Setting a new value raises ToolClick, as a click does.</summary>
		public bool Checked
		{
			get { return SharedProps.Checked; }
			set
			{
				if (SharedProps.Checked != value)
				{
					SharedProps.Checked = value;
					SharedProps.Refresh();
					RaiseClick();
				}
			}
		}

		/// <summary>Menu display style (accepted and ignored).</summary>
		public int MenuDisplayStyle { get; set; }

		internal override ToolStripItem CreateItemCore(bool inMenu, bool largeImages)
		{
			ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			item.Click += delegate { Checked = !Checked; };
			return item;
		}

		internal override void Apply(ToolStripItem item)
		{
			base.Apply(item);
			ToolStripButton button = item as ToolStripButton;
			if (button != null)
			{
				button.Checked = SharedProps.Checked;
			}
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null)
			{
				menuItem.Checked = SharedProps.Checked;
			}
		}
	}

	/// <summary>A menu of tools (on the menu bar, a toolbar or another menu).</summary>
	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection m_tools;

		/// <summary>Creates the tool.</summary>
		public PopupMenuTool(string key) : base(key) { m_tools = new ToolsCollection(this, true); }

		/// <summary>The tools of the menu.</summary>
		public ToolsCollection Tools { get { return ((PopupMenuTool)Root).m_tools; } }

		/// <summary>Whether the menu is open.</summary>
		public bool IsOpen { get { return SharedProps.Items.OfType<ToolStripDropDownItem>().Any(i => i.DropDown != null && i.DropDown.Visible); } }

		/// <summary>Closes the open menu.</summary>
		public void ClosePopup()
		{
			foreach (ToolStripDropDownItem item in SharedProps.Items.OfType<ToolStripDropDownItem>())
			{
				item.HideDropDown();
			}
		}

		internal override ToolStripItem CreateItemCore(bool inMenu, bool largeImages)
		{
			ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			UltraToolbarsManager.FillItems(item.DropDownItems, Tools, true, false);
			return item;
		}
	}

	/// <summary>A tool that hosts a control.</summary>
	public class ControlContainerTool : ToolBase
	{
		private Control m_control;

		/// <summary>Creates the tool.</summary>
		public ControlContainerTool(string key) : base(key) { }

		/// <summary>The hosted control.</summary>
		public Control Control
		{
			get { return ((ControlContainerTool)Root).m_control; }
			set { ((ControlContainerTool)Root).m_control = value; Invalidate(); }
		}

		internal override ToolStripItem CreateItemCore(bool inMenu, bool largeImages)
		{
			Control control = Control;
			if (control == null || inMenu || SharedProps.Items.Any(i => i is ToolStripControlHost && i.Owner != null))
			{
				return new ToolStripLabel();
			}
			if (control.Parent != null)
			{
				control.Parent.Controls.Remove(control);
			}
			return new ToolStripControlHost(control);
		}

		internal override void Apply(ToolStripItem item)
		{
			item.Enabled = SharedProps.Enabled;
			item.Available = SharedProps.Visible;
		}
	}

	/// <summary>A drop-down list with a value (base of the font and value-list tools).</summary>
	public abstract class ComboToolBase : ToolBase
	{
		/// <summary>Creates the tool.</summary>
		protected ComboToolBase(string key) : base(key) { }

		/// <summary>Raised after the list was closed.</summary>
		public event ToolDropdownEventHandler AfterToolCloseup;
		/// <summary>Raised on a key pressed in the tool.</summary>
		public event ToolKeyEventHandler ToolKeyDown;

		/// <summary>The drop-down style.</summary>
		public DropDownStyle DropDownStyle { get; set; }

		/// <summary>The selected or typed value.</summary>
		public object Value
		{
			get { return SharedProps.Value; }
			set { SharedProps.Value = value; SharedProps.Refresh(); }
		}

		/// <summary>The texts listed.</summary>
		internal abstract IEnumerable<object> ListItems();

		internal override ToolStripItem CreateItemCore(bool inMenu, bool largeImages)
		{
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.DropDownStyle = DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			combo.Items.AddRange(ListItems().ToArray());
			combo.AutoSize = false;
			combo.Width = InstanceProps.Width > 0 ? InstanceProps.Width : 140;
			ComboToolBase root = (ComboToolBase)Root;
			combo.DropDownClosed += delegate
			{
				if (combo.SelectedItem != null)
				{
					SharedProps.Value = ItemValue(combo.SelectedItem);
				}
				ToolDropdownEventHandler handler = root.AfterToolCloseup;
				if (handler != null)
				{
					handler(this, new ToolDropdownEventArgs(this));
				}
			};
			combo.KeyDown += delegate(object s, KeyEventArgs e)
			{
				SharedProps.Value = combo.Text;
				ToolKeyEventHandler handler = root.ToolKeyDown;
				if (handler != null)
				{
					handler(this, new ToolKeyEventArgs(this, e.KeyData));
				}
			};
			return combo;
		}

		internal virtual object ItemValue(object listItem) { return listItem; }

		internal override void Apply(ToolStripItem item)
		{
			item.Enabled = SharedProps.Enabled;
			item.Available = SharedProps.Visible;
			item.ToolTipText = SharedProps.Caption;
			ToolStripComboBox combo = item as ToolStripComboBox;
			if (combo != null)
			{
				string text = Value == null ? string.Empty : Value.ToString();
				if (combo.Text != text)
				{
					combo.Text = text;
				}
			}
		}
	}

	/// <summary>A drop-down of the installed font names.</summary>
	public class FontListTool : ComboBoxTool
	{
		/// <summary>Creates the tool.</summary>
		public FontListTool(string key) : base(key) { }

		internal override IEnumerable<object> ListItems()
		{
			return FontFamily.Families.Select(f => (object)f.Name);
		}
	}

	/// <summary>A drop-down over a <see cref="ValueList"/>.</summary>
	public class ComboBoxTool : ComboToolBase
	{
		private ValueList m_valueList = new ValueList();

		/// <summary>Creates the tool.</summary>
		public ComboBoxTool(string key) : base(key) { }

		/// <summary>The listed values.</summary>
		public ValueList ValueList
		{
			get { return ((ComboBoxTool)Root).m_valueList; }
			set { ((ComboBoxTool)Root).m_valueList = value ?? new ValueList(); Invalidate(); }
		}

		internal override IEnumerable<object> ListItems()
		{
			foreach (ValueListItem item in ValueList.ValueListItems)
			{
				yield return item;
			}
		}

		internal override object ItemValue(object listItem)
		{
			ValueListItem item = listItem as ValueListItem;
			return item != null ? item.DataValue : listItem;
		}
	}

	/// <summary>Tools of the manager (root tools), of a toolbar or of a menu (placements).</summary>
	public class ToolsCollection : IEnumerable<ToolBase>
	{
		private readonly List<ToolBase> m_tools = new List<ToolBase>();
		private readonly object m_owner;
		private readonly bool m_placements;

		internal ToolsCollection(object owner, bool placements)
		{
			m_owner = owner;
			m_placements = placements;
		}

		/// <summary>Number of tools.</summary>
		public int Count { get { return m_tools.Count; } }

		/// <summary>The tool with the key, or null.</summary>
		public ToolBase this[string key] { get { return m_tools.FirstOrDefault(t => t.Key == key); } }

		/// <summary>The tool at the index.</summary>
		public ToolBase this[int index] { get { return m_tools[index]; } }

		/// <summary>Whether a tool has the key.</summary>
		public bool Exists(string key) { return this[key] != null; }

		/// <summary>Adds a tool (on a toolbar or menu: a placement of it).</summary>
		public ToolBase Add(ToolBase tool)
		{
			ToolBase added;
			if (m_placements)
			{
				added = tool.CreateInstance(m_owner);
			}
			else
			{
				added = tool;
				tool.Manager = (UltraToolbarsManager)m_owner;
			}
			m_tools.Add(added);
			added.Invalidate();
			Invalidate();
			return added;
		}

		/// <summary>Adds several tools.</summary>
		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
			{
				Add(tool);
			}
		}

		/// <summary>Adds a placement of the manager's tool with the key.</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager manager = Manager;
			ToolBase root = manager == null ? null : manager.Tools[key];
			if (root == null)
			{
				throw new ArgumentException("No tool with the key " + key, "key");
			}
			return Add(root);
		}

		/// <summary>Removes a tool.</summary>
		public void Remove(ToolBase tool)
		{
			m_tools.Remove(tool);
			Invalidate();
		}

		/// <summary>Removes every tool.</summary>
		public void Clear()
		{
			m_tools.Clear();
			Invalidate();
		}

		private UltraToolbarsManager Manager
		{
			get
			{
				UltraToolbarsManager manager = m_owner as UltraToolbarsManager;
				if (manager != null) return manager;
				UltraToolbar toolbar = m_owner as UltraToolbar;
				if (toolbar != null) return toolbar.Manager;
				ToolBase tool = m_owner as ToolBase;
				return tool == null ? null : tool.ToolbarsManager;
			}
		}

		private void Invalidate()
		{
			UltraToolbarsManager manager = Manager;
			if (manager != null)
			{
				manager.Invalidate();
			}
		}

		/// <summary>Enumerates the tools.</summary>
		public IEnumerator<ToolBase> GetEnumerator() { return m_tools.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return m_tools.GetEnumerator(); }
	}

	/// <summary>Settings of one toolbar or the defaults of all (accepted; only the image size is used).</summary>
	public class ToolbarSettings
	{
		/// <summary>Allow customizing.</summary>
		public DefaultableBoolean AllowCustomize { get; set; }
		/// <summary>Allow docking at the bottom.</summary>
		public DefaultableBoolean AllowDockBottom { get; set; }
		/// <summary>Allow docking at the top.</summary>
		public DefaultableBoolean AllowDockTop { get; set; }
		/// <summary>Allow docking left.</summary>
		public DefaultableBoolean AllowDockLeft { get; set; }
		/// <summary>Allow docking right.</summary>
		public DefaultableBoolean AllowDockRight { get; set; }
		/// <summary>Allow floating.</summary>
		public DefaultableBoolean AllowFloating { get; set; }
		/// <summary>Allow hiding.</summary>
		public DefaultableBoolean AllowHiding { get; set; }
		/// <summary>Use large images.</summary>
		public DefaultableBoolean UseLargeImages { get; set; }
		/// <summary>Fill the entire row.</summary>
		public DefaultableBoolean FillEntireRow { get; set; }
		/// <summary>Caption placement.</summary>
		public TextPlacement CaptionPlacement { get; set; }
		/// <summary>Grab handle style.</summary>
		public GrabHandleStyle GrabHandleStyle { get; set; }
	}

	/// <summary>One toolbar (or the main menu bar).</summary>
	public class UltraToolbar
	{
		internal UltraToolbarsManager Manager;
		private readonly ToolsCollection m_tools;
		private bool m_visible = true;

		/// <summary>Creates the toolbar.</summary>
		public UltraToolbar(string key)
		{
			Key = key;
			Text = key;
			Settings = new ToolbarSettings();
			m_tools = new ToolsCollection(this, true);
		}

		/// <summary>The key.</summary>
		public string Key { get; private set; }
		/// <summary>The caption.</summary>
		public string Text { get; set; }
		/// <summary>The settings.</summary>
		public ToolbarSettings Settings { get; private set; }
		/// <summary>The row it is docked in.</summary>
		public int DockedRow { get; set; }
		/// <summary>The column it is docked in.</summary>
		public int DockedColumn { get; set; }
		/// <summary>Whether this is the menu bar.</summary>
		public bool IsMainMenuBar { get; set; }
		/// <summary>Whether it is shown.</summary>
		public bool Visible { get { return m_visible; } set { m_visible = value; if (Manager != null) Manager.Invalidate(); } }
		/// <summary>The tools placed on it.</summary>
		public ToolsCollection Tools { get { return m_tools; } }
		/// <summary>The tools placed on it (no inherited tools here).</summary>
		public ToolsCollection NonInheritedTools { get { return m_tools; } }
	}

	/// <summary>The toolbars of a manager.</summary>
	public class ToolbarsCollection : IEnumerable<UltraToolbar>
	{
		private readonly List<UltraToolbar> m_toolbars = new List<UltraToolbar>();
		private readonly UltraToolbarsManager m_manager;

		internal ToolbarsCollection(UltraToolbarsManager manager) { m_manager = manager; }

		/// <summary>Number of toolbars.</summary>
		public int Count { get { return m_toolbars.Count; } }
		/// <summary>The toolbar with the key, or null.</summary>
		public UltraToolbar this[string key] { get { return m_toolbars.FirstOrDefault(t => t.Key == key); } }
		/// <summary>The toolbar at the index.</summary>
		public UltraToolbar this[int index] { get { return m_toolbars[index]; } }
		/// <summary>Whether a toolbar has the key.</summary>
		public bool Exists(string key) { return this[key] != null; }

		/// <summary>Adds a toolbar.</summary>
		public void Add(UltraToolbar toolbar)
		{
			toolbar.Manager = m_manager;
			m_toolbars.Add(toolbar);
			m_manager.Invalidate();
		}

		/// <summary>Adds several toolbars.</summary>
		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
			{
				Add(toolbar);
			}
		}

		/// <summary>Removes every toolbar.</summary>
		public void Clear()
		{
			m_toolbars.Clear();
			m_manager.Invalidate();
		}

		/// <summary>Enumerates the toolbars.</summary>
		public IEnumerator<UltraToolbar> GetEnumerator() { return m_toolbars.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return m_toolbars.GetEnumerator(); }
	}

	/// <summary>The application menu of the ribbon (kept hidden).</summary>
	public class ApplicationMenu
	{
		/// <summary>Whether it is shown (ignored).</summary>
		public bool Visible { get; set; }
	}

	/// <summary>The ribbon (not drawn by the stand-in).</summary>
	public class Ribbon
	{
		private readonly ApplicationMenu m_applicationMenu = new ApplicationMenu();
		/// <summary>Whether it is shown (ignored).</summary>
		public bool Visible { get; set; }
		/// <summary>The application menu.</summary>
		public ApplicationMenu ApplicationMenu { get { return m_applicationMenu; } }
	}

	/// <summary>The manager of a container's toolbars and menus.</summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly ToolsCollection m_tools;
		private readonly ToolbarsCollection m_toolbars;
		private readonly List<UltraToolbarsDockArea> m_dockAreas = new List<UltraToolbarsDockArea>();
		private readonly List<Control> m_drawn = new List<Control>();
		private Control m_container;
		private Control m_hookedTarget;
		private int m_renderedWidth;
		private int m_updating;
		private bool m_dirty;

		/// <summary>Creates the manager.</summary>
		public UltraToolbarsManager() : this(null) { }

		/// <summary>Creates the manager in a component container.</summary>
		public UltraToolbarsManager(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			m_tools = new ToolsCollection(this, false);
			m_toolbars = new ToolbarsCollection(this);
			ToolbarSettings = new ToolbarSettings();
			Ribbon = new Ribbon();
		}

		/// <summary>Raised when a tool is clicked (or a state button changes).</summary>
		public event ToolClickEventHandler ToolClick;

		/// <summary>The root tools.</summary>
		public ToolsCollection Tools { get { return m_tools; } }
		/// <summary>The toolbars.</summary>
		public ToolbarsCollection Toolbars { get { return m_toolbars; } }
		/// <summary>Defaults of every toolbar.</summary>
		public ToolbarSettings ToolbarSettings { get; private set; }
		/// <summary>The ribbon (not drawn).</summary>
		public Ribbon Ribbon { get; private set; }
		/// <summary>Designer flags (ignored).</summary>
		public int DesignerFlags { get; set; }
		/// <summary>Office 2007 compatibility (ignored).</summary>
		public bool Office2007UICompatibility { get; set; }
		/// <summary>Quick customize button (ignored).</summary>
		public bool ShowQuickCustomizeButton { get; set; }
		/// <summary>Style set name (ignored).</summary>
		public string StyleSetName { get; set; }
		/// <summary>Style library name (ignored).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Application styling (ignored).</summary>
		public bool UseAppStyling { get; set; }

		/// <summary>The container the toolbars are drawn in.</summary>
		public Control DockWithinContainer
		{
			get { return m_container; }
			set { m_container = value; Invalidate(); }
		}

		/// <summary>Defers drawing until <see cref="EndUpdate"/>.</summary>
		public void BeginUpdate() { m_updating++; }

		/// <summary>Draws what changed since <see cref="BeginUpdate"/>.</summary>
		public void EndUpdate()
		{
			if (m_updating > 0)
			{
				m_updating--;
			}
			if (m_updating == 0 && m_dirty)
			{
				Render();
			}
		}

		void ISupportInitialize.BeginInit() { BeginUpdate(); }

		void ISupportInitialize.EndInit() { EndUpdate(); }

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			if (!m_dockAreas.Contains(area))
			{
				m_dockAreas.Add(area);
				Invalidate();
			}
		}

		internal void Invalidate()
		{
			m_dirty = true;
			if (m_updating == 0)
			{
				Render();
			}
		}

		internal void RaiseToolClick(ToolBase tool)
		{
			ToolClickEventHandler handler = ToolClick;
			if (handler != null)
			{
				handler(this, new ToolClickEventArgs(tool, null));
			}
		}

		internal static void FillItems(ToolStripItemCollection items, IEnumerable<ToolBase> tools, bool inMenu, bool largeImages)
		{
			string lastGroup = null;
			foreach (ToolBase tool in tools)
			{
				bool newGroup = tool.InstanceProps.ButtonGroup != null && lastGroup != null && tool.InstanceProps.ButtonGroup != lastGroup;
				if (items.Count > 0 && (tool.InstanceProps.IsFirstInGroup || newGroup))
				{
					items.Add(new ToolStripSeparator());
				}
				lastGroup = tool.InstanceProps.ButtonGroup;
				items.Add(tool.CreateItem(inMenu, largeImages));
			}
		}

		/// <summary>
		/// Takes the controls of container tools out of the strips about to be disposed, so the controls
		/// live on in the next drawing (a disposed host would dispose its control, also from the finalizer).
		/// </summary>
		private static void ReleaseHostedControls(Control drawn)
		{
			foreach (ToolStrip strip in drawn.Controls.OfType<ToolStrip>())
			{
				foreach (ToolStripControlHost host in strip.Items.OfType<ToolStripControlHost>().Where(h => h.Tag is ControlContainerTool).ToList())
				{
					strip.Items.Remove(host);
					if (host.Control.Parent != null)
					{
						host.Control.Parent.Controls.Remove(host.Control);
					}
					GC.SuppressFinalize(host);
				}
			}
		}

		private void Render()
		{
			Control target = m_dockAreas.FirstOrDefault(a => a.DockedPosition == DockedPosition.Top);
			if (target == null)
			{
				target = m_container;
			}
			if (target == null)
			{
				return;
			}
			m_dirty = false;
			if (m_hookedTarget != target)
			{
				// Rows are wrapped to the width, so a new width lays the toolbars out again.
				m_hookedTarget = target;
				target.SizeChanged += delegate
				{
					if (target.ClientSize.Width != m_renderedWidth)
					{
						Invalidate();
					}
				};
			}
			m_renderedWidth = target.ClientSize.Width;
			target.SuspendLayout();
			foreach (Control drawn in m_drawn)
			{
				target.Controls.Remove(drawn);
				ReleaseHostedControls(drawn);
				drawn.Dispose();
			}
			m_drawn.Clear();
			foreach (ToolBase tool in m_tools)
			{
				tool.SharedProps.Items.Clear();
			}
			int top = 0;
			foreach (IGrouping<int, UltraToolbar> row in m_toolbars.Where(t => t.Visible).OrderBy(t => t.IsMainMenuBar ? -1 : t.DockedRow).GroupBy(t => t.IsMainMenuBar ? -1 : t.DockedRow))
			{
				Panel rowPanel = new Panel { Location = new Point(0, top), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
				int left = 0;
				int height = 0;
				int available = Math.Max(target.ClientSize.Width, 200);
				foreach (UltraToolbar toolbar in row.OrderBy(t => t.DockedColumn))
				{
					Size preferred;
					bool large = toolbar.Settings.UseLargeImages == DefaultableBoolean.True;
					ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
					strip.Name = toolbar.Key;
					strip.Dock = DockStyle.None;
					strip.GripStyle = ToolStripGripStyle.Hidden;
					strip.AutoSize = true;
					strip.CanOverflow = false;
					FillItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar, large);
					preferred = strip.GetPreferredSize(Size.Empty);
					if (left > 0 && left + preferred.Width > available)
					{
						// The row is full: the toolbar goes on a new row below.
						rowPanel.Size = new Size(available, height);
						target.Controls.Add(rowPanel);
						m_drawn.Add(rowPanel);
						top += height;
						rowPanel = new Panel { Location = new Point(0, top), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
						left = 0;
						height = 0;
					}
					strip.Location = new Point(left, 0);
					rowPanel.Controls.Add(strip);
					strip.Size = preferred;
					left += preferred.Width;
					height = Math.Max(height, preferred.Height);
				}
				rowPanel.Size = new Size(Math.Max(left, target.ClientSize.Width), height);
				target.Controls.Add(rowPanel);
				m_drawn.Add(rowPanel);
				top += height;
			}
			if (target is UltraToolbarsDockArea)
			{
				target.Height = top;
			}
			target.ResumeLayout(true);
		}
	}

	/// <summary>The area on an edge of the container that holds the docked toolbars.</summary>
	public class UltraToolbarsDockArea : Panel
	{
		private UltraToolbarsManager m_manager;
		private DockedPosition m_position;

		/// <summary>The edge it sits on.</summary>
		public DockedPosition DockedPosition
		{
			get { return m_position; }
			set
			{
				m_position = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : DockStyle.None;
			}
		}

		/// <summary>The manager whose toolbars it holds.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return m_manager; }
			set { m_manager = value; if (value != null) value.AddDockArea(this); }
		}
	}
}
