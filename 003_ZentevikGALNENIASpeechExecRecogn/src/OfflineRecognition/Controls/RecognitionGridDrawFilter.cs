/*
 * Draws a gradient progress bar with a percentage label in the progress column of a recognition
 * queue grid, for rows whose state is queued, recognizing, converting or synchronizing. The grid
 * asks GetPhasesToFilter which phase to hand over, then calls DrawElement for its elements.
 * DrawElement finds the owning cell, matches its column against the queue table, reads the row's
 * state and progress, and paints the bar. The table, colors and grid are set once in the
 * constructor and shared by every draw call.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Infragistics.Win;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
    // Renders the progress bar

    class RecognitionGridDrawFilter : IUIElementDrawFilter
    {
        /// <summary>
        /// Supplies the column names used to pick out the progress column and to read each row's
        /// state and progress values.
        /// </summary>
        private DSRecognitionQueue.QueueDataTable m_table;
        /// <summary>
        /// The gradient spans the whole bar width, so a partly filled bar shows only the
        /// start-color side of it.
        /// </summary>
        private Color m_progressStartColor;
        private Color m_progressEndColor;
        /// <summary>
        /// Its font is used both to measure and to draw the percentage text.
        /// </summary>
        private ExecUltraGrid m_grid;

        internal RecognitionGridDrawFilter(DSRecognitionQueue.QueueDataTable table, Color progressStartColor, Color progressEndColor, ExecUltraGrid grid)
        {
            Trace.LogEnter("RecognitionGridDrawFilter", "RecognitionGridDrawFilter");

            m_table = table;
            m_grid = grid;
            m_progressStartColor = progressStartColor;
            m_progressEndColor = progressEndColor;
        }

        /// <summary>
        /// Only queued or running recognition jobs get a progress bar; canceling, rejected and any
        /// other state keep the plain cell.
        /// </summary>
        private bool RenderCustomProgressIndicator(OfflineRecognitionState recognitionState)
        {
            Trace.LogEnter("RecognitionGridDrawFilter", "RenderCustomProgressIndicator");

            switch (recognitionState)
            {
                case OfflineRecognitionState.Queued:
                case OfflineRecognitionState.Recognizing:
                case OfflineRecognitionState.Converting:
                case OfflineRecognitionState.Synchronizing: return true;

                case OfflineRecognitionState.Canceling:
                case OfflineRecognitionState.Rejected:

                default: return false;
            }
        }

        #region IUIElementDrawFilter Members

        /// <summary>
        /// Returns true only after it has painted a bar; any element that is not a cell's text
        /// element, or is outside the progress column, falls through to false.
        /// </summary>
        public bool DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            EditorWithTextUIElement editorWithTextUIElement = drawParams.Element as EditorWithTextUIElement;

            if (editorWithTextUIElement != null)
            {
                CellUIElement cellUIElement = editorWithTextUIElement.GetAncestor(typeof(CellUIElement)) as CellUIElement;

                if (cellUIElement != null)
                {
                    UltraGridCell cell = cellUIElement.Cell;

                    // Actual check row...
                    if (cell.Column.Key == m_table.ProgressDisplayColumn.ColumnName)
                    {
                        object recognitionStateObject = cell.Row.Cells[m_table.RecognitionStateColumn.ColumnName].Value;

                        // Rows with a null or empty state get no bar, and the cast below is never
                        // reached.
                        if (recognitionStateObject != null && recognitionStateObject.ToString() != string.Empty)
                        {
                            if (RenderCustomProgressIndicator((OfflineRecognitionState)recognitionStateObject))
                            {

                                // 3/5 part centered horizontally; nearly full height
                                Rectangle fillBounds = editorWithTextUIElement.RectInsideBorders;

                                Graphics graphics = drawParams.Graphics;

                                // Example: inner width 100 and height 20 give left +20, top +2,
                                // width 60, height 16. Height 3 would give Max(-1, 1) = 1, so the
                                // bar never gets a negative height.
                                fillBounds = new Rectangle(fillBounds.Left + fillBounds.Width / 5, fillBounds.Top + 2, 3 * (fillBounds.Width / 5), Math.Max(fillBounds.Height - 4, 1));

                                int progress = (int)cell.Row.Cells[m_table.ProgressColumn.ColumnName].Value;

                                using (LinearGradientBrush gradientBrush = new LinearGradientBrush(fillBounds, m_progressStartColor, m_progressEndColor, LinearGradientMode.Horizontal))
                                {
                                    // Multiplying before dividing keeps precision: width 60 at 45%
                                    // gives 2700 / 100 = 27 pixels filled.
                                    Rectangle progressBarFilled = new Rectangle(fillBounds.Left, fillBounds.Top, fillBounds.Width * progress / 100, fillBounds.Height);

                                    graphics.FillRectangle(gradientBrush, progressBarFilled);

                                    // Moving the outline up one pixel and making it one taller
                                    // puts its top and bottom edges just outside the filled area.
                                    fillBounds.Y--;
                                    fillBounds.Height++;

                                    graphics.DrawRectangle(Pens.Black, fillBounds);

                                    SizeF percent = graphics.MeasureString(string.Format("{0}%", progress), m_grid.Font);
                                    // Centers the measured text inside the outline; the extra
                                    // pixel on each size keeps DrawString from clipping the last
                                    // glyph.
                                    fillBounds = new Rectangle(fillBounds.Left + (fillBounds.Width - (int)percent.Width) / 2, fillBounds.Top + (fillBounds.Height - (int)percent.Height) / 2, (int)percent.Width + 1, (int)percent.Height + 1);
                                    graphics.DrawString(string.Format("{0}%", progress), m_grid.Font, Brushes.Black, fillBounds);
                                }

                                // Returning true after drawing the bar skips the grid's image
                                // background, which would paint over it; the rest of the cell is
                                // still drawn.
                                return true;
                            }
                        }

                    }
                }
            }

            // Every other element keeps the grid's own drawing of this phase.
            return false;
        }

        /// <summary>
        /// Only this one phase reaches DrawElement, so the bar is painted before the image
        /// background.
        /// </summary>
        public Infragistics.Win.DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawImageBackground;
        }

        #endregion
    }
}
