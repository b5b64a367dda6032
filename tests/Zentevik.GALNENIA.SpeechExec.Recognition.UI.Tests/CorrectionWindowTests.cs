/*
 * Exercises the correction window over a dictation opened through the Dictation helper, whose text
 * begins "alpha beta gamma delta" with one bookmark per word naming its audio span. Most tests
 * press toolbar functions through CorrectionViewModel.ExecutePlayerFunctionality, exactly as the
 * recorder toolbar would. They then check the PlayManager.I and TextManager.I singletons and the
 * control's text, caret, selection and bookmarks. Asynchronous playback is awaited with
 * Dictation.PumpUntil, which returns whether its condition came true.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Recognition.Settings.UI.Exceptions;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Xunit;
using RecorderToolbarItems = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Tests
{
    /// <summary>
    /// The correction window over a made dictation: open, play with highlighting, wind, move, save,
    /// finish, cancel, find.
    /// </summary>
    public class CorrectionWindowTests
    {
        [Fact]
        public void Open_ShowsTheTextWithEachWordsAudio()
        {
            using (var dictation = new Dictation().Open())
            {
                Assert.StartsWith("alpha beta gamma delta", dictation.Control.Text);
                // Bookmarks in text order, each name carrying a word's start and end positions.
                Assert.Equal(new[] { "T200_500", "T600_900", "T1000_1300", "T1400_1700" }, dictation.Control.BookmarkRealOrder.Select(b => b.Name));
                // Character offsets of alpha, beta, gamma and delta in "alpha beta gamma delta".
                Assert.Equal(new[] { 0, 6, 11, 17 }, dictation.Control.BookmarkRealOrder.Select(b => b.PosCol));
            }
        }

        /// <summary>
        /// A missing audio file, a missing document, and a wav file passed where the RTF document
        /// belongs.
        /// </summary>
        [Theory]
        [InlineData("missing.wav", "dictation.rtf", typeof(DictationAudioNotFoundException))]
        [InlineData("dictation.wav", "missing.rtf", typeof(RtfDocumentNotFoundException))]
        [InlineData("dictation.wav", "dictation.wav", typeof(RtfDocumentNotValidException))]
        public void Open_RefusesMissingOrWrongFiles(string audio, string document, Type expected)
        {
            using (var dictation = new Dictation().Open())
            {
                // Record.Exception captures the throw so that its type can be checked.
                Exception error = Record.Exception(() => dictation.Form.CorrectionViewModel.Open(Path.Combine(dictation.Folder, audio), Path.Combine(dictation.Folder, document)));
                Assert.IsType(expected, error);
            }
        }

        [Fact]
        public void Play_HighlightsTheSpokenWordAndUnlocksTheTextWhenFinished()
        {
            using (var dictation = new Dictation().Open())
            {
                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.Playback);

                Assert.True(Dictation.PumpUntil(() => PlayManager.I.AudioState == AudioState.Playing));
                // The text is read-only while audio plays.
                Assert.True(dictation.Control.IsRTFReadOnly);
                // The selection follows playback onto "beta" as its audio is reached.
                Assert.True(Dictation.PumpUntil(() => dictation.Control.GetSelectedText().Trim() == "beta"));
                Assert.True(Dictation.PumpUntil(() => PlayManager.I.AudioState == AudioState.Paused));
                // Once playback pauses at the end, the text is editable again.
                Assert.False(dictation.Control.IsRTFReadOnly);
                Assert.Equal("Stopped", dictation.Form.GetStatusbarText());
            }
        }

        [Theory]
        [InlineData(RecorderToolbarItems.Playback, AudioState.Playing, false)]
        [InlineData(RecorderToolbarItems.FastForward, AudioState.FastForwarding, false)]
        [InlineData(RecorderToolbarItems.FastRewind, AudioState.Rewinding, true)]
        public void PlayerButtons_StartTheirStateAndStopEndsIt(RecorderToolbarItems item, AudioState expected, bool fromEnd)
        {
            using (var dictation = new Dictation().Open())
            {
                // Rewinding starts from the end so there is audio to move back over.
                if (fromEnd)
                {
                    dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.GoToEnd);
                }
                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(item);
                Assert.True(Dictation.PumpUntil(() => PlayManager.I.AudioState == expected));

                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.Stop);
                // Stop settles in Paused, not in a separate stopped state.
                Assert.True(Dictation.PumpUntil(() => PlayManager.I.AudioState == AudioState.Paused));
            }
        }

        [Fact]
        public void GoToAndWordByWord_MoveTheCaret()
        {
            using (var dictation = new Dictation().Open())
            {
                var viewModel = dictation.Form.CorrectionViewModel;
                viewModel.ExecutePlayerFunctionality(RecorderToolbarItems.GoToEnd);
                Assert.Equal(dictation.Control.Text.Length, dictation.Control.GetAbsoluteCursorPosition());
                viewModel.ExecutePlayerFunctionality(RecorderToolbarItems.GoToStart);
                Assert.Equal(0, dictation.Control.GetAbsoluteCursorPosition());

                viewModel.ExecutePlayerFunctionality(RecorderToolbarItems.PerWord);
                viewModel.ExecutePlayerFunctionality(RecorderToolbarItems.PerWord);
                // From offset 0, two word steps land at 10, the end of "beta" (6 + 4).
                Assert.Equal(10, dictation.Control.GetAbsoluteCursorPosition());
                viewModel.ExecutePlayerFunctionality(RecorderToolbarItems.PreviusWord);
                // The previous-word step goes back to 6, the start of "beta".
                Assert.Equal(6, dictation.Control.GetAbsoluteCursorPosition());
            }
        }

        [Fact]
        public void PlayList_ListsEveryElementForTheGapSearch()
        {
            using (var dictation = new Dictation(silentGamma: true).Open())
            {
                // Offset 6 is the start of "beta".
                dictation.Control.SetAbsoluteCursorPosition(6, false);
                TextManager.I.CreatePlaylistFromCurrentPosition();

                // The list has eight elements, so the gaps before and between words are included:
                // 0 and 500 are gaps, and 200 is where alpha begins.
                Assert.Equal(new[] { 0, 200, 500, 600, 900, 1000, 1400, 1700 }, TextManager.I.AllRecognizedWordList.Select(e => e.StartPosition));
                PlayManager.I.CreateSoundPlayList(false, false);
                int[,] playList = PlayManager.I.SoundPlayList;
                // The sound play list starts at 600, beta's start, rather than at the beginning.
                Assert.Equal(600, playList[0, 0]);
                // The last column of the second row ends the list at 2000.
                Assert.Equal(2000, playList[1, playList.GetLength(1) - 1]);
            }
        }

        [Fact]
        public void PlayList_KeepsAnUnsavedEditMarkedForSaving()
        {
            using (var dictation = new Dictation().Open())
            {
                RichTextBox box = dictation.Control.Controls.OfType<RichTextBox>().Single();
                box.Select(6, 0);
                // Inserts "very " before "beta" directly in the RichTextBox, bypassing the
                // toolbar.
                box.SelectedText = "very ";

                TextManager.I.CreatePlaylistFromCurrentPosition();

                // Building a play list must not clear the pending modification, or the edit would
                // be lost on save.
                Assert.True(dictation.Control.IsDocumentModified());
            }
        }

        [Fact]
        public void Save_WritesTheEditedTextWithItsBookmarksInPlace()
        {
            using (var dictation = new Dictation().Open())
            {
                RichTextBox box = dictation.Control.Controls.OfType<RichTextBox>().Single();
                box.Select(6, 0);
                box.SelectedText = "very ";
                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.Save);
                // Saving clears the modified flag.
                Assert.False(dictation.Control.IsDocumentModified());

                using (var reopened = new CorrectionControl())
                {
                    Assert.True(reopened.Open(dictation.RtfPath));
                    Assert.StartsWith("alpha very beta gamma", reopened.Text);
                    // The five inserted characters move the later bookmarks: beta from 6 to 11,
                    // gamma from 11 to 16 and delta from 17 to 22, while alpha stays at 0.
                    Assert.Equal(new[] { 0, 11, 16, 22 }, reopened.BookmarkRealOrder.Select(b => b.PosCol));
                }
            }
        }

        [Theory]
        [InlineData(RecorderToolbarItems.Suspend, FormFinishReason.Suspend)]
        [InlineData(RecorderToolbarItems.Cancel, FormFinishReason.Cancel)]
        public void SuspendAndCancel_HideTheWindowWithTheirReason(RecorderToolbarItems item, FormFinishReason expected)
        {
            using (var dictation = new Dictation().Open())
            {
                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(item);
                // Both functions hide the window instead of closing it and record their own
                // FinishReason.
                Assert.False(dictation.Form.Visible);
                Assert.Equal(expected, dictation.Form.FinishReason);
            }
        }

        [Fact]
        public void Finish_AsksWhenTheExportFileExists()
        {
            using (var dictation = new Dictation().Open())
            {
                string exportFolder = Directory.CreateDirectory(Path.Combine(dictation.Folder, "export")).FullName;
                // An existing dictation.rtf in the export folder is what makes Finish ask before
                // writing.
                File.WriteAllText(Path.Combine(exportFolder, "dictation.rtf"), "{\\rtf1 old}");
                dictation.Form.ExportOption = SRFinishExportMode.SaveAsRTF;
                dictation.Form.ExportPath = exportFolder;
                // Finish waits on the question dialog, so this timer is started beforehand to
                // answer it from within that loop.
                var timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    FrmTaskDialog question = Application.OpenForms.OfType<FrmTaskDialog>().FirstOrDefault();
                    if (question != null)
                    {
                        // Stopped before clicking, so the dialog is answered only once.
                        timer.Stop();
                        question.Controls.Find("btnOption2", true).OfType<Button>().Single().PerformClick();
                    }
                };
                timer.Start();

                dictation.Form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.Finish);

                timer.Dispose();
                Assert.Equal(FormFinishReason.Finish, dictation.Form.FinishReason);
                // Answering with option 2 switches the export mode to no export while still
                // finishing.
                Assert.Equal(SRFinishExportMode.SaveAsDoNotExport, dictation.Form.ExportOption);
                Assert.StartsWith("alpha beta", dictation.Form.PlainText);
            }
        }

        [Fact]
        public void FindDialog_SelectsTheNextMatchAfterTheCaret()
        {
            using (var dictation = new Dictation().Open())
            using (var find = new FrmRecognizerControlFind(dictation.Control))
            {
                find.Show(dictation.Form);
                // Offset 7 falls inside "beta", just after the b.
                dictation.Control.SetAbsoluteCursorPosition(7, false);
                find.Controls.Find("m_txtSearchText", true).Single().Text = "a";
                ((Button)find.Controls.Find("m_btnFind", true).Single()).PerformClick();

                // The next "a" after offset 7 is beta's last letter, at 9.
                Assert.Equal(9, dictation.Control.GetSelectionStart());
                Assert.Equal("a", dictation.Control.GetSelectedText());
                // Lets pending messages run before the form and dialog are disposed.
                Dictation.Pump(100);
            }
        }

        /// <summary>
        /// Traced: with flags 3, "Beta" matches "beta" at 6. Adding 16 makes it miss. Adding 32
        /// makes "ta" inside beta and delta miss. Adding 128 from offset 12 finds the "a" at 9,
        /// before the start.
        /// </summary>
        [Theory]
        [InlineData("Beta", 3, 0, 6)]
        [InlineData("Beta", 3 | 17, 0, -1)]
        [InlineData("ta", 3 | 32, 0, -1)]
        [InlineData("a", 3 | 128, 12, 9)]
        public void Find_HonoursCaseWholeWordAndDirection(string text, int flags, int start, int expected)
        {
            using (var control = new CorrectionControl())
            {
                control.Text = "alpha beta gamma delta";
                Assert.Equal(expected, control.FindText(text, flags, start));
            }
        }

        [Theory]
        [InlineData(false, false, false)]
        [InlineData(true, false, true)]
        [InlineData(true, true, false)]
        public void Autosave_RunsOnlyWhenSetUpAndEnabledForAnEditableText(bool setUp, bool readOnly, bool expected)
        {
            var timer = new Timer();
            // Registered before the dictation opens so that timer.Enabled can be checked against
            // the autosave setup.
            Core.ObjectFactory.RegisterInstance(typeof(Timer), timer);
            try
            {
                using (var dictation = new Dictation().Open())
                {
                    var viewModel = dictation.Form.CorrectionViewModel;
                    if (setUp)
                    {
                        viewModel.InitializeAutoSaveTimer(30, 60);
                    }
                    viewModel.IsRTFReadOnly = readOnly;
                    // The timer runs only when autosave was initialised and the text is editable;
                    // read-only text keeps it off.
                    Assert.Equal(expected, timer.Enabled);
                }
            }
            finally
            {
                // Unregistered and disposed even on failure, so later code never resolves this
                // disposed timer.
                Core.ObjectFactory.UnregisterInstance(typeof(Timer));
                timer.Dispose();
            }
        }
    }
}
