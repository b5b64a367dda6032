/*
 * Tests the correction window's parts: its toolbar and speed menu, SpeechMike buttons driving the
 * player, the volume meter, interval subtraction on SoundSection, and the email and finish
 * dialogs. The toolbar, button and meter tests open a Dictation, so they run against a real loaded
 * window and the shared PlayManager.I and CorrectionSpeechMikeHelper.I. The rest build their forms
 * or values directly. Controls are found by name with a recursive Controls.Find, or by walking the
 * toolbar's control tree with AllControls.
 */
using System.Linq;
using System.Windows.Forms;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;
using Xunit;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Tests
{
    /// <summary>
    /// The correction toolbar, the SpeechMike buttons, the volume meter, the sound sections and the
    /// small dialogs.
    /// </summary>
    public class PartsTests
    {
        [Fact]
        public void Toolbar_KeepsTheFontToolsTogetherAndChangesSpeedFromItsMenu()
        {
            using (var dictation = new Dictation().Open())
            {
                var toolbar = dictation.Control.Toolbar;
                // The format strip is found by name anywhere under the toolbar. Its first two
                // items must be combo boxes.
                ToolStrip format = toolbar.Controls.Find("FormatTlBar", true).OfType<ToolStrip>().Single();
                Assert.IsType<ToolStripComboBox>(format.Items[0]);
                Assert.IsType<ToolStripComboBox>(format.Items[1]);

                MenuStrip menu = toolbar.Controls.Find("MenuTlBar", true).OfType<MenuStrip>().Single();
                var settings = (ToolStripMenuItem)menu.Items["Settings"];
                // Only menu items with exactly two sub-items are kept, and they must be Volume,
                // Speed and Tone in that order.
                Assert.Equal(new[] { "Volume", "Speed", "Tone" }, settings.DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.DropDownItems.Count == 2).Select(i => i.Name));
                var speed = (ToolStripMenuItem)settings.DropDownItems["Speed"];
                speed.DropDownItems["SpeedIncrease"].PerformClick();
                // One increase step must show "+10 %" in the window's status bar.
                Assert.Contains("+10 %", dictation.Form.GetStatusbarText());
            }
        }

        [Theory]
        [InlineData(new[] { "PlayTriggerPlayBtn" }, AudioState.Playing)]
        [InlineData(new[] { "PlayHoldStopPlayBtn" }, AudioState.Paused)]
        [InlineData(new[] { "StopTriggerDock" }, AudioState.Playing)]
        [InlineData(new[] { "OutOfReach" }, null)]
        public void SpeechMikeButtons_RequestThePlayerState(string[] events, AudioState? expected)
        {
            // Out of range shows a notice until the next button press, which only closes it.
            var press = new Timer { Interval = 300 };
            // A Windows Forms timer ticks only while this thread processes messages. Its Play/Stop
            // press therefore arrives during a Send that is still processing messages, which is
            // how the out-of-range notice gets closed.
            press.Tick += delegate { press.Stop(); SmXDeviceEvents.Send("SAudioEventPlayStopPressed", 1); };
            using (var dictation = new Dictation().Open())
            using (var device = new SpeechExecDictation())
            {
                // The shared helper is bound to this window's view model and to the device with no
                // hotkeys, and it is unbound in finally.
                CorrectionSpeechMikeHelper.I.Initialize(dictation.Form.CorrectionViewModel, new HotkeyItem[0], device);
                try
                {
                    // NextAction is cleared first, so a value left by an earlier test cannot
                    // satisfy the assert.
                    PlayManager.I.NextAction = null;
                    press.Start();
                    foreach (string name in events)
                    {
                        SmXDeviceEvents.Send(name, 1);
                    }
                    // Trigger and dock buttons request Playing, and hold-stop requests Paused. Out
                    // of range requests nothing, because the one press only closes the notice.
                    Assert.Equal(expected, PlayManager.I.NextAction);
                    Assert.True(dictation.Form.CorrectionViewModel.IsSMAOutOfRangeHandled);
                }
                finally
                {
                    press.Dispose();
                    CorrectionSpeechMikeHelper.I.Deinitialize();
                }
            }
        }

        [Theory]
        [InlineData(AudioState.Playing, "DICTATING")]
        [InlineData(AudioState.Paused, "PAUSED")]
        [InlineData(AudioState.Stopped, "STOPPED")]
        [InlineData(AudioState.Rewinding, "")]
        public void VolumeMeter_ShowsTheStateAndTheLevel(AudioState state, string text)
        {
            using (var dictation = new Dictation().Open())
            {
                var meter = dictation.Control.VolumeMeterVM;
                meter.State = state;
                meter.VolumeVM.Value = 42;
                // Rewinding has no state text, so it shows an empty string.
                Assert.Equal(text, meter.LocalizedStateText);
                // The level must reach the toolbar's only progress bar, found through AllControls
                // because it is nested below the toolbar's direct children.
                Assert.Equal(42, AllControls(dictation.Control.Toolbar).OfType<ProgressBar>().Single().Value);
            }
        }

        [Theory]
        [InlineData(200, 300, "0-200,300-1000")]
        [InlineData(0, 300, "300-1000")]
        [InlineData(700, 1000, "0-700")]
        [InlineData(0, 1000, "")]
        [InlineData(1200, 1500, "0-1000")]
        public void SoundSection_SubtractsAnInterval(int start, int end, string expected)
        {
            // Worked rows against 0-1000: removing 200-300 splits it into 0-200 and 300-1000,
            // removing 0-1000 leaves nothing (an empty string), and removing 1200-1500, which lies
            // outside it, leaves 0-1000 as it was.
            var rest = new SoundSection(0, 1000) - new SoundSection(end, start);
            Assert.Equal(expected, string.Join(",", rest.Select(s => s.Start + "-" + s.End)));
        }

        [Theory]
        [InlineData(EmailDocumentOption.AudioOnly)]
        [InlineData(EmailDocumentOption.AudioAndDocument)]
        [InlineData(EmailDocumentOption.DocumentOnly)]
        public void EmailDictation_ReturnsTheOptionItWasGiven(EmailDocumentOption option)
        {
            using (var form = new FrmEmailDictation())
            {
                form.Show();
                form.EmailDocumentOption = option;
                // The option must read back as set, and the combo box must list its three texts in
                // this order.
                Assert.Equal(option, form.EmailDocumentOption);
                Assert.Equal(new[] { "Audio file only", "Audio file and document", "Document only" }, form.Controls.Find("cmbEmailSendOption", true).OfType<ComboBox>().Single().Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        [Fact]
        public void FinishDialog_PassesTheExportAndAdaptationChoices()
        {
            var viewModel = new CorrectionFinishDialogViewModel();
            using (var dialog = new FrmCorrectionDictFinish(viewModel))
            {
                dialog.Show();
                var options = (ComboBox)dialog.Controls.Find("cmbExportOptions", true).Single();
                // Index 1 must map to SaveAsDOC.
                options.SelectedIndex = 1;
                ((CheckBox)dialog.Controls.Find("chkAcousticAdaptation", true).Single()).Checked = false;
                ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();

                // Clicking OK must close with OK and write the choices to the view model: acoustic
                // adaptation as unchecked, and lexicon adaptation left at true.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(SRFinishExportMode.SaveAsDOC, dialog.SelectedExportOption.ID);
                Assert.False(viewModel.AcousticAdaptation);
                Assert.True(viewModel.LexiconAdaptation);
            }
        }

        /// <summary>
        /// Depth-first walk that yields each child before that child's own descendants. It is
        /// needed because Controls lists only direct children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
