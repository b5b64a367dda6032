// Stand-in for the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid), built on DataGridView.
// It binds a DataTable or DataSet (first table or DataMember, with the table's first relation as the
// child band), shows parent rows with their expandable child rows beneath them, and offers value-list
// drop-downs, edit buttons, activation, selection, data error texts, the events the forms handle and
// a hit test (DisplayLayout.UIElement.ElementFromPoint / GetContext). Types are partial so other
// files may add members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>What a click on a cell does.</summary>
	public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText, ActivateOnly }

	/// <summary>How far a cell or row can be used.</summary>
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

	/// <summary>Editor style of a column.</summary>
	public enum ColumnStyle { Default, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button, Date, Time, DateTime, Double, Integer, URL, Color, Font, Image }

	/// <summary>When a cell's button shows (the stand-in always shows it).</summary>
	public enum ButtonDisplayStyle { OnMouseEnter, Always, OnCellActivate, OnRowActivate, OnMouseEnterAndCellActivate }

	/// <summary>What a header click does (sorting is not offered by the stand-in).</summary>
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }

	/// <summary>Where DataRow error texts show.</summary>
	public enum SupportDataErrorInfo { Default, None, RowsOnly, CellsOnly, RowsAndCells }

	/// <summary>How columns fill the grid width.</summary>
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

	/// <summary>Handler of cell events.</summary>
	public delegate void CellEventHandler(object sender, CellEventArgs e);

	/// <summary>Data of a cell event.</summary>
	public partial class CellEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public CellEventArgs(UltraGridCell cell) { Cell = cell; }
		/// <summary>The cell.</summary>
		public UltraGridCell Cell { get; private set; }
	}

	/// <summary>Handler of selection changes.</summary>
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	/// <summary>Data of a selection change.</summary>
	public partial class AfterSelectChangeEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public AfterSelectChangeEventArgs(Type type) { Type = type; }
		/// <summary>Kind of object whose selection changed (rows here).</summary>
		public Type Type { get; private set; }
	}

	/// <summary>Header of a column.</summary>
	public partial class ColumnHeader
	{
		private string m_caption;
		internal ColumnHeader(UltraGridColumn column) { Column = column; }
		/// <summary>The column.</summary>
		public UltraGridColumn Column { get; private set; }
		/// <summary>Header text; the column key when not set.</summary>
		public string Caption
		{
			get { return m_caption ?? Column.Key; }
			set { m_caption = value; Column.Changed(); }
		}
		/// <summary>Look of the header (ignored).</summary>
		public Appearance Appearance { get; set; }
	}

	/// <summary>A column of a band.</summary>
	public partial class UltraGridColumn
	{
		private bool m_hidden;
		private int m_width;
		private ColumnStyle m_style;
		private IValueList m_valueList;
		private Activation m_cellActivation;
		private Appearance m_cellAppearance;
		private Appearance m_cellButtonAppearance;

		internal UltraGridColumn(UltraGridBand band, string key, Type dataType)
		{
			Band = band;
			Key = key;
			DataType = dataType;
			Header = new ColumnHeader(this);
		}

		/// <summary>Key: the data column name.</summary>
		public string Key { get; private set; }
		/// <summary>Type of the data.</summary>
		public Type DataType { get; private set; }
		/// <summary>The band.</summary>
		public UltraGridBand Band { get; private set; }
		/// <summary>Position in the band.</summary>
		public int Index { get { return Band.Columns.IndexOf(this); } }
		/// <summary>The header.</summary>
		public ColumnHeader Header { get; private set; }
		/// <summary>Button style (always shown here).</summary>
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		/// <summary>What a click on a cell does.</summary>
		public CellClickAction CellClickAction { get; set; }
		/// <summary>Smallest width.</summary>
		public int MinWidth { get; set; }

		/// <summary>Whether the column is hidden.</summary>
		public bool Hidden { get { return m_hidden; } set { m_hidden = value; Changed(); } }
		/// <summary>Width in pixels, 0 for automatic.</summary>
		public int Width { get { return m_width; } set { m_width = value; Changed(); } }
		/// <summary>Editor style.</summary>
		public ColumnStyle Style { get { return m_style; } set { m_style = value; Changed(); } }
		/// <summary>Value list a DropDownList column offers.</summary>
		public IValueList ValueList { get { return m_valueList; } set { m_valueList = value; Changed(); } }
		/// <summary>Whether the cells can be edited.</summary>
		public Activation CellActivation { get { return m_cellActivation; } set { m_cellActivation = value; Changed(); } }

		/// <summary>Look of the cells (the cursor is used).</summary>
		public Appearance CellAppearance
		{
			get { return m_cellAppearance ?? (m_cellAppearance = new Appearance()); }
			set { m_cellAppearance = value; }
		}

		/// <summary>Look of the cell buttons (the image is used).</summary>
		public Appearance CellButtonAppearance
		{
			get { return m_cellButtonAppearance ?? (m_cellButtonAppearance = new Appearance()); }
			set { m_cellButtonAppearance = value; Changed(); }
		}

		internal void Changed()
		{
			UltraGrid grid = Band.Layout.Grid;
			if (grid != null) { grid.LayoutChanged(); }
		}
	}

	/// <summary>The columns of a band.</summary>
	public partial class ColumnsCollection : IEnumerable
	{
		private readonly List<UltraGridColumn> m_cols = new List<UltraGridColumn>();
		internal void Add(UltraGridColumn col) { m_cols.Add(col); }
		/// <summary>Number of columns.</summary>
		public int Count { get { return m_cols.Count; } }
		/// <summary>Column at <paramref name="index"/>.</summary>
		public UltraGridColumn this[int index] { get { return m_cols[index]; } }
		/// <summary>Column with <paramref name="key"/> (case-insensitive); throws when absent.</summary>
		public UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn col = Find(key);
				if (col == null) { throw new ArgumentException("Key not found: " + key, "key"); }
				return col;
			}
		}
		/// <summary>Whether a column with <paramref name="key"/> exists.</summary>
		public bool Exists(string key) { return Find(key) != null; }
		/// <summary>Index of <paramref name="col"/>.</summary>
		public int IndexOf(UltraGridColumn col) { return m_cols.IndexOf(col); }
		/// <summary>Enumerates the columns.</summary>
		public IEnumerator GetEnumerator() { return m_cols.GetEnumerator(); }
		internal UltraGridColumn Find(string key)
		{
			return m_cols.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>A band: the columns of one table (band 0) or of its child relation.</summary>
	public partial class UltraGridBand
	{
		private readonly ColumnsCollection m_columns = new ColumnsCollection();
		private bool m_colHeadersVisible = true;

		internal UltraGridBand(UltraGridLayout layout, string key, DataTable table, UltraGridBand parent)
		{
			Layout = layout;
			Key = key;
			Table = table;
			ParentBand = parent;
			m_columns.Owner = this;
			foreach (DataColumn dc in table.Columns)
			{
				m_columns.Add(new UltraGridColumn(this, dc.ColumnName, dc.DataType));
			}
		}

		/// <summary>Key of the band (table or relation name).</summary>
		public string Key { get; private set; }
		/// <summary>The layout.</summary>
		public UltraGridLayout Layout { get; private set; }
		/// <summary>The parent band, null for band 0.</summary>
		public UltraGridBand ParentBand { get; private set; }
		/// <summary>The columns.</summary>
		public ColumnsCollection Columns { get { return m_columns; } }
		/// <summary>Position in the layout.</summary>
		public int Index { get { return Layout.Bands.IndexOf(this); } }
		/// <summary>Whether column headers show (band 0 only here).</summary>
		public bool ColHeadersVisible { get { return m_colHeadersVisible; } set { m_colHeadersVisible = value; if (Layout.Grid != null) { Layout.Grid.LayoutChanged(); } } }
		/// <summary>Whether the band is hidden (ignored).</summary>
		public bool Hidden { get; set; }
		internal DataTable Table { get; set; }

		internal bool SameSchema(DataTable table)
		{
			List<UltraGridColumn> bound = new List<UltraGridColumn>();
			foreach (UltraGridColumn c in m_columns) { if (!c.IsUnbound) { bound.Add(c); } }
			if (table.Columns.Count != bound.Count) { return false; }
			for (int i = 0; i < bound.Count; i++)
			{
				if (!string.Equals(table.Columns[i].ColumnName, bound[i].Key, StringComparison.OrdinalIgnoreCase)) { return false; }
			}
			return true;
		}
	}

	/// <summary>The bands of a layout.</summary>
	public partial class BandsCollection : IEnumerable
	{
		private readonly List<UltraGridBand> m_bands = new List<UltraGridBand>();
		internal List<UltraGridBand> List { get { return m_bands; } }
		/// <summary>Number of bands.</summary>
		public int Count { get { return m_bands.Count; } }
		/// <summary>Band at <paramref name="index"/>.</summary>
		public UltraGridBand this[int index] { get { return m_bands[index]; } }
		/// <summary>Band with <paramref name="key"/>, null when absent.</summary>
		public UltraGridBand this[string key] { get { return m_bands.Find(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase)); } }
		/// <summary>Index of <paramref name="band"/>.</summary>
		public int IndexOf(UltraGridBand band) { return m_bands.IndexOf(band); }
		/// <summary>Enumerates the bands.</summary>
		public IEnumerator GetEnumerator() { return m_bands.GetEnumerator(); }
	}

	/// <summary>Settings for all bands; the stand-in uses CellClickAction, RowSelectors and SupportDataErrorInfo.</summary>
	public partial class UltraGridOverride
	{
		/// <summary>Active cell look (ignored).</summary>
		public Appearance ActiveCellAppearance { get; set; }
		/// <summary>Active row look (ignored).</summary>
		public Appearance ActiveRowAppearance { get; set; }
		/// <summary>Card area look (ignored).</summary>
		public Appearance CardAreaAppearance { get; set; }
		/// <summary>Cell look (ignored).</summary>
		public Appearance CellAppearance { get; set; }
		/// <summary>Group-by row look (ignored).</summary>
		public Appearance GroupByRowAppearance { get; set; }
		/// <summary>Header look (ignored).</summary>
		public Appearance HeaderAppearance { get; set; }
		/// <summary>Row look (its back colour is used; created on first use).</summary>
		public Appearance RowAppearance { get { return m_rowAppearance ?? (m_rowAppearance = new Appearance()); } set { m_rowAppearance = value; } }
		private Appearance m_rowAppearance;
		/// <summary>Add-row look (ignored).</summary>
		public Appearance TemplateAddRowAppearance { get; set; }
		/// <summary>Cell border (ignored).</summary>
		public UIElementBorderStyle BorderStyleCell { get; set; }
		/// <summary>Row border (ignored).</summary>
		public UIElementBorderStyle BorderStyleRow { get; set; }
		/// <summary>Default click action of cells.</summary>
		public CellClickAction CellClickAction { get; set; }
		/// <summary>Cell padding (ignored).</summary>
		public int CellPadding { get; set; }
		/// <summary>Header click action (ignored).</summary>
		public HeaderClickAction HeaderClickAction { get; set; }
		/// <summary>Header style (ignored).</summary>
		public HeaderStyle HeaderStyle { get; set; }
		/// <summary>Whether row selectors show (True only).</summary>
		public DefaultableBoolean RowSelectors { get; set; }
		/// <summary>Where DataRow errors show.</summary>
		public SupportDataErrorInfo SupportDataErrorInfo { get; set; }

		internal UltraGridOverride Clone() { return (UltraGridOverride)MemberwiseClone(); }
	}

	/// <summary>The group-by box (never shown by the stand-in).</summary>
	public partial class GroupByBox
	{
		/// <summary>Look (ignored).</summary>
		public Appearance Appearance { get; set; }
		/// <summary>Band label look (ignored).</summary>
		public Appearance BandLabelAppearance { get; set; }
		/// <summary>Prompt look (ignored).</summary>
		public Appearance PromptAppearance { get; set; }
		/// <summary>Border (ignored).</summary>
		public UIElementBorderStyle BorderStyle { get; set; }
		/// <summary>Whether hidden (always hidden here).</summary>
		public bool Hidden { get; set; }
	}

	/// <summary>Layout of a grid: bands, override and fit style.</summary>
	public partial class UltraGridLayout
	{
		private readonly BandsCollection m_bands = new BandsCollection();
		private UltraGridOverride m_override = new UltraGridOverride();
		private GroupByBox m_groupByBox = new GroupByBox();
		private AutoFitStyle m_autoFitStyle;
		private UIElement m_uiElement;

		/// <summary>Creates a free layout (not attached to a grid).</summary>
		public UltraGridLayout() { }
		internal UltraGridLayout(UltraGrid grid) { Grid = grid; }

		/// <summary>The grid, null for a free layout.</summary>
		public UltraGrid Grid { get; private set; }
		/// <summary>The bands.</summary>
		public BandsCollection Bands { get { return m_bands; } }
		/// <summary>Settings for all bands.</summary>
		public UltraGridOverride Override { get { return m_override; } }
		/// <summary>The group-by box.</summary>
		public GroupByBox GroupByBox { get { return m_groupByBox; } }

		/// <summary>How the columns fill the width.</summary>
		public AutoFitStyle AutoFitStyle
		{
			get { return m_autoFitStyle; }
			set { m_autoFitStyle = value; if (Grid != null) { Grid.LayoutChanged(); } }
		}

		/// <summary>The grid's main element, for hit tests.</summary>
		public UIElement UIElement
		{
			get { return m_uiElement ?? (m_uiElement = new GridUIElement(Grid)); }
		}

		/// <summary>Copies the override, group-by box and fit style of <paramref name="source"/> (not the bands).</summary>
		public void CopyFrom(UltraGridLayout source)
		{
			if (source == null) { return; }
			m_override = source.m_override.Clone();
			m_groupByBox = new GroupByBox { Hidden = source.m_groupByBox.Hidden, BorderStyle = source.m_groupByBox.BorderStyle };
			m_autoFitStyle = source.m_autoFitStyle;
			if (Grid != null) { Grid.LayoutChanged(); }
		}
	}

	/// <summary>A cell: one value of one row.</summary>
	public partial class UltraGridCell
	{
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }

		/// <summary>The row.</summary>
		public UltraGridRow Row { get; private set; }
		/// <summary>The column.</summary>
		public UltraGridColumn Column { get; private set; }
		/// <summary>The band.</summary>
		public UltraGridBand Band { get { return Column.Band; } }

		/// <summary>The value (null for DBNull). Setting it writes the data row and raises AfterCellUpdate.</summary>
		public object Value
		{
			get
			{
				if (Column.IsUnbound) { return Row.GetUnboundValue(Column.Key); }
				object v = Row.DataRow[Column.Key];
				return v == DBNull.Value ? null : v;
			}
			set
			{
				if (Column.IsUnbound) { Row.SetUnboundValue(Column.Key, value); }
				else { Row.DataRow[Column.Key] = value ?? DBNull.Value; }
				Row.Grid.OnAfterCellUpdate(this);
			}
		}

		/// <summary>The value as text.</summary>
		public string Text
		{
			get
			{
				object v = Value;
				ValueList list = Column.ValueList as ValueList;
				if (v != null && list != null)
				{
					// A value list shows the text of the item holding the value.
					foreach (ValueListItem item in list.ValueListItems)
					{
						if (item.DataValue != null && item.DataValue.ToString() == v.ToString()) { return item.DisplayText; }
					}
				}
				return v == null ? "" : v.ToString();
			}
		}

		/// <summary>Whether the cell can be edited: the row's and the column's activation both allow it.</summary>
		public Activation Activation
		{
			get { return (Activation)Math.Max((int)Row.Activation, (int)Column.CellActivation); }
		}
	}

	/// <summary>The cells of a row.</summary>
	public partial class CellsCollection : IEnumerable
	{
		private readonly List<UltraGridCell> m_cells = new List<UltraGridCell>();
		internal CellsCollection(UltraGridRow row)
		{
			foreach (UltraGridColumn col in row.Band.Columns) { m_cells.Add(new UltraGridCell(row, col)); }
		}
		/// <summary>Number of cells.</summary>
		public int Count { get { return m_cells.Count; } }
		/// <summary>Cell at <paramref name="index"/>.</summary>
		public UltraGridCell this[int index] { get { return m_cells[index]; } }
		/// <summary>Cell of the column <paramref name="key"/>; throws when absent.</summary>
		public UltraGridCell this[string key]
		{
			get
			{
				UltraGridCell cell = Find(key);
				if (cell == null) { throw new ArgumentException("Key not found: " + key, "key"); }
				return cell;
			}
		}
		/// <summary>Cell of <paramref name="column"/>.</summary>
		public UltraGridCell this[UltraGridColumn column] { get { return this[column.Key]; } }
		/// <summary>Enumerates the cells.</summary>
		public IEnumerator GetEnumerator() { return m_cells.GetEnumerator(); }
		internal UltraGridCell Find(string key)
		{
			UltraGridCell found = m_cells.Find(c => string.Equals(c.Column.Key, key, StringComparison.OrdinalIgnoreCase));
			if (found == null && m_cells.Count > 0)
			{
				// A column added to the band after the row was made (an unbound one) gets its cell now.
				UltraGridRow row = m_cells[0].Row;
				if (row.Band.Columns.Exists(key)) { found = new UltraGridCell(row, row.Band.Columns[key]); m_cells.Add(found); }
			}
			return found;
		}
	}

	/// <summary>A row: one data row of a band.</summary>
	public partial class UltraGridRow
	{
		private CellsCollection m_cells;
		private Activation m_activation;
		private bool m_expanded;

		internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRow dataRow, UltraGridRow parentRow)
		{
			Grid = grid;
			Band = band;
			DataRow = dataRow;
			ParentRow = parentRow;
		}

		internal UltraGrid Grid { get; private set; }
		internal DataRow DataRow { get; private set; }

		/// <summary>The band.</summary>
		public UltraGridBand Band { get; private set; }
		/// <summary>The parent row, null in band 0.</summary>
		public UltraGridRow ParentRow { get; private set; }
		/// <summary>The bound object (a DataRowView).</summary>
		public object ListObject
		{
			get
			{
				foreach (DataRowView v in DataRow.Table.DefaultView) { if (v.Row == DataRow) { return v; } }
				return null;
			}
		}
		/// <summary>Position among its sibling rows.</summary>
		public int Index { get { return ParentRow == null ? Grid.Rows.IndexOf(this) : ParentRow.ChildBands[0].Rows.IndexOf(this); } }
		/// <summary>The cells.</summary>
		public CellsCollection Cells { get { return m_cells ?? (m_cells = new CellsCollection(this)); } }

		/// <summary>The child bands (one when the band has a child band, else none).</summary>
		public ChildBandsCollection ChildBands { get { return Grid.GetChildBands(this); } }

		/// <summary>Whether the row is disabled or read-only.</summary>
		public Activation Activation
		{
			get { return m_activation; }
			set { m_activation = value; Grid.RefreshCells(); }
		}

		/// <summary>Whether the child rows show.</summary>
		public bool Expanded
		{
			get { return m_expanded; }
			set { if (m_expanded != value) { m_expanded = value; Grid.LayoutChanged(); } }
		}

		/// <summary>Whether the row is selected.</summary>
		public bool Selected
		{
			get { return Grid.Selected.Rows.Contains(this); }
			set { Grid.SelectRow(this, value); }
		}

		/// <summary>Whether the row has child rows.</summary>
		public bool HasChild() { ChildBandsCollection cb = ChildBands; return cb.Count > 0 && cb[0].Rows.Count > 0; }
	}

	/// <summary>The rows of one child band under one parent row.</summary>
	public partial class UltraGridChildBand
	{
		internal UltraGridChildBand(UltraGridRow parentRow, UltraGridBand band, RowsCollection rows) { ParentRow = parentRow; Band = band; Rows = rows; }
		/// <summary>The parent row.</summary>
		public UltraGridRow ParentRow { get; private set; }
		/// <summary>The band.</summary>
		public UltraGridBand Band { get; private set; }
		/// <summary>The child rows.</summary>
		public RowsCollection Rows { get; private set; }
	}

	/// <summary>The child bands of a row.</summary>
	public partial class ChildBandsCollection : IEnumerable
	{
		private readonly List<UltraGridChildBand> m_list = new List<UltraGridChildBand>();
		internal void Add(UltraGridChildBand cb) { m_list.Add(cb); }
		/// <summary>Number of child bands.</summary>
		public int Count { get { return m_list.Count; } }
		/// <summary>Child band at <paramref name="index"/>.</summary>
		public UltraGridChildBand this[int index] { get { return m_list[index]; } }
		/// <summary>Enumerates the child bands.</summary>
		public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
	}

	/// <summary>A list of rows.</summary>
	public partial class RowsCollection : IEnumerable
	{
		private readonly List<UltraGridRow> m_rows;
		internal RowsCollection(List<UltraGridRow> rows) { m_rows = rows; }
		/// <summary>Number of rows.</summary>
		public int Count { get { return m_rows.Count; } }
		/// <summary>Row at <paramref name="index"/>.</summary>
		public UltraGridRow this[int index] { get { return m_rows[index]; } }
		/// <summary>Index of <paramref name="row"/>.</summary>
		public int IndexOf(UltraGridRow row) { return m_rows.IndexOf(row); }
		/// <summary>Enumerates the rows.</summary>
		public IEnumerator GetEnumerator() { return m_rows.GetEnumerator(); }
	}

	/// <summary>The selected rows of a grid, read from and written to the DataGridView.</summary>
	public partial class SelectedRowsCollection : IEnumerable
	{
		private readonly UltraGrid m_grid;
		internal SelectedRowsCollection(UltraGrid grid) { m_grid = grid; }
		private List<UltraGridRow> Current { get { return m_grid.GetSelectedRows(); } }
		/// <summary>Number of selected rows.</summary>
		public int Count { get { return Current.Count; } }
		/// <summary>Selected row at <paramref name="index"/> (in display order).</summary>
		public UltraGridRow this[int index] { get { return Current[index]; } }
		/// <summary>Whether <paramref name="row"/> is selected.</summary>
		public bool Contains(UltraGridRow row) { return Current.Contains(row); }
		/// <summary>Unselects every row.</summary>
		public void Clear() { m_grid.ClearSelection(); }
		/// <summary>Selects <paramref name="row"/> as well.</summary>
		public void Add(UltraGridRow row) { m_grid.SelectRow(row, true); }
		/// <summary>Selects <paramref name="rows"/> as well.</summary>
		public void AddRange(UltraGridRow[] rows) { foreach (UltraGridRow r in rows) { m_grid.SelectRow(r, true); } }
		/// <summary>Enumerates the selected rows.</summary>
		public IEnumerator GetEnumerator() { return Current.GetEnumerator(); }
	}

	/// <summary>What is selected in a grid.</summary>
	public partial class Selected
	{
		internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }
		/// <summary>The selected rows.</summary>
		public SelectedRowsCollection Rows { get; private set; }
	}

	/// <summary>The grid's main element: finds the row, cell and column under a point.</summary>
	internal class GridUIElement : UIElement
	{
		private readonly UltraGrid m_grid;
		internal GridUIElement(UltraGrid grid) : base(null, grid) { m_grid = grid; }

		public override UIElement ElementFromPoint(Point point)
		{
			if (m_grid == null) { return null; }
			return m_grid.ElementFromPoint(this, point);
		}
	}

	/// <summary>
	/// Grid on <see cref="DataGridView"/>. Parent rows come first with their child rows (indented)
	/// beneath them while expanded; a "+"/"-" column toggles them. A DropDownList column opens a menu
	/// of its value list, an EditButton column gets a "..." button column beside it.
	/// </summary>
	public partial class UltraGrid : UserControl, ISupportInitialize
	{
		private const string ExpanderColumnName = "\u0001expander";
		private const string ButtonColumnSuffix = "\u0001button";

		private readonly DataGridView m_view;
		private readonly UltraGridLayout m_layout;
		private readonly Selected m_selected;
		private readonly Dictionary<DataRow, UltraGridRow> m_rowCache = new Dictionary<DataRow, UltraGridRow>();
		private object m_dataSource;
		private string m_dataMember = "";
		private DataTable m_table;
		private DataRelation m_relation;
		private bool m_initializing;
		private bool m_building;
		private int m_inViewEvent;
		private bool m_rebuildPending;

		/// <summary>Creates an empty grid.</summary>
		public UltraGrid()
		{
			m_layout = new UltraGridLayout(this);
			m_selected = new Selected(this);
			m_view = new DataGridView();
			m_view.Dock = DockStyle.Fill;
			m_view.AllowUserToAddRows = false;
			m_view.AllowUserToDeleteRows = false;
			m_view.AllowUserToResizeRows = false;
			m_view.AllowUserToOrderColumns = false;
			m_view.RowHeadersVisible = false;
			m_view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_view.MultiSelect = true;
			m_view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			m_view.BackgroundColor = SystemColors.Window;
			m_view.CellClick += View_CellClick;
			m_view.CellValueChanged += View_CellValueChanged;
			m_view.SelectionChanged += View_SelectionChanged;
			m_view.MouseDown += View_MouseDown;
			m_view.MouseUp += (s, e) => OnMouseUp(e);
			m_view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			m_view.KeyDown += (s, e) => OnKeyDown(e);
			m_view.KeyUp += (s, e) => OnKeyUp(e);
			m_view.DataError += (s, e) => { e.ThrowException = false; };
			Controls.Add(m_view);
		}

		/// <summary>Raised after a cell value was set.</summary>
		public event CellEventHandler AfterCellUpdate;
		/// <summary>Raised when an item of a cell's value list was picked (the cell still holds the old value).</summary>
		public event CellEventHandler CellListSelect;
		/// <summary>Raised when a cell's edit button was clicked.</summary>
		public event CellEventHandler ClickCellButton;
		/// <summary>Raised after the selection changed.</summary>
		public event AfterSelectChangeEventHandler AfterSelectChange;

		/// <summary>The layout.</summary>
		public UltraGridLayout DisplayLayout { get { return m_layout; } }
		/// <summary>What is selected.</summary>
		public Selected Selected { get { return m_selected; } }
		/// <summary>Flat mode (ignored).</summary>
		public DefaultableBoolean UseFlatMode { get; set; }
		/// <summary>OS themes (ignored).</summary>
		public DefaultableBoolean UseOsThemes { get; set; }
		/// <summary>The plain grid that shows the rows.</summary>
		internal DataGridView View { get { return m_view; } }

		/// <summary>A DataSet or DataTable.</summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set { m_dataSource = value; Bind(); }
		}

		/// <summary>Table of a DataSet source; empty for the first table.</summary>
		public string DataMember
		{
			get { return m_dataMember; }
			set { m_dataMember = value ?? ""; Bind(); }
		}

		/// <summary>The rows of band 0.</summary>
		public RowsCollection Rows
		{
			get
			{
				List<UltraGridRow> list = new List<UltraGridRow>();
				if (m_table != null && m_layout.Bands.Count > 0)
				{
					DataView dv = m_dataSource as DataView ?? (m_dataSource is BindingSource ? ((BindingSource)m_dataSource).List as DataView : null);
					if (dv != null)
					{
						// A view shows its own rows in its own order.
						foreach (DataRowView v in dv) { list.Add(GetRow(v.Row, m_layout.Bands[0], null)); }
						return new RowsCollection(list);
					}
					foreach (DataRow dr in m_table.Rows)
					{
						if (IsRemoved(dr)) { continue; }
						list.Add(GetRow(dr, m_layout.Bands[0], null));
					}
				}
				return new RowsCollection(list);
			}
		}

		/// <summary>The active row (the view's current row), null when none.</summary>
		public UltraGridRow ActiveRow
		{
			get { return m_view.CurrentRow == null ? null : m_view.CurrentRow.Tag as UltraGridRow; }
		}

		/// <summary>Picks item <paramref name="index"/> of the cell's value list, as the drop-down does:
		/// raises CellListSelect and then sets the value.</summary>
		public void PerformCellListSelect(UltraGridCell cell, int index)
		{
			IValueList list = cell.Column.ValueList;
			list.SelectedItemIndex = index;
			if (CellListSelect != null) { CellListSelect(this, new CellEventArgs(cell)); }
			cell.Value = list.GetValue(index);
		}

		/// <summary>Clicks the cell's edit button: raises ClickCellButton.</summary>
		public void PerformClickCellButton(UltraGridCell cell)
		{
			if (ClickCellButton != null) { ClickCellButton(this, new CellEventArgs(cell)); }
		}

		/// <summary>Redraws the values, states and error texts, then the control.</summary>
		public override void Refresh()
		{
			RefreshCells();
			base.Refresh();
		}

		/// <summary>Designer init start: defers the display until EndInit.</summary>
		public void BeginInit() { m_initializing = true; }

		/// <summary>Designer init end.</summary>
		public void EndInit()
		{
			m_initializing = false;
			LayoutChanged();
		}

		internal void OnAfterCellUpdate(UltraGridCell cell)
		{
			if (AfterCellUpdate != null) { AfterCellUpdate(this, new CellEventArgs(cell)); }
		}

		private void Bind()
		{
			if (m_table != null)
			{
				m_table.ColumnChanged -= Table_ColumnChanged;
				m_table.RowChanged -= Table_RowChanged;
				m_table.RowDeleted -= Table_RowChanged;
				if (m_relation != null)
				{
					m_relation.ChildTable.ColumnChanged -= Table_ColumnChanged;
					m_relation.ChildTable.RowChanged -= Table_RowChanged;
					m_relation.ChildTable.RowDeleted -= Table_RowChanged;
				}
			}
			m_rowCache.Clear();
			m_table = null;
			m_relation = null;

			DataSet ds = m_dataSource as DataSet;
			string dataMember = m_dataMember;
			BindingSource bindingSource = ObserveBindingSource();
			if (bindingSource != null)
			{
				// A binding source shows its list (filtered and sorted) of its data set's table.
				ds = bindingSource.DataSource as DataSet;
				dataMember = bindingSource.DataMember;
				if (ds == null) { m_table = bindingSource.DataSource as DataTable; }
			}
			if (ds != null)
			{
				if (!string.IsNullOrEmpty(dataMember) && ds.Tables.Contains(dataMember)) { m_table = ds.Tables[dataMember]; }
				else if (ds.Tables.Count > 0) { m_table = ds.Tables[0]; }
			}
			else if (bindingSource == null)
			{
				DataView dv = m_dataSource as DataView;
				m_table = dv != null ? dv.Table : m_dataSource as DataTable;
			}

			List<UltraGridBand> bands = m_layout.Bands.List;
			if (m_table == null)
			{
				bands.Clear();
			}
			else
			{
				UltraGridBand band0 = bands.Count > 0 && bands[0].Key == m_table.TableName && bands[0].SameSchema(m_table)
					? bands[0] : new UltraGridBand(m_layout, m_table.TableName, m_table, null);
				band0.Table = m_table;
				UltraGridBand band1 = null;
				if (m_table.ChildRelations.Count > 0)
				{
					m_relation = m_table.ChildRelations[0];
					DataTable child = m_relation.ChildTable;
					band1 = bands.Count > 1 && bands[1].Key == m_relation.RelationName && bands[1].SameSchema(child) && bands[0] == band0
						? bands[1] : new UltraGridBand(m_layout, m_relation.RelationName, child, band0);
					band1.Table = child;
				}
				bands.Clear();
				bands.Add(band0);
				if (band1 != null) { bands.Add(band1); }

				m_table.ColumnChanged += Table_ColumnChanged;
				m_table.RowChanged += Table_RowChanged;
				m_table.RowDeleted += Table_RowChanged;
				if (m_relation != null)
				{
					m_relation.ChildTable.ColumnChanged += Table_ColumnChanged;
					m_relation.ChildTable.RowChanged += Table_RowChanged;
					m_relation.ChildTable.RowDeleted += Table_RowChanged;
				}
			}
			LayoutChanged();
		}

		private UltraGridRow GetRow(DataRow dr, UltraGridBand band, UltraGridRow parent)
		{
			UltraGridRow row;
			if (!m_rowCache.TryGetValue(dr, out row))
			{
				row = new UltraGridRow(this, band, dr, parent);
				m_rowCache[dr] = row;
			}
			return row;
		}

		internal ChildBandsCollection GetChildBands(UltraGridRow row)
		{
			ChildBandsCollection result = new ChildBandsCollection();
			if (m_relation != null && row.Band.Index == 0 && m_layout.Bands.Count > 1)
			{
				List<UltraGridRow> children = new List<UltraGridRow>();
				foreach (DataRow dr in row.DataRow.GetChildRows(m_relation))
				{
					children.Add(GetRow(dr, m_layout.Bands[1], row));
				}
				result.Add(new UltraGridChildBand(row, m_layout.Bands[1], new RowsCollection(children)));
			}
			return result;
		}

		private void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (m_rebuildPending) { return; }
			// Data changed by another thread are shown by the grid's own thread.
			if (IsHandleCreated && InvokeRequired) { BeginInvoke((MethodInvoker)LayoutChanged); return; }
			UltraGridRow row;
			if (m_rowCache.TryGetValue(e.Row, out row))
			{
				foreach (DataGridViewRow vr in m_view.Rows)
				{
					if (vr.Tag == row) { FillViewRow(vr, row); break; }
				}
			}
		}

		private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Through a view, any change can move a row in or out of the view's filter.
			if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete || ((m_dataSource is DataView || m_dataSource is BindingSource) && e.Action == DataRowAction.Change))
			{
				LayoutChanged();
			}
		}

		/// <summary>Rebuilds the view's columns and rows now, or later when inside a view event or init.</summary>
		internal void LayoutChanged()
		{
			if (IsHandleCreated && InvokeRequired) { BeginInvoke((MethodInvoker)LayoutChanged); return; }
			if (m_initializing || m_building) { m_rebuildPending = true; return; }
			if (m_inViewEvent > 0)
			{
				m_rebuildPending = true;
				if (IsHandleCreated) { BeginInvoke((MethodInvoker)RebuildIfPending); }
				return;
			}
			Rebuild();
		}

		private void RebuildIfPending()
		{
			if (m_rebuildPending && m_inViewEvent == 0) { Rebuild(); }
		}

		private List<UltraGridColumn> VisibleColumns()
		{
			List<UltraGridColumn> cols = new List<UltraGridColumn>();
			if (m_layout.Bands.Count == 0) { return cols; }
			foreach (UltraGridColumn c in m_layout.Bands[0].Columns)
			{
				if (!c.Hidden) { cols.Add(c); }
			}
			return cols;
		}

		private void Rebuild()
		{
			m_rebuildPending = false;
			m_building = true;
			try
			{
				List<UltraGridRow> selected = GetSelectedRows();
				m_view.Rows.Clear();
				m_view.Columns.Clear();
				if (m_layout.Bands.Count == 0) { return; }

				if (m_relation != null)
				{
					DataGridViewTextBoxColumn exp = new DataGridViewTextBoxColumn();
					exp.Name = ExpanderColumnName;
					exp.HeaderText = "";
					exp.Width = 22;
					exp.ReadOnly = true;
					exp.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
					exp.SortMode = DataGridViewColumnSortMode.NotSortable;
					m_view.Columns.Add(exp);
				}
				DataGridViewColumn last = null;
				foreach (UltraGridColumn c in VisibleColumns())
				{
					DataGridViewColumn vc = c.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					vc.Name = c.Key;
					vc.HeaderText = c.Header.Caption;
					vc.SortMode = DataGridViewColumnSortMode.NotSortable;
					vc.MinimumWidth = Math.Max(2, c.MinWidth);
					if (c.Width > 0) { vc.Width = Math.Max(c.Width, vc.MinimumWidth); }
					if (c.CellAppearance.Cursor != null) { vc.Tag = c.CellAppearance.Cursor; }
					m_view.Columns.Add(vc);
					last = vc;
					if (c.Style == ColumnStyle.EditButton)
					{
						DataGridViewButtonColumn bc = new DataGridViewButtonColumn();
						bc.Name = c.Key + ButtonColumnSuffix;
						bc.HeaderText = "";
						bc.Text = "...";
						bc.UseColumnTextForButtonValue = true;
						bc.Width = 28;
						bc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
						bc.SortMode = DataGridViewColumnSortMode.NotSortable;
						m_view.Columns.Add(bc);
					}
				}
				switch (m_layout.AutoFitStyle)
				{
					case AutoFitStyle.ResizeAllColumns:
						foreach (DataGridViewColumn vc in m_view.Columns)
						{
							if (vc.AutoSizeMode != DataGridViewAutoSizeColumnMode.None) { vc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; }
						}
						break;
					case AutoFitStyle.ExtendLastColumn:
						if (last != null) { last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; }
						break;
				}
				m_view.ColumnHeadersVisible = m_layout.Bands[0].ColHeadersVisible;
				m_view.RowHeadersVisible = m_layout.Override.RowSelectors == DefaultableBoolean.True;

				foreach (UltraGridRow row in Rows)
				{
					AddViewRow(row);
					if (row.Expanded)
					{
						foreach (UltraGridChildBand cb in row.ChildBands)
						{
							foreach (UltraGridRow child in cb.Rows) { AddViewRow(child); }
						}
					}
				}
				m_view.ClearSelection();
				foreach (UltraGridRow r in selected) { SelectRow(r, true); }
			}
			finally
			{
				m_building = false;
			}
			if (m_rebuildPending) { Rebuild(); }
		}

		private void AddViewRow(UltraGridRow row)
		{
			// The row carries its grid row when added, so RowsAdded handlers see it.
			DataGridViewRow newRow = new DataGridViewRow();
			newRow.CreateCells(m_view);
			newRow.Tag = row;
			int i = m_view.Rows.Add(newRow);
			DataGridViewRow vr = m_view.Rows[i];
			FillViewRow(vr, row);
		}

		private void FillViewRow(DataGridViewRow vr, UltraGridRow row)
		{
			bool oldBuilding = m_building;
			m_building = true;
			try
			{
				SupportDataErrorInfo errInfo = m_layout.Override.SupportDataErrorInfo;
				bool cellErrors = errInfo == SupportDataErrorInfo.CellsOnly || errInfo == SupportDataErrorInfo.RowsAndCells;
				bool rowErrors = errInfo == SupportDataErrorInfo.RowsOnly || errInfo == SupportDataErrorInfo.RowsAndCells;
				bool firstText = true;
				vr.DefaultCellStyle.ForeColor = row.Activation == Activation.Disabled ? SystemColors.GrayText : Color.Empty;
				vr.ErrorText = rowErrors ? row.DataRow.RowError : "";
				foreach (DataGridViewCell vc in vr.Cells)
				{
					string name = vc.OwningColumn.Name;
					if (name == ExpanderColumnName)
					{
						vc.Value = row.ParentRow == null && row.HasChild() ? (row.Expanded ? "-" : "+") : "";
						vc.ReadOnly = true;
						continue;
					}
					bool isButton = name.EndsWith(ButtonColumnSuffix);
					string key = isButton ? name.Substring(0, name.Length - ButtonColumnSuffix.Length) : name;
					UltraGridCell cell = row.Cells.Find(key);
					if (cell == null || cell.Column.Hidden)
					{
						vc.Value = null;
						vc.ReadOnly = true;
						if (isButton) { vc.Style.ForeColor = SystemColors.Control; }
						continue;
					}
					if (isButton) { vc.ReadOnly = true; continue; }
					if (cell.Column.DataType == typeof(bool))
					{
						vc.Value = cell.Value;
					}
					else
					{
						string text = cell.Text;
						if (firstText && row.ParentRow != null) { text = "    " + text; }
						vc.Value = text;
					}
					firstText = false;
					vc.ReadOnly = !IsTextEditable(cell);
					vc.ErrorText = cellErrors ? row.DataRow.GetColumnError(cell.Column.Key) : "";
				}
			}
			finally
			{
				m_building = oldBuilding;
			}
		}

		private static bool IsTextEditable(UltraGridCell cell)
		{
			return cell.Activation == Activation.AllowEdit && cell.Column.DataType != typeof(bool) &&
				cell.Column.Style != ColumnStyle.DropDownList && cell.Column.CellClickAction != CellClickAction.RowSelect;
		}

		/// <summary>Refreshes values, states and errors of every shown row.</summary>
		internal void RefreshCells()
		{
			if (m_rebuildPending || m_building) { return; }
			foreach (DataGridViewRow vr in m_view.Rows)
			{
				UltraGridRow row = vr.Tag as UltraGridRow;
				if (row != null && !IsRemoved(row.DataRow)) { FillViewRow(vr, row); }
			}
		}

		/// <summary>Whether the data row was removed from its table (the upload queue does so on its thread);
		/// a shown row of it stays as it was until the rows are built again.</summary>
		internal static bool IsRemoved(DataRow dataRow)
		{
			return dataRow != null && (dataRow.RowState == DataRowState.Deleted || dataRow.RowState == DataRowState.Detached);
		}

		private UltraGridCell CellAt(int rowIndex, int colIndex, out bool isButton, out bool isExpander)
		{
			isButton = false;
			isExpander = false;
			if (rowIndex < 0 || colIndex < 0 || rowIndex >= m_view.Rows.Count || colIndex >= m_view.Columns.Count) { return null; }
			UltraGridRow row = m_view.Rows[rowIndex].Tag as UltraGridRow;
			if (row == null) { return null; }
			string name = m_view.Columns[colIndex].Name;
			if (name == ExpanderColumnName) { isExpander = true; return null; }
			isButton = name.EndsWith(ButtonColumnSuffix);
			return row.Cells.Find(isButton ? name.Substring(0, name.Length - ButtonColumnSuffix.Length) : name);
		}

		internal UIElement ElementFromPoint(UIElement gridElement, Point point)
		{
			DataGridView.HitTestInfo hit = m_view.HitTest(point.X, point.Y);
			if (hit.RowIndex >= 0 && hit.RowIndex < m_view.Rows.Count)
			{
				UltraGridRow row = m_view.Rows[hit.RowIndex].Tag as UltraGridRow;
				UIElement rowElement = new UIElement(gridElement, row);
				bool isButton, isExpander;
				UltraGridCell cell = CellAt(hit.RowIndex, hit.ColumnIndex, out isButton, out isExpander);
				return cell == null ? rowElement : new UIElement(rowElement, cell, cell.Column);
			}
			if (hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0 && m_layout.Bands.Count > 0)
			{
				UltraGridColumn col = m_layout.Bands[0].Columns.Find(m_view.Columns[hit.ColumnIndex].Name);
				return col == null ? gridElement : new UIElement(gridElement, col);
			}
			return gridElement;
		}

		internal List<UltraGridRow> GetSelectedRows()
		{
			List<KeyValuePair<int, UltraGridRow>> list = new List<KeyValuePair<int, UltraGridRow>>();
			foreach (DataGridViewRow vr in m_view.SelectedRows)
			{
				UltraGridRow r = vr.Tag as UltraGridRow;
				if (r != null) { list.Add(new KeyValuePair<int, UltraGridRow>(vr.Index, r)); }
			}
			list.Sort((a, b) => a.Key.CompareTo(b.Key));
			return list.ConvertAll(p => p.Value);
		}

		internal void ClearSelection() { m_view.ClearSelection(); }

		internal void SelectRow(UltraGridRow row, bool selected)
		{
			foreach (DataGridViewRow vr in m_view.Rows)
			{
				if (vr.Tag == row) { vr.Selected = selected; break; }
			}
		}

		private void View_MouseDown(object sender, MouseEventArgs e)
		{
			// Select the clicked row first (as a plain click does) so handlers see it selected.
			DataGridView.HitTestInfo hit = m_view.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Left && hit.RowIndex >= 0 && hit.RowIndex < m_view.Rows.Count &&
				Control.ModifierKeys == Keys.None && !m_view.Rows[hit.RowIndex].Selected)
			{
				m_view.ClearSelection();
				m_view.Rows[hit.RowIndex].Selected = true;
			}
			OnMouseDown(e);
		}

		private void View_SelectionChanged(object sender, EventArgs e)
		{
			if (m_building) { return; }
			if (AfterSelectChange != null) { AfterSelectChange(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow))); }
		}

		private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (m_building) { return; }
			bool isButton, isExpander;
			UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex, out isButton, out isExpander);
			if (cell == null || isButton) { return; }
			m_inViewEvent++;
			try
			{
				object v = m_view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				cell.Value = v == null ? "" : v.ToString();
			}
			finally
			{
				m_inViewEvent--;
			}
		}

		private void View_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			bool isButton, isExpander;
			UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex, out isButton, out isExpander);
			if (isExpander)
			{
				UltraGridRow row = m_view.Rows[e.RowIndex].Tag as UltraGridRow;
				if (row != null && row.ParentRow == null)
				{
					if (IsHandleCreated) { BeginInvoke((MethodInvoker)delegate { row.Expanded = !row.Expanded; }); }
					else { row.Expanded = !row.Expanded; }
				}
				return;
			}
			if (cell == null) { return; }
			m_inViewEvent++;
			try
			{
				if (isButton)
				{
					if (cell.Row.Activation != Activation.Disabled) { PerformClickCellButton(cell); }
				}
				else if (cell.Column.Style == ColumnStyle.DropDownList && cell.Column.ValueList != null && cell.Activation == Activation.AllowEdit)
				{
					ShowValueList(cell, e.RowIndex, e.ColumnIndex);
				}
				else if (IsTextEditable(cell))
				{
					CellClickAction action = cell.Column.CellClickAction != CellClickAction.Default ? cell.Column.CellClickAction : m_layout.Override.CellClickAction;
					if (action == CellClickAction.Edit || action == CellClickAction.EditAndSelectText)
					{
						m_view.BeginEdit(action == CellClickAction.EditAndSelectText);
					}
				}
			}
			finally
			{
				m_inViewEvent--;
			}
		}

		private void ShowValueList(UltraGridCell cell, int rowIndex, int colIndex)
		{
			IValueList list = cell.Column.ValueList;
			ContextMenuStrip menu = new ContextMenuStrip();
			for (int i = 0; i < list.ItemCount; i++)
			{
				int index = i;
				ToolStripMenuItem item = new ToolStripMenuItem(list.GetText(i));
				item.Checked = string.Equals(list.GetText(i), cell.Text, StringComparison.OrdinalIgnoreCase);
				item.Click += delegate { PerformCellListSelect(cell, index); };
				menu.Items.Add(item);
			}
			menu.Closed += delegate { BeginInvoke((MethodInvoker)menu.Dispose); };
			Rectangle r = m_view.GetCellDisplayRectangle(colIndex, rowIndex, false);
			menu.Show(m_view, new Point(r.Left, r.Bottom));
		}
	}
}
