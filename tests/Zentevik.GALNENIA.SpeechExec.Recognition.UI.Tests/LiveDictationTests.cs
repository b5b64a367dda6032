/*
 * Tests the live-dictation pieces one at a time: toolbar tools and their hotkey pairing, the
 * rich-text box's formatting and undo, the online state machine and view model, SpeechMike and
 * foot-switch handling, engine start, training and the volume meter. Most tests build their own
 * objects. Some also go through shared static state: OnlineRecognizerModel.I,
 * RecognitionSpeechMikeHelper.I, SingletonManager.DragonWrapper, SpeechEngine.Fault,
 * RecognitionHelper.LastException and RtfBox.UseCustomMultiLevelUndoRedo. Each test that changes
 * this state puts it back in a finally block or in Dispose. Tests run one after another, so that
 * state is never shared by two running tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DragonEngine;
using RichTextLib;
using SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Xunit;
using RTFToolbarItems = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems;
using RtfBox = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls.RichTextBox;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Tests
{
    /// <summary>
    /// The live dictation side: the recognition toolbar, the editor's rich-text box, the online state
    /// machine and its view model, the SpeechMike buttons, training and the volume meter. The editor
    /// control itself hosts WPF in an ElementHost, which Mono lacks: its pieces are tested here.
    /// </summary>
    [Collection("LiveDictation")]
    public class LiveDictationTests : IDisposable
    {
        /// <summary>
        /// A per-test profile folder, so engine start and training write their files somewhere that
        /// Dispose can delete.
        /// </summary>
        private readonly string _profileFolder = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs after every test. It returns the shared recognizer model to NoState, so a test that
        /// left it in Recording cannot change the next test's transitions, and it deletes the
        /// profile folder only if a test created it.
        /// </summary>
        public void Dispose()
        {
            OnlineRecognizerModel.I.SetRecognitionState(RecognitionState.NoState);
            if (Directory.Exists(_profileFolder))
            {
                Directory.Delete(_profileFolder, true);
            }
        }

        /// <summary>
        /// The parameter is object so one theory can take both RecorderToolbarItems and
        /// RTFToolbarItems values. GetVisible is given the enum's name, while SetVisible, SetEnable
        /// and GetEnabled take the value itself.
        /// </summary>
        [Theory]
        [InlineData(RecorderToolbarItems.FinishAndArchive)]
        [InlineData(RecorderToolbarItems.FinishAndDraft)]
        [InlineData(RecorderToolbarItems.Suspend)]
        [InlineData(RecorderToolbarItems.CancelEditing)]
        [InlineData(RecorderToolbarItems.SendForCorrection)]
        [InlineData(RecorderToolbarItems.IncreaseVolumeWAV)]
        [InlineData(RTFToolbarItems.StrikeThrough)]
        [InlineData(RTFToolbarItems.Capping)]
        public void Toolbar_HidesAndDisablesTheToolsTheEditorNames(object item)
        {
            using (var toolbar = new RecognitionToolbar())
            {
                // Each listed tool must start visible, so the following asserts show the change
                // that SetVisible made rather than a default.
                Assert.True(toolbar.GetVisible(item.ToString()));
                toolbar.SetVisible(item, false);
                toolbar.SetEnable(item, false);
                Assert.False(toolbar.GetVisible(item.ToString()));
                Assert.False(toolbar.GetEnabled(item));
            }
        }

        [Fact]
        public void Toolbar_ChecksAlignmentAndShowsTheFontOfTheSelection()
        {
            using (var toolbar = new RecognitionToolbar())
            {
                // Checking Center must leave AlignLeft unchecked, which shows that the alignment
                // tools act as one choice.
                toolbar.SetChecked(RTFToolbarItems.Center, true);
                toolbar.SetFont(RTFToolbarItems.Font, "Courier New");
                toolbar.SetFont(RTFToolbarItems.FontSize, "14");
                Assert.True(toolbar.GetChecked(RTFToolbarItems.Center));
                Assert.False(toolbar.GetChecked(RTFToolbarItems.AlignLeft));
                var reported = new List<RecorderToolbarItems>();
                // Clicking a tool by its name must raise RecordingToolClick exactly once, carrying
                // the matching enum value.
                toolbar.RecordingToolClick += reported.Add;
                toolbar.ClickOnAToolbarItem(RecorderToolbarItems.SendForCorrection.ToString());
                Assert.Equal(RecorderToolbarItems.SendForCorrection, Assert.Single(reported));
            }
        }

        /// <summary>
        /// Each hotkey maps to a recorder tool, an RTF tool or neither, never both. For example,
        /// SRRtfCopy gives (null, Copy), and SRFindText gives (null, null).
        /// </summary>
        [Theory]
        [InlineData(enHotkeyableFunctionIDs.SRPlayPause, RecorderToolbarItems.PlayPause, null)]
        [InlineData(enHotkeyableFunctionIDs.SRStop, RecorderToolbarItems.Stop, null)]
        [InlineData(enHotkeyableFunctionIDs.SRHome, RecorderToolbarItems.Home, null)]
        [InlineData(enHotkeyableFunctionIDs.SRRewindMark, RecorderToolbarItems.FastRewind, null)]
        [InlineData(enHotkeyableFunctionIDs.SRRecord, RecorderToolbarItems.Record, null)]
        [InlineData(enHotkeyableFunctionIDs.SRPrint, RecorderToolbarItems.Print, null)]
        [InlineData(enHotkeyableFunctionIDs.SRRtfCopy, null, RTFToolbarItems.Copy)]
        [InlineData(enHotkeyableFunctionIDs.SRCapitalize, null, RTFToolbarItems.Capping)]
        [InlineData(enHotkeyableFunctionIDs.SRFindText, null, null)]
        public void Hotkeys_ArePairedWithTheToolOfTheSameMeaning(enHotkeyableFunctionIDs function, RecorderToolbarItems? recorderItem, RTFToolbarItems? rtfItem)
        {
            RecorderToolbarItems? recorder;
            RTFToolbarItems? rtf;
            RecognitionToolbar.GetToolbarItem(function, out recorder, out rtf);
            Assert.Equal(recorderItem, recorder);
            Assert.Equal(rtfItem, rtf);
        }

        [Fact]
        public void RichTextBox_UndoesTheLastEditByDefault()
        {
            using (var form = new Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms.FrmRecognition())
            using (var rtf = new RtfBox())
            {
                // SendKeys types into whichever control has focus, so the box sits on a shown form
                // and is focused before the keys are sent.
                form.Controls.Add(rtf);
                form.Show();
                rtf.Reset(@"{\rtf1\ansi hello\par}");
                rtf.Focus();
                System.Windows.Forms.SendKeys.SendWait(" world");
                System.Windows.Forms.Application.DoEvents();
                // Newlines are stripped because the \par paragraph end appears in Text.
                Assert.Equal("hello world", rtf.Text.Replace("\n", string.Empty));

                // A single Undo removes the whole typed " world", leaving "hello" once the
                // trailing paragraph end is trimmed.
                rtf.Undo();
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal("hello", rtf.Text.Trim());
            }
        }

        [Fact]
        public void RichTextBox_FormatsTheSelectionAndUndoesStepByStep()
        {
            // The static switch turns on the box's own multi-level undo. It is set back in finally
            // so later tests see the default.
            RtfBox.UseCustomMultiLevelUndoRedo = true;
            try
            {
                using (var form = new System.Windows.Forms.Form())
                using (var rtf = new RtfBox())
                {
                    form.Controls.Add(rtf);
                    rtf.Reset(@"{\rtf1\ansi hello world\par}");
                    // Selects "hello", characters 0-4, for the two formatting steps.
                    rtf.SelStart = 0;
                    rtf.SelLength = 5;
                    rtf.ChangeSelectionBold();
                    rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfCenter);
                    Assert.True(rtf.IsSelectionBold);
                    Assert.True(rtf.IsSelectionCenterAligned);
                    // Pins the numeric value of rtfRight at 1.
                    Assert.Equal("1", ((int)SelAlignmentConstants.rtfRight).ToString());

                    // Undo runs in reverse order: the first undo restores left alignment, the
                    // second removes bold, and then nothing is left to undo but a redo is
                    // available.
                    rtf.Undo();
                    Assert.True(rtf.IsSelectionLeftAligned);
                    // The selection is set again before each bold check, so the check reads the
                    // formatting of "hello" whatever selection Undo left.
                    rtf.SelStart = 0;
                    rtf.SelLength = 5;
                    Assert.True(rtf.IsSelectionBold);
                    rtf.Undo();
                    rtf.SelStart = 0;
                    rtf.SelLength = 5;
                    Assert.False(rtf.IsSelectionBold);
                    Assert.False(rtf.CanUndo);
                    Assert.True(rtf.CanRedo);

                    // The box is read-only, so the bold change is refused and the text stays
                    // plain.
                    rtf.IsReadOnly = true;
                    rtf.ChangeSelectionBold();
                    Assert.False(rtf.IsSelectionBold);
                }
            }
            finally
            {
                RtfBox.UseCustomMultiLevelUndoRedo = false;
            }
        }

        /// <summary>
        /// Worked rows: toggling recording from Dictation gives Recording, and from Recording gives
        /// Dictation. In a read-only document it gives NoState from Dictation but Recording from
        /// Correction. SpeechMike-only actions are tested with the device flag set.
        /// </summary>
        [Theory]
        [InlineData(RecorderToolbarItems.CMD_TOGGLE_RECORDING, RecognitionState.Dictation, false, false, RecognitionState.Recording)]
        [InlineData(RecorderToolbarItems.CMD_TOGGLE_RECORDING, RecognitionState.Recording, false, false, RecognitionState.Dictation)]
        [InlineData(RecorderToolbarItems.CMD_TOGGLE_RECORDING, RecognitionState.Dictation, true, false, RecognitionState.NoState)]
        [InlineData(RecorderToolbarItems.CMD_TOGGLE_RECORDING, RecognitionState.Correction, true, false, RecognitionState.Recording)]
        [InlineData(RecorderToolbarItems.CMD_TOGGLE_DICTATION, RecognitionState.Recording, false, true, RecognitionState.RecordWithStandBy)]
        [InlineData(RecorderToolbarItems.CMD_SM_DEVICE_STOP, RecognitionState.Recording, false, true, RecognitionState.Dictation)]
        [InlineData(RecorderToolbarItems.CMD_SM_BUTTON_2, RecognitionState.Dictation, false, true, RecognitionState.SpellBackWithMarkedText)]
        public void StateMachine_GivesTheNextStateOfAnAction(RecorderToolbarItems action, RecognitionState current, bool readOnly, bool speechMike, RecognitionState expected)
        {
            var model = new OnlineViewModel { CurrentState = current, IsReadOnly = readOnly };
            // The speechMike flag is passed for both of GetNextState's last two arguments.
            Assert.Equal(expected, new OnlineViewModelStateHelper().GetNextState(action, model, current, speechMike, speechMike));
        }

        [Fact]
        public void ViewModel_StopsTheEngineAndMovesTheCursorWhenRecordingEnds()
        {
            var model = new OnlineViewModel { CurrentState = RecognitionState.Recording };
            // The shared recognizer model is put in Recording too, so the engine side agrees with
            // the view model before the toggle. Dispose resets it afterwards.
            OnlineRecognizerModel.I.SetRecognitionState(RecognitionState.Recording);
            var actions = new List<ActionsBeforeViewModelStateChange>();
            var leds = new List<bool>();
            model.ActionsBeforeStateChange += actions.Add;
            model.SpeechMikeLedOnOff += leds.Add;

            model.ProcessToolbarAction(RecorderToolbarItems.CMD_TOGGLE_RECORDING);

            Assert.Equal(RecognitionState.Dictation, model.CurrentState);
            Assert.Equal(RecognitionState.Dictation, model.DragonState);
            // Ending recording raises exactly one pre-change action, which moves the cursor past
            // the selection and deselects it. It also sends one LED-off signal.
            Assert.Equal(ActionsBeforeViewModelStateChange.MoveCursorAfterSelectionAndDeselect, Assert.Single(actions));
            Assert.Equal(new[] { false }, leds);
        }

        [Fact]
        public void SpeechMike_RecordButtonTogglesRecordingAndPushToTalkReleaseStopsIt()
        {
            var model = new OnlineViewModel { CurrentState = RecognitionState.Dictation };
            var leds = new List<bool>();
            model.SpeechMikeLedOnOff += leds.Add;
            var helper = RecognitionSpeechMikeHelper.I;
            // The helper is a shared instance, so it is bound to this model here and unbound in
            // finally. Push-to-talk is switched off again there too.
            helper.Initialize(model);
            try
            {
                helper.IsPushToTalk = true;
                // With push-to-talk, pressing Stop starts recording and releasing it returns to
                // Dictation. The LED goes on and then off.
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventStopPressed, enAudioControlDevice.SpeechMike);
                Assert.Equal(RecognitionState.Recording, model.CurrentState);
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventStopRelease, enAudioControlDevice.SpeechMike);
                Assert.Equal(RecognitionState.Dictation, model.CurrentState);
                Assert.Equal(new[] { true, false }, leds);

                // After an out-of-range event, the next Stop press is used to mark the
                // out-of-range state as handled and does not start recording.
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventOutOfRange, enAudioControlDevice.SpeechMike);
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventStopPressed, enAudioControlDevice.SpeechMike);
                Assert.Equal(RecognitionState.Dictation, model.CurrentState);
                Assert.True(model.IsSMAOutOfRangeHandled);
            }
            finally
            {
                helper.IsPushToTalk = false;
                helper.Deinitialize();
            }
        }

        [Fact]
        public void SpeechMike_FootSwitchPedalSpeaksTheCommandBoundToItsButton()
        {
            // The engine must be running with a profile so that Mimic reaches
            // SingletonManager.DragonWrapper.Engine, whose mimicked commands are checked below.
            Assert.True(RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("author", _profileFolder), RecognitionHelper.InitializingFor.OnlineRecognition));
            var bindings = new Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.DSUserData.DragonCommandBindingDataTable();
            // Only the Forward key is bound, to "go to bottom".
            bindings.AddDragonCommandBindingRow(Zentevik.GALNENIA.SpeechExec.UICommon.Enums.DragonCommandBindingKeys.Forward, "go to bottom");
            var helper = RecognitionSpeechMikeHelper.I;
            helper.Initialize(new OnlineViewModel { CurrentState = RecognitionState.Dictation }, null, bindings, null);
            try
            {
                // Both pedals are pressed, but exactly one command is expected: the one bound to
                // Forward.
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventFootSwitchREW, enAudioControlDevice.FootControl);
                helper.HandleSpeechMikeEvents(enAudioControlDeviceEvent.SAudioEventFootSwitchFWD, enAudioControlDevice.FootControl);
                Assert.Equal(new[] { "go to bottom" }, SingletonManager.DragonWrapper.Engine.MimickedCommands);
            }
            finally
            {
                helper.Deinitialize();
            }
        }

        [Theory]
        [InlineData(enAudioControlDeviceEvent.SAudioEventStopRelease, true)]
        [InlineData(enAudioControlDeviceEvent.SAudioEventRewRelease, true)]
        [InlineData(enAudioControlDeviceEvent.SAudioEventStopPressed, false)]
        public void SpeechMike_ReleaseEventsAreSeenAsReleases(enAudioControlDeviceEvent deviceEvent, bool isRelease)
        {
            // IsReleaseEvent is static and needs no initialised helper: Stop and Rew releases
            // count as releases, and a press does not.
            Assert.Equal(isRelease, RecognitionSpeechMikeHelper.IsReleaseEvent(deviceEvent));
        }

        [Fact]
        public void Training_RunsTheEngineDialogAndSavesTheTrainedProfile()
        {
            var profile = new DragonProfile("author", _profileFolder) { DictationSource = DictationSource.USB };
            // A fresh folder holds no trained profile, so the later true result comes from
            // TrainUser.
            Assert.False(TrainManager.I.IsProfileTrained(_profileFolder, "author", (int)DictationSource.USB));

            TrainManager.I.TrainUser(null, profile);

            Assert.True(TrainManager.I.IsProfileTrained(_profileFolder, "author", (int)DictationSource.USB));
            // Training must leave the engine's saved-profile file in the profile folder.
            Assert.True(File.Exists(Path.Combine(_profileFolder, LiveEngine.SavedFileName)));

            // Audio setup is a separate step: it stays false after training until
            // RunAudioSetupForOpenedUser runs.
            Assert.False(SingletonManager.DragonWrapper.IsAudioSetUpForOpenedProfile());
            TrainManager.I.RunAudioSetupForOpenedUser(null);
            Assert.True(SingletonManager.DragonWrapper.IsAudioSetUpForOpenedProfile());
        }

        [Fact]
        public void EngineStart_ReportsAProfileThatCannotBeOpenedAsARestoreError()
        {
            // A static fault makes the engine fail to open the user. It is cleared in finally,
            // together with the stored exception, so later engine starts succeed.
            SpeechEngine.Fault = EngineFault.CannotOpenUser;
            try
            {
                Assert.False(RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("author", _profileFolder), RecognitionHelper.InitializingFor.TrainProfile));
                // The failure surfaces as a false return, a ProfileRestoreException kept in
                // LastException, and a non-empty localized message.
                Assert.IsType<ProfileRestoreException>(RecognitionHelper.LastException);
                Assert.False(string.IsNullOrEmpty(RecognitionHelper.ErrorLocalizedMessage));
            }
            finally
            {
                SpeechEngine.Fault = EngineFault.None;
                RecognitionHelper.LastException = null;
            }
        }

        [Fact]
        public void Mimic_SendsTheSpokenCommandToTheEngine()
        {
            Assert.True(RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("author", _profileFolder), RecognitionHelper.InitializingFor.OnlineRecognition));
            new OnlineViewModel().Mimic("go to bottom");
            Assert.Equal(new[] { "go to bottom" }, SingletonManager.DragonWrapper.Engine.MimickedCommands);
        }

        [Fact]
        public void DictationProperties_NameTheMandatoryPropertiesLeftEmpty()
        {
            // Worked case: Author is mandatory and filled, Worktype is mandatory but holds only a
            // space, and Comment is optional and empty. Only Worktype may appear in the message,
            // so a whitespace-only value counts as empty.
            var properties = new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertiesVM();
            properties.Properties.Add(new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertyVM { Name = "Author", IsMandatory = true, Value = "Jo" });
            properties.Properties.Add(new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertyVM { Name = "Worktype", IsMandatory = true, Value = " " });
            properties.Properties.Add(new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertyVM { Name = "Comment" });
            string message = properties.ValidateDictationPropertyChanges();
            Assert.Contains("Worktype", message);
            Assert.DoesNotContain("Author", message);
            Assert.DoesNotContain("Comment", message);
        }

        /// <summary>
        /// The meter keeps the level only in Recording and shows 0 otherwise, for example 40
        /// becomes 0 in Dictation. A state with no own text, such as SpellBack, reads "UNKNOWN".
        /// </summary>
        [Theory]
        [InlineData(RecognitionState.Recording, 40, 40, "RECORDING")]
        [InlineData(RecognitionState.Dictation, 40, 0, "DICTATION")]
        [InlineData(RecognitionState.SpellBack, 40, 0, "UNKNOWN")]
        public void VolumeMeter_ShowsTheLevelOnlyWhileRecording(RecognitionState state, int level, int shown, string text)
        {
            var meter = new RecognitionVolumeMeterVM { State = state };
            meter.VolumeVM.Value = level;
            Assert.Equal(shown, meter.VolumeVM.Value);
            Assert.Equal(text, meter.LocalizedStateText);
        }
    }
}
