using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.UI
{
    /// <summary>
    /// The grid of the worklist's lists: a grid that can keep its rows sorted as values change and
    /// can hide its grid lines.
    /// </summary>
    public class WorklistGrid : UltraGrid
    {
        /// <summary>Rows are sorted again whenever the data change.</summary>
        public bool AutoApplySorting { get; set; }

        /// <summary>The lines between the cells are drawn.</summary>
        public bool GridLinesVisible { get; set; } = true;

        /// <summary>Raises InitializeRow for each row the grid makes.</summary>
        protected override void OnInitializeRow(InitializeRowEventArgs e)
        {
            base.OnInitializeRow(e);
            RaiseInitializeRow(e);
        }
    }
}
