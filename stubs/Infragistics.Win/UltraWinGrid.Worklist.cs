// Stands in for more of the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid), for the
// worklist's upload queue panel: designer-made bands and columns, row layout placement, sorted
// columns, selection/sizing switches, cell and item appearances, unbound columns and the
// InitializeRow event. Members are accepted and kept; the plain grid shows the bound table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>What can be selected.</summary>
	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	/// <summary>How rows can be sized.</summary>
	public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }
	/// <summary>Whether columns can be swapped.</summary>
	public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
	/// <summary>Whether columns can be sized.</summary>
	public enum AllowColSizing { Default, None, Free, Synchronized }
	/// <summary>How the cells of a row are laid out.</summary>
	public enum RowLayoutStyle { None, ColumnLayout, GroupLayout }
	/// <summary>How far the grid scrolls.</summary>
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

	/// <summary>Handler of the InitializeRow event.</summary>
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

	/// <summary>Place of a column's cell in the row layout (cells of a grid of origins and spans).</summary>
	public class RowLayoutColumnInfo
	{
		/// <summary>Column of the layout grid.</summary>
		public int OriginX { get; set; }
		/// <summary>Row of the layout grid.</summary>
		public int OriginY { get; set; }
		/// <summary>Columns spanned.</summary>
		public int SpanX { get; set; }
		/// <summary>Rows spanned.</summary>
		public int SpanY { get; set; }
		/// <summary>Preferred size of the cell.</summary>
		public Size PreferredCellSize { get; set; }
		/// <summary>Smallest size of the cell.</summary>
		public Size MinimumCellSize { get; set; }
	}

	/// <summary>The columns a band is sorted by, in order, each ascending or descending.</summary>
	public class SortedColumnsCollection : IEnumerable
	{
		private readonly List<KeyValuePair<UltraGridColumn, bool>> m_sorted = new List<KeyValuePair<UltraGridColumn, bool>>();
		/// <summary>Number of sort columns.</summary>
		public int Count { get { return m_sorted.Count; } }
		/// <summary>Adds a sort column.</summary>
		public void Add(UltraGridColumn column, bool descending) { m_sorted.Add(new KeyValuePair<UltraGridColumn, bool>(column, descending)); }
		/// <summary>Removes all sort columns.</summary>
		public void Clear() { m_sorted.Clear(); }
		/// <summary>Whether the sort column at the index sorts descending.</summary>
		public bool IsDescending(int index) { return m_sorted[index].Value; }
		/// <summary>The sort column at the index.</summary>
		public UltraGridColumn this[int index] { get { return m_sorted[index].Key; } }
		/// <summary>Enumerates the sort columns.</summary>
		public IEnumerator GetEnumerator() { foreach (var pair in m_sorted) { yield return pair.Key; } }
	}

	/// <summary>Bands made by the designer (kept; the stand-in builds its bands from the data).</summary>
	public class BandsSerializer : IEnumerable
	{
		private readonly List<UltraGridBand> m_bands = new List<UltraGridBand>();
		/// <summary>Adds a designer band.</summary>
		public void Add(UltraGridBand band) { m_bands.Add(band); }
		/// <summary>Enumerates the designer bands.</summary>
		public IEnumerator GetEnumerator() { return m_bands.GetEnumerator(); }
	}

	public partial class ColumnHeader
	{
		/// <summary>Position of the column among the visible ones.</summary>
		public int VisiblePosition { get; set; }
	}

	public partial class UltraGridColumn
	{
		private RowLayoutColumnInfo m_rowLayoutColumnInfo;

		/// <summary>A column made by the designer, not yet in a band of a grid.</summary>
		public UltraGridColumn(string key) : this(UltraGridBand.CreateDetached(), key, typeof(object)) { }

		/// <summary>Place of the column's cell in the row layout.</summary>
		public RowLayoutColumnInfo RowLayoutColumnInfo { get { return m_rowLayoutColumnInfo ?? (m_rowLayoutColumnInfo = new RowLayoutColumnInfo()); } }
		/// <summary>Largest width.</summary>
		public int MaxWidth { get; set; }
		/// <summary>Cells wrap their text.</summary>
		public DefaultableBoolean CellMultiLine { get; set; }
		/// <summary>The editor that shows the cells (e.g. a control container).</summary>
		public object EditorComponent { get; set; }
	}

	public partial class ColumnsCollection
	{
		/// <summary>Adds an unbound column with the key.</summary>
		public UltraGridColumn Add(string key)
		{
			var column = new UltraGridColumn(Owner ?? UltraGridBand.CreateDetached(), key, typeof(object)) { IsUnbound = true };
			m_cols.Add(column);
			column.Changed();
			return column;
		}

		/// <summary>Adds designer-made columns.</summary>
		public void AddRange(object[] columns)
		{
			foreach (object column in columns)
			{
				m_cols.Add((UltraGridColumn)column);
			}
		}
	}

	public partial class UltraGridBand
	{
		private SortedColumnsCollection m_sortedColumns;
		private UltraGridOverride m_bandOverride;

		/// <summary>A band made by the designer for the table key (parentIndex -1: band 0).</summary>
		public UltraGridBand(string key, int parentIndex) : this(new UltraGridLayout(), key, new DataTable(), null) { }

		internal static UltraGridBand CreateDetached() { return new UltraGridBand(new UltraGridLayout(), string.Empty, new DataTable(), null); }

		/// <summary>The columns the band is sorted by.</summary>
		public SortedColumnsCollection SortedColumns { get { return m_sortedColumns ?? (m_sortedColumns = new SortedColumnsCollection()); } }
		/// <summary>Settings of this band.</summary>
		public UltraGridOverride Override { get { return m_bandOverride ?? (m_bandOverride = new UltraGridOverride()); } }
		/// <summary>How the cells of a row are laid out.</summary>
		public RowLayoutStyle RowLayoutStyle { get; set; }
	}

	public partial class UltraGridOverride
	{
		/// <summary>Active row/cell appearances are used.</summary>
		public DefaultableBoolean ActiveAppearancesEnabled { get; set; }
		/// <summary>Whether columns can be sized.</summary>
		public AllowColSizing AllowColSizing { get; set; }
		/// <summary>Whether columns can be swapped.</summary>
		public AllowColSwapping AllowColSwapping { get; set; }
		/// <summary>How rows can be sized.</summary>
		public RowSizing RowSizing { get; set; }
		/// <summary>Most text lines of an automatically sized row.</summary>
		public int RowSizingAutoMaxLines { get; set; }
		/// <summary>Cell selection.</summary>
		public SelectType SelectTypeCell { get; set; }
		/// <summary>Column selection.</summary>
		public SelectType SelectTypeCol { get; set; }
		/// <summary>Row selection.</summary>
		public SelectType SelectTypeRow { get; set; }
	}

	public partial class UltraGridLayout
	{
		private BandsSerializer m_bandsSerializer;
		/// <summary>Bands made by the designer.</summary>
		public BandsSerializer BandsSerializer { get { return m_bandsSerializer ?? (m_bandsSerializer = new BandsSerializer()); } }
		/// <summary>The caption shows.</summary>
		public DefaultableBoolean CaptionVisible { get; set; }
		/// <summary>Most column scroll regions.</summary>
		public int MaxColScrollRegions { get; set; }
		/// <summary>Most row scroll regions.</summary>
		public int MaxRowScrollRegions { get; set; }
		/// <summary>How far the grid scrolls.</summary>
		public ScrollBounds ScrollBounds { get; set; }
	}

	public partial class UltraGridCell
	{
		private Appearance m_appearance;
		private Appearance m_buttonAppearance;
		/// <summary>Look of the cell.</summary>
		public Appearance Appearance { get { return m_appearance ?? (m_appearance = new Appearance()); } set { m_appearance = value; } }
		/// <summary>Look of the cell's button.</summary>
		public Appearance ButtonAppearance { get { return m_buttonAppearance ?? (m_buttonAppearance = new Appearance()); } set { m_buttonAppearance = value; } }
		/// <summary>Editor style of the cell.</summary>
		public ColumnStyle Style { get; set; }
	}

	public partial class UltraGridRow
	{
		private int m_height;
		/// <summary>Height of the row in pixels: as set, else as the grid shows it (22 when not shown).</summary>
		public int Height
		{
			get
			{
				if (m_height > 0) { return m_height; }
				foreach (System.Windows.Forms.DataGridViewRow vr in Grid.View.Rows) { if (vr.Tag == this) { return vr.Height; } }
				return 22;
			}
			set { m_height = value; }
		}
		/// <summary>Tool tip of the row.</summary>
		public string ToolTipText { get; set; }
		/// <summary>Sizes the row to its content.</summary>
		public void PerformAutoSize() { }
	}

	public partial class UltraGrid
	{
		/// <summary>Raised for a row when it is made or its data are refreshed.</summary>
		public event InitializeRowEventHandler InitializeRow;

		/// <summary>Raises InitializeRow for the row (a derived grid calls it from OnInitializeRow).</summary>
		protected void RaiseInitializeRow(InitializeRowEventArgs e)
		{
			InitializeRow?.Invoke(this, e);
		}
	}
}

namespace Infragistics.Win
{
	public partial class ValueListItem
	{
		private Appearance m_appearance;
		/// <summary>Look of the item.</summary>
		public Appearance Appearance { get { return m_appearance ?? (m_appearance = new Appearance()); } set { m_appearance = value; } }
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		/// <summary>Number of rows not filtered out (no row filters here: all rows).</summary>
		public int FilteredInRowCount { get { return m_rows.Count; } }
	}
}

namespace Infragistics.Win
{
	public partial class Appearance
	{
		/// <summary>Returns the text colour to its default.</summary>
		public void ResetForeColor() { ForeColor = System.Drawing.Color.Empty; }
	}
}

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		/// <summary>Holds back layout while several properties change.</summary>
		public void BeginUpdate() { SuspendLayout(); }

		/// <summary>Lays out after <see cref="BeginUpdate"/>.</summary>
		public void EndUpdate() { ResumeLayout(true); }
	}
}
