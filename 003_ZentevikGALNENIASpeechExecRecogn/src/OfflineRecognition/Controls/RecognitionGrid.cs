/*
 * Grid that overrides its paint, row activation, row initialization and scroll-region resize
 * hooks. In each, any exception thrown during the base call is logged through Trace and swallowed
 * instead of reaching the caller.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	public sealed class RecognitionGrid : ExecUltraGrid
	{
		public RecognitionGrid()
		{
			Trace.LogEnter();
		}

		#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			Trace.LogEnter();

			try
			{
				// A failing paint pass is logged, and the control stays usable for the next paint.
				base.OnPaint(e);
			}
			catch(Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnPaint: " + ex);
			}
		}

		protected override void OnBeforeRowActivate(RowEventArgs e)
		{
			Trace.LogEnter();

			try
			{
				base.OnBeforeRowActivate(e);
			}
			catch(Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnBeforeRowActivate: " + ex);
			}
		}


		protected override void OnInitializeRow(InitializeRowEventArgs e)
		{
			Trace.LogEnter();

			// In design mode the base call runs outside the try block, so exceptions reach the
			// designer instead of only the trace log.
			if (DesignMode == true)
			{
				base.OnInitializeRow(e);
				return;
			}

			try
			{
				base.OnInitializeRow(e);
			}
			catch (Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnInitializeRow: " + ex);
			}
		}

		protected override void OnAfterRowActivate()
		{
			Trace.LogEnter();

			try
			{
				base.OnAfterRowActivate();
			}
			catch (Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnAfterRowActivate: " + ex);
			}
		}

		protected override void OnAfterRowRegionSize(RowScrollRegionEventArgs e)
		{
			Trace.LogEnter();

			try
			{
				base.OnAfterRowRegionSize(e);
			}
			catch (Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnAfterRowRegionSize: " + ex);
			}
		}

		protected override void OnAfterColRegionSize(ColScrollRegionEventArgs e)
		{
			Trace.LogEnter();

			try
			{
				base.OnAfterColRegionSize(e);
			}

			catch (Exception ex)
			{
				Trace.LogError("RecognitionGrid.OnAfterColRegionSize: " + ex);
			}
		}
		#endregion Overrides
	}
}
