// Stand-in for the Infragistics WinForms editors (Infragistics.Win.UltraWinEditors): the text editor
// on TextBox and the combo editor on ComboBox. Types are partial so other files may add members.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>Text editor on <see cref="TextBox"/>; <see cref="ValueChanged"/> follows the text.</summary>
	public partial class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Appearance m_appearance;
		private UIElementBorderStyle m_borderStyle;

		/// <summary>Raised when the value (the text) changed.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Look of the editor.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); }
		}

		/// <summary>Border style: None draws none, any other a single line.</summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		/// <summary>The value: the text.</summary>
		public object Value
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}

		/// <summary>Raises TextChanged and then ValueChanged.</summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null) { ValueChanged(this, e); }
		}

		/// <summary>Designer init start (nothing to do).</summary>
		public void BeginInit() { }
		/// <summary>Designer init end (nothing to do).</summary>
		public void EndInit() { }
	}

	/// <summary>The items of an <see cref="UltraComboEditor"/>, kept in step with the combo box.</summary>
	public partial class ComboEditorItems : ValueListItemsCollection
	{
		/// <summary>Creates the list for <paramref name="owner"/>.</summary>
		internal ComboEditorItems(UltraComboEditor owner)
		{
			Changed += delegate
			{
				owner.SyncItems();
			};
		}
	}

	/// <summary>Combo editor on <see cref="ComboBox"/>; its items are <see cref="ValueListItem"/>s.</summary>
	public partial class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private readonly ComboEditorItems m_items;
		private Appearance m_appearance;
		private DropDownStyle m_dropDownStyle;

		/// <summary>Creates an empty combo editor.</summary>
		public UltraComboEditor()
		{
			m_items = new ComboEditorItems(this);
		}

		/// <summary>Raised when the selected item changed.</summary>
		public event EventHandler SelectionChanged;

		/// <summary>The items.</summary>
		public new ComboEditorItems Items { get { return m_items; } }

		/// <summary>The selected item, null when none.</summary>
		public new ValueListItem SelectedItem
		{
			get { return base.SelectedItem as ValueListItem; }
			set { base.SelectedItem = value; }
		}

		/// <summary>Value of the selected item, null when none.</summary>
		public object Value
		{
			get { return SelectedItem == null ? null : SelectedItem.DataValue; }
		}

		/// <summary>Look of the editor.</summary>
		public Appearance Appearance
		{
			get { return m_appearance ?? (m_appearance = new Appearance()); }
			set { m_appearance = value; Appearance.ApplyTo(value, this); }
		}

		/// <summary>Whether text can be typed (DropDown) or only picked (DropDownList).</summary>
		public new DropDownStyle DropDownStyle
		{
			get { return m_dropDownStyle; }
			set { m_dropDownStyle = value; base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		/// <summary>Flat mode (ignored).</summary>
		public DefaultableBoolean UseFlatMode { get; set; }
		/// <summary>OS themes (ignored).</summary>
		public DefaultableBoolean UseOsThemes { get; set; }

		/// <summary>Copies the item list into the combo box.</summary>
		internal void SyncItems()
		{
			base.Items.Clear();
			foreach (ValueListItem item in m_items)
			{
				base.Items.Add(item);
			}
		}

		/// <summary>Raises SelectedIndexChanged and then SelectionChanged.</summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectionChanged != null) { SelectionChanged(this, e); }
		}

		/// <summary>Designer init start (nothing to do).</summary>
		public void BeginInit() { }
		/// <summary>Designer init end (nothing to do).</summary>
		public void EndInit() { }
	}
}
