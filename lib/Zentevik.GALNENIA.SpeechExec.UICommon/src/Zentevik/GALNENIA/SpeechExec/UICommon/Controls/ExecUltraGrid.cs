using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// The product's grid: the Infragistics grid with the selected rows at hand and the look switches
	/// the designer sets.
	/// </summary>
	public class ExecUltraGrid : UltraGrid
	{
		/// <summary>The selected rows.</summary>
		public SelectedRowsCollection SelectedRows
		{
			get { return Selected.Rows; }
		}

		/// <summary>Whether grid lines are drawn (the plain grid always draws them).</summary>
		public bool GridLinesVisible { get; set; }

		/// <summary>Whether a sort is applied again when the data change.</summary>
		public bool AutoApplySorting { get; set; }
	}
}
