/*
 * Covers three units without a hosting panel. First, editing an unknown word through FrmWordEditor
 * and validating it in WordEditorViewModel against the other rows of the same DSUnknownWords
 * table. Second, the grid's non-public draw filter, created by reflection and drawn into a bitmap,
 * painting a progress bar in the ProgressDisplay cell. Third, QueueManager.Remove deleting only
 * rows that match both the state and the caller's last-seen change time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
	/// <summary>Editing one unknown word, the progress bar in the queue grid, and the queue's removal rule.</summary>
	public class WordEditorAndGridTests : TestBase
	{
		[Fact]
		public void EditorWritesTheWordBackOnlyOnOk()
		{
			DSUnknownWords words = new DSUnknownWords();
			DSUnknownWords.UnknownWordsRow row = words.UnknownWords.AddUnknownWordsRow(true, "stent", "");
			FrmWordEditor editor = new FrmWordEditor(words, row);
			editor.Show();
			TextBox written = (TextBox)editor.Controls.Find("txtWrittenForm", true)[0];
			Button ok = (Button)editor.Controls.Find("btnOK", true)[0];

			// Emptying the written form must disable OK and show the error picture; both are
			// captured before the next edit clears them.
			written.Text = "";
			bool okWhenEmpty = ok.Enabled;
			bool errorShown = editor.Controls.Find("picWordEditorError", true)[0].Visible;
			// The capitalised edit is what must reach the row once OK is pressed.
			written.Text = "Stent";
			ok.PerformClick();
			editor.Dispose();

			Assert.False(okWhenEmpty);
			Assert.True(errorShown);
			Assert.Equal("Stent", row.WrittenForm);
		}

		[Theory]
		[InlineData("", "", "MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD")]
		[InlineData("knee", "", "MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST")]
		[InlineData("hip", "hip", "MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM")]
		[InlineData("ACL", "", "MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM")]
		[InlineData("Knee", "", null)]
		public void WordValidation(string written, string spoken, string errorKey)
		{
			DSUnknownWords words = new DSUnknownWords();
			words.UnknownWords.AddUnknownWordsRow(true, "knee", "");
			words.UnknownWords.AddUnknownWordsRow(true, "hip", "");
			words.UnknownWords.AddUnknownWordsRow(true, "ACL", "ACL");
			// Existing rows: knee and hip with an empty spoken form, and ACL with spoken form ACL;
			// "new" is the row being edited.
			WordEditorViewModel vm = new WordEditorViewModel(words, words.UnknownWords.AddUnknownWordsRow(true, "new", ""));

			vm.WrittenForm = written;
			vm.SpokenForm = spoken;

			// Traced cases: an empty word gives the empty-word error. knee already exists. hip
			// with spoken hip and ACL with an empty spoken form both hit the empty-spoken-form
			// message. Knee passes, so matching respects case.
			Assert.Equal(errorKey == null ? null : Strings.ResourceManager.GetString(errorKey), vm.GetError(0));
			// OK is enabled exactly when there is no error.
			Assert.Equal(errorKey == null, vm.IsOKEnabled);
		}

		[Theory]
		[InlineData(OfflineRecognitionState.Recognizing, true)]
		[InlineData(OfflineRecognitionState.Queued, true)]
		[InlineData(OfflineRecognitionState.Rejected, false)]
		[InlineData(OfflineRecognitionState.Canceling, false)]
		public void ProgressBarIsPaintedForRunningDictations(OfflineRecognitionState state, bool painted)
		{
			DSRecognitionQueue.QueueDataTable table = new DSRecognitionQueue().Queue;
			DSRecognitionQueue.QueueRow row = table.AddQueueRow("d.wav", "d.wav", state, DateTime.Now, DateTime.Now, "");
			// Half of the bar's range, so a painted bar differs from white in the left part of the
			// cell.
			row.Progress = 50;
			ExecUltraGrid grid = new ExecUltraGrid { DataSource = table };
			// The filter type is not public, so it is looked up by full name and built through its
			// non-public constructor.
			Type filterType = typeof(RecognitionQueuePanel).Assembly.GetType("Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls.RecognitionGridDrawFilter");
			IUIElementDrawFilter filter = (IUIElementDrawFilter)Activator.CreateInstance(filterType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
				new object[] { table, Color.Lime, Color.Green, grid }, null);
			UltraGridCell cell = grid.Rows[0].Cells["ProgressDisplay"];
			Rectangle rect = new Rectangle(0, 0, 100, 20);

			using (Bitmap bmp = new Bitmap(100, 20))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// Wraps the cell in the element chain the filter inspects, over a 100 by 20
				// rectangle drawn into the bitmap.
				UIElementDrawParams p = new UIElementDrawParams(new EditorWithTextUIElement(new CellUIElement(null, cell, rect), rect), g);
				// Asks the filter which phases it handles and draws in exactly those.
				bool handled = filter.DrawElement(filter.GetPhasesToFilter(ref p), ref p);

				Assert.Equal(painted, handled);
				// Checks whether anything was painted at x = 25, inside the first 50 pixels.
				Assert.Equal(painted, bmp.GetPixel(25, 10).ToArgb() != Color.White.ToArgb());
			}
		}

		/// <summary>
		/// Removed only while Queued and, when the unchanged check is on, only if the last change
		/// time still equals what the caller saw. One millisecond of difference keeps the row
		/// unless the check is off.
		/// </summary>
		[Theory]
		[InlineData(OfflineRecognitionState.Queued, 0, true, true)]
		[InlineData(OfflineRecognitionState.Queued, 1, true, false)]
		[InlineData(OfflineRecognitionState.Queued, 1, false, true)]
		[InlineData(OfflineRecognitionState.Recognizing, 0, true, false)]
		public void RemoveTakesOnlyWaitingUnchangedRows(OfflineRecognitionState state, int msLater, bool onlyIfUnchanged, bool removed)
		{
			QueueManager queue = new QueueManager(Profile);
			DSRecognitionQueue.QueueRow row = queue.Add(Dictation(DictationFolder, "d.wav", "x"));
			row.RecognitionState = (int)state;
			// The time the caller believes the row last changed, shifted by msLater.
			DateTime seen = row.LastStateChangeDate.AddMilliseconds(msLater);

			queue.Remove(new[] { "d.wav" }.Select(n => System.IO.Path.Combine(DictationFolder, n)).ToList(), OfflineRecognitionView.Active, new[] { seen }.ToList(), onlyIfUnchanged);

			Assert.Equal(removed ? 0 : 1, queue.Queue.Rows.Count);
		}
	}
}
