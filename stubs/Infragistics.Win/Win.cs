// Stand-in for the Infragistics WinForms base namespace (Infragistics.Win): appearances, value lists,
// UI elements and the shared enums. Types are partial so other files may add members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Boolean with a "use the default" state.</summary>
	public enum DefaultableBoolean { Default, True, False }

	/// <summary>Gradient styles (drawn as the plain first back colour here).</summary>
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, GlassTop20, GlassTop37, GlassTop50 }

	/// <summary>Area a gradient covers.</summary>
	public enum GradientAlignment { Default, Element, Client, Container, Form }

	/// <summary>Border styles of UI elements.</summary>
	public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Rounded1, Rounded4, TwoColor, WindowsVista, Rounded }

	/// <summary>Text trimming modes.</summary>
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath, PathEllipsis, EllipsisCharacterWithLineLimit, EllipsisWordWithLineLimit }

	/// <summary>Header drawing styles (style names are accepted and ignored).</summary>
	public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsVista, Office2007, ScenicRibbon }

	/// <summary>Horizontal alignment.</summary>
	public enum HAlign { Default, Left, Center, Right }

	/// <summary>Vertical alignment.</summary>
	public enum VAlign { Default, Top, Middle, Bottom }

	/// <summary>Alpha blending levels.</summary>
	public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }

	/// <summary>Drop-down styles of editors.</summary>
	public enum DropDownStyle { Default, DropDown, DropDownList }

	/// <summary>Button drawing styles (style names are accepted and ignored).</summary>
	public enum UIElementButtonStyle { Default, Button, Button3D, Flat, Borderless, Popup, PopupBorderless, PopupSoft, OfficeXPToolbarButton, VisualStudio2005Button, Office2003ToolbarButton, WindowsXPButton, Office2007RibbonButton, ButtonSoft, WindowsVistaButton, Office2010Button, Office2010ButtonSeamlessOnTab, Office2013Button }

	/// <summary>Font settings of an <see cref="Appearance"/>; the *AsString members are what resx files set.</summary>
	public partial class FontData
	{
		/// <summary>Bold state.</summary>
		public DefaultableBoolean Bold { get; set; }
		/// <summary>Italic state.</summary>
		public DefaultableBoolean Italic { get; set; }
		/// <summary>Underline state.</summary>
		public DefaultableBoolean Underline { get; set; }
		/// <summary>Font family name, empty for the control's own.</summary>
		public string Name { get; set; }
		/// <summary>Size in points, 0 for the control's own.</summary>
		public float SizeInPoints { get; set; }

		/// <summary>Bold as text ("True"/"False"/"Default").</summary>
		public string BoldAsString
		{
			get { return Bold.ToString(); }
			set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}

		/// <summary>Italic as text.</summary>
		public string ItalicAsString
		{
			get { return Italic.ToString(); }
			set { Italic = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}

		/// <summary>Returns the font for <paramref name="baseFont"/> with these settings, or null when nothing is set.</summary>
		public Font ToFont(Font baseFont)
		{
			if (Bold == DefaultableBoolean.Default && Italic == DefaultableBoolean.Default && Underline == DefaultableBoolean.Default &&
				string.IsNullOrEmpty(Name) && SizeInPoints <= 0)
			{
				return null;
			}
			FontStyle style = baseFont.Style;
			if (Bold != DefaultableBoolean.Default) { style = Bold == DefaultableBoolean.True ? style | FontStyle.Bold : style & ~FontStyle.Bold; }
			if (Italic != DefaultableBoolean.Default) { style = Italic == DefaultableBoolean.True ? style | FontStyle.Italic : style & ~FontStyle.Italic; }
			if (Underline != DefaultableBoolean.Default) { style = Underline == DefaultableBoolean.True ? style | FontStyle.Underline : style & ~FontStyle.Underline; }
			return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name, SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, style);
		}
	}

	/// <summary>
	/// Look of a control or element. Controls copy the colours, font, cursor and image onto the plain
	/// WinForms control when the appearance is assigned; gradients and borders are ignored.
	/// </summary>
	public partial class Appearance
	{
		private FontData m_fontData;

		/// <summary>Creates an empty appearance.</summary>
		public Appearance() { }

		/// <summary>Creates an empty appearance with a key.</summary>
		public Appearance(string key) { Key = key; }

		/// <summary>Key of the appearance.</summary>
		public string Key { get; set; }
		/// <summary>Back colour.</summary>
		public Color BackColor { get; set; }
		/// <summary>Second gradient colour (ignored).</summary>
		public Color BackColor2 { get; set; }
		/// <summary>Gradient style (ignored).</summary>
		public GradientStyle BackGradientStyle { get; set; }
		/// <summary>Gradient alignment (ignored).</summary>
		public GradientAlignment BackGradientAlignment { get; set; }
		/// <summary>Border colour (ignored).</summary>
		public Color BorderColor { get; set; }
		/// <summary>Fore colour.</summary>
		public Color ForeColor { get; set; }
		/// <summary>Text trimming (ignored).</summary>
		public TextTrimming TextTrimming { get; set; }
		/// <summary>Image: an <see cref="System.Drawing.Image"/> (other values are ignored).</summary>
		public object Image { get; set; }
		/// <summary>Horizontal image alignment.</summary>
		public HAlign ImageHAlign { get; set; }
		/// <summary>Vertical image alignment.</summary>
		public VAlign ImageVAlign { get; set; }
		/// <summary>Horizontal text alignment.</summary>
		public HAlign TextHAlign { get; set; }
		/// <summary>Vertical text alignment.</summary>
		public VAlign TextVAlign { get; set; }
		/// <summary>Background alpha (ignored).</summary>
		public Alpha BackColorAlpha { get; set; }
		/// <summary>Cursor over the element.</summary>
		public Cursor Cursor { get; set; }
		/// <summary>Designer hint which resources to force (ignored).</summary>
		public string ForceApplyResources { get; set; }

		/// <summary>Font settings.</summary>
		public FontData FontData
		{
			get { return m_fontData ?? (m_fontData = new FontData()); }
		}

		/// <summary>Copies the colours, font, cursor and image of <paramref name="app"/> onto <paramref name="ctl"/>.</summary>
		public static void ApplyTo(Appearance app, Control ctl)
		{
			if (app == null || ctl == null) { return; }
			if (!app.BackColor.IsEmpty)
			{
				try { ctl.BackColor = app.BackColor; }
				catch (ArgumentException) { } // control cannot show a transparent back colour
			}
			if (!app.ForeColor.IsEmpty) { ctl.ForeColor = app.ForeColor; }
			if (app.Cursor != null) { ctl.Cursor = app.Cursor; }
			if (app.m_fontData != null)
			{
				Font font = app.m_fontData.ToFont(ctl.Font);
				if (font != null) { ctl.Font = font; }
			}
			Image img = app.Image as Image;
			if (img != null)
			{
				ButtonBase btn = ctl as ButtonBase;
				Label lbl = ctl as Label;
				if (btn != null) { btn.Image = img; }
				else if (lbl != null) { lbl.Image = img; lbl.ImageAlign = ContentAlignment.MiddleLeft; }
			}
		}
	}

	/// <summary>Item of a <see cref="ValueList"/> or of an editor's list.</summary>
	public partial class ValueListItem
	{
		/// <summary>Creates an item without value.</summary>
		public ValueListItem() { }
		/// <summary>Creates an item whose text is its value.</summary>
		public ValueListItem(object dataValue) { DataValue = dataValue; }
		/// <summary>Creates an item with value and text.</summary>
		public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }

		/// <summary>Value of the item.</summary>
		public object DataValue { get; set; }

		private string m_displayText;
		/// <summary>Text shown; the value's text when not set.</summary>
		public string DisplayText
		{
			get { return m_displayText ?? (DataValue == null ? "" : DataValue.ToString()); }
			set { m_displayText = value; }
		}

		/// <summary>The display text.</summary>
		public override string ToString() { return DisplayText; }
	}

	/// <summary>Ordered list of <see cref="ValueListItem"/>s.</summary>
	public partial class ValueListItemsCollection : IEnumerable
	{
		private readonly List<ValueListItem> m_items = new List<ValueListItem>();

		/// <summary>Raised after the list changed.</summary>
		internal event EventHandler Changed;

		/// <summary>Number of items.</summary>
		public int Count { get { return m_items.Count; } }
		/// <summary>Item at <paramref name="index"/>.</summary>
		public ValueListItem this[int index] { get { return m_items[index]; } }

		/// <summary>Adds an item.</summary>
		public ValueListItem Add(ValueListItem item) { m_items.Add(item); OnChanged(); return item; }
		/// <summary>Adds an item for a value.</summary>
		public ValueListItem Add(object dataValue) { return Add(dataValue as ValueListItem ?? new ValueListItem(dataValue)); }
		/// <summary>Adds an item for a value and text.</summary>
		public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
		/// <summary>Adds several items.</summary>
		public void AddRange(ValueListItem[] items) { m_items.AddRange(items); OnChanged(); }
		/// <summary>Removes every item.</summary>
		public void Clear() { m_items.Clear(); OnChanged(); }
		/// <summary>Index of <paramref name="item"/>, -1 if absent.</summary>
		public int IndexOf(ValueListItem item) { return m_items.IndexOf(item); }
		/// <summary>Enumerates the items.</summary>
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

		private void OnChanged() { if (Changed != null) { Changed(this, EventArgs.Empty); } }
	}

	/// <summary>A list of values a cell or editor offers.</summary>
	public partial interface IValueList
	{
		/// <summary>Index of the item picked last, -1 for none.</summary>
		int SelectedItemIndex { get; set; }
		/// <summary>Number of items.</summary>
		int ItemCount { get; }
		/// <summary>Value of the item at <paramref name="index"/>.</summary>
		object GetValue(int index);
		/// <summary>Text of the item at <paramref name="index"/>.</summary>
		string GetText(int index);
	}

	/// <summary>Value list of a grid column.</summary>
	public partial class ValueList : IValueList
	{
		private readonly ValueListItemsCollection m_items = new ValueListItemsCollection();

		/// <summary>Creates an empty list.</summary>
		public ValueList() { SelectedItemIndex = -1; }

		/// <summary>Key of the list.</summary>
		public string Key { get; set; }
		/// <summary>The items.</summary>
		public ValueListItemsCollection ValueListItems { get { return m_items; } }
		/// <summary>Index of the item picked last, -1 for none.</summary>
		public int SelectedItemIndex { get; set; }
		/// <summary>Number of items.</summary>
		public int ItemCount { get { return m_items.Count; } }
		/// <summary>Value of the item at <paramref name="index"/>.</summary>
		public object GetValue(int index) { return m_items[index].DataValue; }
		/// <summary>Text of the item at <paramref name="index"/>.</summary>
		public string GetText(int index) { return m_items[index].DisplayText; }
	}

	/// <summary>
	/// A piece of a control's drawn surface, with the objects (cell, row, column, …) it shows.
	/// </summary>
	public partial class UIElement
	{
		private readonly List<object> m_contexts = new List<object>();

		/// <summary>Creates an element under <paramref name="parent"/> showing <paramref name="contexts"/>.</summary>
		public UIElement(UIElement parent, params object[] contexts)
		{
			Parent = parent;
			if (contexts != null) { foreach (object o in contexts) { if (o != null) { m_contexts.Add(o); } } }
		}

		/// <summary>The containing element.</summary>
		public UIElement Parent { get; private set; }
		/// <summary>Bounds in control coordinates.</summary>
		public Rectangle Rect { get; set; }

		/// <summary>The innermost element at <paramref name="point"/> (control coordinates); this one by default.</summary>
		public virtual UIElement ElementFromPoint(Point point)
		{
			return Rect.IsEmpty || Rect.Contains(point) ? this : null;
		}

		/// <summary>The first object of <paramref name="type"/> this element (or a parent) shows, or null.</summary>
		public object GetContext(Type type, bool checkParentElementContexts)
		{
			for (UIElement el = this; el != null; el = checkParentElementContexts ? el.Parent : null)
			{
				foreach (object o in el.m_contexts)
				{
					if (type == null || type.IsInstanceOfType(o)) { return o; }
				}
			}
			return null;
		}

		/// <summary>The first object of <paramref name="type"/> this element shows, or null.</summary>
		public object GetContext(Type type) { return GetContext(type, false); }
	}
}
