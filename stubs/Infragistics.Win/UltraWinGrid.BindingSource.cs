// Stands in for more of the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid), for the
// worklist's upload queue panel: a grid bound to a BindingSource (its filtered and sorted list of a
// data set's table, followed as the list changes), unbound columns added to the bound band (values
// kept per row), cell and value-list item colours, cells shown as buttons (a click raises
// ClickCellButton) and cells drawn by a progress bar editor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class ColumnsCollection
	{
		/// <summary>The band the columns belong to (null for designer columns).</summary>
		internal UltraGridBand Owner;
	}

	public partial class UltraGridColumn
	{
		/// <summary>The column has no data column: its values are kept by the rows.</summary>
		internal bool IsUnbound { get; set; }
	}

	public partial class UltraGridRow
	{
		private Dictionary<string, object> m_unboundValues;

		internal object GetUnboundValue(string key)
		{
			object value;
			return m_unboundValues != null && m_unboundValues.TryGetValue(key, out value) ? value : null;
		}

		internal void SetUnboundValue(string key, object value)
		{
			if (m_unboundValues == null) { m_unboundValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase); }
			m_unboundValues[key] = value;
			if (Grid != null) { Grid.RefreshCells(); }
		}
	}

	public partial class UltraGrid
	{
		private BindingSource m_observedBindingSource;
		private bool m_cellHooks;

		/// <summary>
		/// Follows the binding source the grid is bound to (null when bound otherwise): its list
		/// changes redraw the rows, a new data source binds again.
		/// </summary>
		private BindingSource ObserveBindingSource()
		{
			BindingSource bindingSource = m_dataSource as BindingSource;
			if (m_observedBindingSource != bindingSource)
			{
				if (m_observedBindingSource != null)
				{
					m_observedBindingSource.ListChanged -= BindingSource_ListChanged;
					m_observedBindingSource.DataSourceChanged -= BindingSource_DataSourceChanged;
					m_observedBindingSource.DataMemberChanged -= BindingSource_DataSourceChanged;
				}
				m_observedBindingSource = bindingSource;
				if (bindingSource != null)
				{
					bindingSource.ListChanged += BindingSource_ListChanged;
					bindingSource.DataSourceChanged += BindingSource_DataSourceChanged;
					bindingSource.DataMemberChanged += BindingSource_DataSourceChanged;
				}
			}
			HookCellEvents();
			return bindingSource;
		}

		private void BindingSource_DataSourceChanged(object sender, EventArgs e)
		{
			if (IsHandleCreated && InvokeRequired) { BeginInvoke((MethodInvoker)Bind); return; }
			Bind();
		}

		private void BindingSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged) { RefreshCells(); return; }
			LayoutChanged();
		}

		private void HookCellEvents()
		{
			if (m_cellHooks) { return; }
			m_cellHooks = true;
			View.CellFormatting += View_CellFormattingCells;
			View.CellPainting += View_CellPaintingEditors;
			View.CellClick += View_CellClickButtons;
		}

		private UltraGridCell ShownCell(int rowIndex, int columnIndex)
		{
			if (rowIndex < 0 || columnIndex < 0 || rowIndex >= View.Rows.Count) { return null; }
			UltraGridRow row = View.Rows[rowIndex].Tag as UltraGridRow;
			if (row == null || IsRemoved(row.DataRow)) { return null; }
			return row.Cells.Find(View.Columns[columnIndex].Name);
		}

		private void View_CellFormattingCells(object sender, DataGridViewCellFormattingEventArgs e)
		{
			UltraGridCell cell = ShownCell(e.RowIndex, e.ColumnIndex);
			if (cell == null) { return; }
			Appearance look = cell.Appearance;
			ValueList list = cell.Column.ValueList as ValueList;
			if (list != null && cell.Value != null)
			{
				foreach (ValueListItem item in list.ValueListItems)
				{
					if (item.DataValue != null && item.DataValue.ToString() == cell.Value.ToString()) { look = item.Appearance; break; }
				}
			}
			if (!look.ForeColor.IsEmpty) { e.CellStyle.ForeColor = look.ForeColor; }
			if (!look.BackColor.IsEmpty) { e.CellStyle.BackColor = look.BackColor; }
			if (cell.Column.CellMultiLine == DefaultableBoolean.True) { e.CellStyle.WrapMode = DataGridViewTriState.True; }
		}

		private void View_CellPaintingEditors(object sender, DataGridViewCellPaintingEventArgs e)
		{
			UltraGridCell cell = ShownCell(e.RowIndex, e.ColumnIndex);
			UltraControlContainerEditor editor = cell == null ? null : cell.Column.EditorComponent as UltraControlContainerEditor;
			ProgressBar bar = editor == null ? null : editor.RenderingControl as ProgressBar;
			if (bar == null) { return; }
			// The progress bar editor draws the cell's value as a bar with its percentage.
			int value = 0;
			if (cell.Value != null) { int.TryParse(cell.Value.ToString(), out value); }
			value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
			e.PaintBackground(e.CellBounds, false);
			Rectangle r = Rectangle.Inflate(e.CellBounds, -3, -4);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			int width = bar.Maximum == bar.Minimum ? 0 : (r.Width - 1) * (value - bar.Minimum) / (bar.Maximum - bar.Minimum);
			e.Graphics.FillRectangle(Brushes.LimeGreen, r.X + 1, r.Y + 1, width, r.Height - 1);
			TextRenderer.DrawText(e.Graphics, value + " %", View.Font, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			e.Handled = true;
		}

		private void View_CellClickButtons(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridCell cell = ShownCell(e.RowIndex, e.ColumnIndex);
			if (cell != null && cell.Style == ColumnStyle.Button) { PerformClickCellButton(cell); }
		}
	}
}
