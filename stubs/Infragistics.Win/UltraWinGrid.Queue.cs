// Stand-in for the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid): the members the offline
// recognition panel (003) needs beyond UltraWinGrid.cs — value lists kept by the layout, alternate row
// colours, a draw filter called for each painted cell, the Delete key raising BeforeRowsDeleted,
// header-click sort events and the overridable row/region hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>How columns size themselves (ignored).</summary>
	public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }

	/// <summary>Scrolling behaviour (ignored).</summary>
	public enum ScrollStyle { Default, Deferred, Immediate }

	/// <summary>Handler of row deletion requests.</summary>
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
	/// <summary>Handler of sort requests.</summary>
	public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);

	/// <summary>Data of a deletion request; Cancel keeps the rows.</summary>
	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		/// <summary>Creates the data.</summary>
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg) { Rows = rows; DisplayPromptMsg = displayPromptMsg; }
		/// <summary>The rows to delete.</summary>
		public UltraGridRow[] Rows { get; private set; }
		/// <summary>Whether the grid asks the user first.</summary>
		public bool DisplayPromptMsg { get; set; }
	}

	/// <summary>Data of a sort request; Cancel keeps the order.</summary>
	public class BeforeSortChangeEventArgs : CancelEventArgs
	{
		/// <summary>Creates the data.</summary>
		public BeforeSortChangeEventArgs(UltraGridBand band) { Band = band; }
		/// <summary>The band.</summary>
		public UltraGridBand Band { get; private set; }
	}

	/// <summary>Data of a row event.</summary>
	public class RowEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public RowEventArgs(UltraGridRow row) { Row = row; }
		/// <summary>The row.</summary>
		public UltraGridRow Row { get; private set; }
	}

	/// <summary>Data of a row initialisation.</summary>
	public class InitializeRowEventArgs : EventArgs
	{
		/// <summary>Creates the data.</summary>
		public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
		/// <summary>The row.</summary>
		public UltraGridRow Row { get; private set; }
		/// <summary>Whether the row was shown before.</summary>
		public bool ReInitialize { get; private set; }
	}

	/// <summary>Data of a row scroll region size change.</summary>
	public class RowScrollRegionEventArgs : EventArgs { }

	/// <summary>Data of a column scroll region size change.</summary>
	public class ColScrollRegionEventArgs : EventArgs { }

	/// <summary>The value lists of a layout, by key.</summary>
	public class ValueListsCollection : IEnumerable
	{
		private readonly List<ValueList> m_lists = new List<ValueList>();
		/// <summary>Number of lists.</summary>
		public int Count { get { return m_lists.Count; } }
		/// <summary>The list with <paramref name="key"/>, null when absent.</summary>
		public ValueList this[string key] { get { return m_lists.Find(l => l.Key == key); } }
		/// <summary>Adds an empty list with <paramref name="key"/>.</summary>
		public ValueList Add(string key) { ValueList l = new ValueList { Key = key }; m_lists.Add(l); return l; }
		/// <summary>Whether a list with <paramref name="key"/> exists.</summary>
		public bool Exists(string key) { return this[key] != null; }
		/// <summary>Enumerates the lists.</summary>
		public IEnumerator GetEnumerator() { return m_lists.GetEnumerator(); }
	}

	public partial class UltraGridOverride
	{
		/// <summary>Back colour of every second row.</summary>
		public Appearance RowAlternateAppearance { get { return m_rowAlternateAppearance ?? (m_rowAlternateAppearance = new Appearance()); } set { m_rowAlternateAppearance = value; } }
		private Appearance m_rowAlternateAppearance;
		/// <summary>Whether the Delete key asks to delete the selected rows.</summary>
		public DefaultableBoolean AllowDelete { get; set; }
	}

	public partial class UltraGridLayout
	{
		private ValueListsCollection m_valueLists;
		/// <summary>The value lists columns can use.</summary>
		public ValueListsCollection ValueLists { get { return m_valueLists ?? (m_valueLists = new ValueListsCollection()); } }
		/// <summary>Look of the grid area (its back colour fills the empty area).</summary>
		public Appearance Appearance { get; set; }
		/// <summary>Border (ignored).</summary>
		public UIElementBorderStyle BorderStyle { get; set; }
		/// <summary>Scroll bar look (ignored).</summary>
		public ScrollBarLook ScrollBarLook { get; set; }
		/// <summary>Scrolling (ignored).</summary>
		public ScrollStyle ScrollStyle { get; set; }
	}

	public partial class UltraGridColumn
	{
		/// <summary>Auto sizing (ignored).</summary>
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
	}

	public partial class UltraGrid
	{
		private IUIElementDrawFilter m_drawFilter;
		private readonly HashSet<UltraGridRow> m_initializedRows = new HashSet<UltraGridRow>();
		private bool m_queueHooks;
		private BeforeRowsDeletedEventHandler m_beforeRowsDeleted;

		/// <summary>Raised by the Delete key (when AllowDelete is True) before selected rows are deleted.</summary>
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted
		{
			add { HookQueueEvents(); m_beforeRowsDeleted += value; }
			remove { m_beforeRowsDeleted -= value; }
		}

		/// <summary>Raised before a header click sorts (the stand-in never sorts by header).</summary>
		public event BeforeSortChangeEventHandler BeforeSortChange;

		/// <summary>Called for every painted cell with the image-background phase.</summary>
		public IUIElementDrawFilter DrawFilter
		{
			get { return m_drawFilter; }
			set { m_drawFilter = value; HookQueueEvents(); View.Invalidate(); }
		}

		/// <summary>Application styling (kept, not applied).</summary>
		public bool UseAppStyling { get; set; }
		/// <summary>Style library (kept, not applied).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Style set (kept, not applied).</summary>
		public string StyleSetName { get; set; }

		/// <summary>Binds <paramref name="dataSource"/> (null unbinds).</summary>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			DataSource = dataSource;
		}

		/// <summary>Deletes the selected rows as the Delete key does: asks BeforeRowsDeleted first.</summary>
		public void DeleteSelectedRows()
		{
			List<UltraGridRow> rows = GetSelectedRows();
			if (rows.Count == 0) { return; }
			BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs(rows.ToArray(), true);
			if (m_beforeRowsDeleted != null) { m_beforeRowsDeleted(this, e); }
			if (e.Cancel) { return; }
			foreach (UltraGridRow r in rows) { r.DataRow.Delete(); }
		}

		/// <summary>Called before a row becomes the active one.</summary>
		protected virtual void OnBeforeRowActivate(RowEventArgs e) { }
		/// <summary>Called when a row is shown.</summary>
		protected virtual void OnInitializeRow(InitializeRowEventArgs e) { }
		/// <summary>Called after a row became the active one.</summary>
		protected virtual void OnAfterRowActivate() { }
		/// <summary>Called after the row scroll region changed size.</summary>
		protected virtual void OnAfterRowRegionSize(RowScrollRegionEventArgs e) { }
		/// <summary>Called after the column scroll region changed size.</summary>
		protected virtual void OnAfterColRegionSize(ColScrollRegionEventArgs e) { }

		private void HookQueueEvents()
		{
			if (m_queueHooks) { return; }
			m_queueHooks = true;
			View.CellPainting += View_CellPaintingQueue;
			View.CellFormatting += View_CellFormattingQueue;
			View.KeyDown += View_KeyDownQueue;
			View.ColumnHeaderMouseClick += View_ColumnHeaderMouseClickQueue;
			View.CurrentCellChanged += delegate
			{
				UltraGridRow row = ActiveRow;
				if (row != null) { OnBeforeRowActivate(new RowEventArgs(row)); OnAfterRowActivate(); }
			};
			View.RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs e)
			{
				for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < View.Rows.Count; i++)
				{
					UltraGridRow row = View.Rows[i].Tag as UltraGridRow;
					// A row shown before (the grid showed it again after a change) is re-initialized.
					if (row != null) { OnInitializeRow(new InitializeRowEventArgs(row, !m_initializedRows.Add(row))); }
				}
			};
			View.SizeChanged += delegate { OnAfterRowRegionSize(new RowScrollRegionEventArgs()); OnAfterColRegionSize(new ColScrollRegionEventArgs()); };
		}

		private void View_CellFormattingQueue(object sender, DataGridViewCellFormattingEventArgs e)
		{
			UltraGridOverride ov = DisplayLayout.Override;
			Appearance app = e.RowIndex % 2 == 1 && !ov.RowAlternateAppearance.BackColor.IsEmpty ? ov.RowAlternateAppearance : ov.RowAppearance;
			if (!app.BackColor.IsEmpty) { e.CellStyle.BackColor = app.BackColor; }
		}

		private void View_CellPaintingQueue(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (m_drawFilter == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= View.Rows.Count) { return; }
			UltraGridRow row = View.Rows[e.RowIndex].Tag as UltraGridRow;
			UltraGridCell cell = row == null ? null : row.Cells.Find(View.Columns[e.ColumnIndex].Name);
			if (cell == null) { return; }
			CellUIElement cellElement = new CellUIElement(DisplayLayout.UIElement, cell, e.CellBounds);
			UIElementDrawParams p = new UIElementDrawParams(new EditorWithTextUIElement(cellElement, e.CellBounds), e.Graphics);
			if ((m_drawFilter.GetPhasesToFilter(ref p) & DrawPhase.BeforeDrawImageBackground) == 0) { return; }
			e.PaintBackground(e.CellBounds, View.Rows[e.RowIndex].Selected);
			// The image background lies between the back colour and the text: the filter draws there,
			// and the cell's own text follows whatever it answers.
			m_drawFilter.DrawElement(DrawPhase.BeforeDrawImageBackground, ref p);
			e.PaintContent(e.CellBounds);
			e.Handled = true;
		}

		private void View_KeyDownQueue(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && DisplayLayout.Override.AllowDelete == DefaultableBoolean.True && !View.IsCurrentCellInEditMode)
			{
				DeleteSelectedRows();
				e.Handled = true;
			}
		}

		private void View_ColumnHeaderMouseClickQueue(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (BeforeSortChange != null && DisplayLayout.Bands.Count > 0)
			{
				BeforeSortChange(this, new BeforeSortChangeEventArgs(DisplayLayout.Bands[0]));
			}
		}
	}
}
