/*
 * Hosts a rich-text editor for dictated text, together with a formatting and recording toolbar and
 * two finish buttons, and keeps the toolbar in step with the editor's selection and the recognizer
 * state. Recorder clicks that it does not handle itself go to ToolClicked, and formatting clicks
 * go to RTFToolClicked; formatting is then applied through HandleRTFToolClick and
 * HandleVoiceCommand. Recognized phrases come in through MakeChanges, which also remembers the
 * last phrase so that voice formatting can act on it. StoreText keeps plain-text and RTF
 * snapshots, and SaveRtf writes the RTF snapshot to the path given to OpenRtf. A single timer and
 * the key handler ask the owner for auto-saves through AutoSaveNeeded. InitUI must run before
 * OpenRtf, because it builds the editor and sets the simple mode that OpenRtf and the enable
 * checks read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpExec.Core.UI;
using SpExec.Controls.Wpf.Common.ViewModels;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Recognition.Settings.UI.Enums;
using SpeechExec.Recognition.Settings.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using AudioClasses = Zentevik.GALNENIA.SpeechExec.AudioCustomControls;
using System.IO;
using System.Text.RegularExpressions;
using RichTextLib;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls
{
    /// <summary>
    /// User control for online recognition. Its editor, _rtf, is rebuilt on every InitUI call, so
    /// any code holding the old instance sees a disposed control.
    /// </summary>
    public class RecognitionControl : UserControl
    {
        /// <summary>
        /// Set by OpenRtf even when no file exists at that path. SaveRtf writes to it and puts the
        /// temporary ".fresh" file beside it.
        /// </summary>
        private string _documentFilePath = string.Empty;
        /// <summary>
        /// Set by InitUI. When true, InitUI hides the suspend, finish and save items and skips the
        /// selection and key handlers, OpenRtf locks the editor, and every ToolbarHelper enable
        /// check treats editing as off.
        /// </summary>
        private bool _isSimple;
        /// <summary>
        /// Toggled from the toolbar item ShowIdxFileCopyDebugPopup. RefreshToolbar(bool) writes it
        /// back to that item's checked state.
        /// </summary>
        private bool _isDebugCopyIdxFile = false;
        #region Constants

        /// <summary>
        /// Volume range for the slider and for the clamping in SetGlobalWaveVolumeSafe. The speed
        /// and tone limits are applied only when the slider is switched to that type.
        /// </summary>
        private const int MAX_VOLUME = 100;
        private const int MIN_VOLUME = 0;
        private const int MAX_SPEED = 100;
        private const int MIN_SPEED = 0;
        private const int MAX_TONE = 100;
        private const int MIN_TONE = 0;
        private const int MAX_RECVOL = 100;
        private const int MIN_RECVOL = 0;
        /// <summary>
        /// Step for the volume up and down tools. Starting at 95, one increase gives min(105, 100)
        /// = 100.
        /// </summary>
        private const int CONTROLS_INTERVAL = 10;

        #endregion

        #region Defines

        /// <summary>
        /// True only while rtf_SelChange refreshes the toolbar. Any RtfToolClick raised during that
        /// time is not forwarded to RTFToolClicked, so reflecting the selection's format is not
        /// taken as a user click.
        /// </summary>
        private bool _refreshing = false;

        #endregion

        #region Member Variables

        /// <summary>
        /// Last non-empty phrase written by MakeChanges. HandleVoiceCommand selects from _LastStart
        /// for _LastText.Length characters and afterwards restores _LastSelStart and
        /// _LastSelNumChars.
        /// </summary>
        private int _LastStart;
        private int _LastNumChars;
        private string _LastText;
        private int _LastSelStart;
        private int _LastSelNumChars;
        /// <summary>
        /// Raised by key presses and by formatting edits. This class only ever sets it to true; any
        /// clearing goes through IsDocumentModified.
        /// </summary>
        private bool _isDocumentModified = false;
        /// <summary>
        /// Maps the toolbar item names FinishAndArchive and FinishAndDraft to the two panel
        /// buttons. SetEnabled and SetVisible then apply to the buttons as well as to the toolbar.
        /// </summary>
        Dictionary<string, Infragistics.Win.Misc.UltraButton> _recordingButtons;
        private RecognitionControlHelper _recControlHelper;
        private AudioClasses.SliderControl m_sliderControl;

        /// <summary>
        /// Snapshots taken by StoreText, not the live editor content. RTFText, PlainText and
        /// SaveRtf read them, and GetChanges falls back to _storedText when the editor is empty.
        /// </summary>
        private string _storedText = "";
        private string _storedRTFText = "";
        /// <summary>
        /// Set by MakeChanges and cleared by HandleRTFToolClick. The key handler sets it to whether
        /// the key was a formatting shortcut, and HandleVoiceCommand reads it.
        /// </summary>
        private bool _useLastPhrase = true;
        #endregion

        #region Auto Save

        /// <summary>
        /// Passed as the startup flag to AutoSaveNeeded until a handler returns true once.
        /// </summary>
        private bool _firstAutoSave;
        /// <summary>
        /// Period in seconds between later auto-saves. It is used only after the first successful
        /// one.
        /// </summary>
        private int _autoSaveInterval;
        /// <summary>
        /// One timer serves both the startup delay and the period. Its Tick handler stops it, swaps
        /// the interval and starts it again.
        /// </summary>
        private Timer _timerAutoSave;
        #endregion
        #region Event Handlers

        /// <summary>
        /// Receives recorder items that recognitionToolbar1_RecordingToolClick does not handle
        /// itself, and the two finish button clicks. When no handler is set, those clicks have no
        /// effect.
        /// </summary>
        public Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.ToolClicked ToolClicked;
        /// <summary>
        /// Receives formatting toolbar clicks unless _refreshing is set. The owner is expected to
        /// act on them, for example by calling HandleRTFToolClick.
        /// </summary>
        public Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClicked RTFToolClicked;
        /// <summary>
        /// Called with true for auto-saves during startup. Its result decides whether the timer
        /// moves to the periodic interval. With no handler, OnAutoSaveNeeded returns false.
        /// </summary>
        public Func<bool, bool> AutoSaveNeeded;
        #endregion

        #region Regex Commands

        /// <summary>
        /// Words are runs of word characters or apostrophes. This pattern skips the rest of the
        /// current word and the separators after it, then captures the next word: in "e two" the
        /// group is "two".
        /// </summary>
        System.Text.RegularExpressions.Regex _nextWord = new System.Text.RegularExpressions.Regex(@"[\w']*[^\w']+([\w']+)");
        /// <summary>
        /// Used when the search starts at index 0. It captures the first word itself instead of
        /// skipping it: in "  one two" the group is "one".
        /// </summary>
        System.Text.RegularExpressions.Regex _nextWordBegOT = new System.Text.RegularExpressions.Regex(@"[^\w']*([\w']+)");
        /// <summary>
        /// Matching from the right, the trailing partial word and the separator are consumed and
        /// the word before them is captured. In "one t" the group is "one", and in "one two " the
        /// group is "two".
        /// </summary>
        System.Text.RegularExpressions.Regex _prevWord = new System.Text.RegularExpressions.Regex(@"([\w']+)[^\w']+[\w']*", System.Text.RegularExpressions.RegexOptions.RightToLeft);
        #endregion

        /// <summary>
        /// The handlers here attach to the editor built by InitializeComponent. InitUI unhooks
        /// them, rebuilds the editor and hooks them again unless in simple mode. The buttons
        /// dictionary is filled here, before any SetEnabled or SetVisible call reads it.
        /// </summary>
        public RecognitionControl()
        {
            Trace.LogEnter("RecognitionControl","RecognitionControl");
            InitializeComponent();
            dictationPropertiesElementHost.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
            customControlInitialize();

            // Used by OpenRtf for the file existence check and the read.
            _recControlHelper = ObjectFactory.GetInstance<RecognitionControlHelper>();
            recognitionToolbar.RecordingToolClick += (recognitionToolbar1_RecordingToolClick);
            recognitionToolbar.RtfToolClick += (recognitionToolbar1_RtfToolClick);
            _rtf.SelChange += (rtf_SelChange);
            _rtf.CustomKeyDown += (_rtf_CustomKeyDown);
            recognitionToolbar.FontChanged += (recognitionToolbar1_FontChanged);
            // The view model is created before the host so that the meter placed on the toolbar is
            // bound to it.
            VolumeMeterVM = new RecognitionVolumeMeterVM();
            VolumeMeterHostDescriptor volumeMeterHostDescriptor = SRControlHelper.CreateVolumeMeterHostControlForToolbar(global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor, VolumeMeterVM);
            recognitionToolbar.AttachVolumeMeterControlToToolbar(volumeMeterHostDescriptor.ContainerPanel);
            InitializeSliderControl();
            InitializeRecordingButtons();
            // Until the control sits on a FrmRecognition, FindForm does not return one and this
            // call changes nothing.
            SetStatusbarText(RecognitionState.WaitingForRecognition);

            _firstAutoSave = true;
            // The timer is only created here. StartAutoSaveAfterOpenTimer sets its interval and
            // starts it.
            _timerAutoSave = new Timer();
            _timerAutoSave.Tick += _timerAutoSaveAtStart_Tick;
        }

        /// <summary>
        /// Applies the shared style constants. Setting RTFBorderColor colours the rounded panel
        /// around the editor, which serves as its border.
        /// </summary>
        private void customControlInitialize()
        {
            Trace.LogEnter("RecognitionControl", "customControlInitialize");
            upanCommonMenuAndToolbarContainer.UseAppStyling = true;
            upanCommonMenuAndToolbarContainer.StyleLibraryName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.NEWSTYLESET;
            upanCommonMenuAndToolbarContainer.StyleSetName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.ONLREC_MENUBKGRPANEL;
            upanRTFOuterContainer.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
            RTFBorderColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultFrameBorderColor;
            lblBottomSeparator.Appearance.BorderAlpha = lblTopSeparator.Appearance.BorderAlpha = Infragistics.Win.Alpha.Opaque;
            lblBottomSeparator.Appearance.BorderColor = lblTopSeparator.Appearance.BorderColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
        }

        private void InitializeRecordingButtons()
        {
            Trace.LogEnter("RecognitionControl", "InitializeRecordingButtons");
            btnFinishAndArchive.Text = ToolbarStrings.TOOL_CAPTION_FINISH;
            toolTipManager.SetUltraToolTip(btnFinishAndArchive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo() { ToolTipTextFormatted = ToolbarStrings.BUTTON_TOOLTIP_FINISH });
            btnSendForCorrection.Text = ToolbarStrings.TOOL_CAPTION_SENDTOCORRECTION;
            // The tooltip reuses the caption with its '&' mnemonic marker removed.
            toolTipManager.SetUltraToolTip(btnSendForCorrection, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo() { ToolTipTextFormatted = ToolbarStrings.TOOL_CAPTION_SENDTOCORRECTION.Replace("&", string.Empty) });

            // Keys are enum names, matching the item.ToString() lookups in SetButtonEnabled and
            // SetButtonVisible.
            _recordingButtons = new Dictionary<string, Infragistics.Win.Misc.UltraButton>();
            _recordingButtons[RecorderToolbarItems.FinishAndArchive.ToString()] = btnFinishAndArchive;
            _recordingButtons[RecorderToolbarItems.FinishAndDraft.ToString()] = btnSendForCorrection;
        }

        /// <summary>
        /// Disposes any existing editor and builds a new one, then sets up the toolbar for simple
        /// or full mode. Call it before OpenRtf, because OpenRtf sets Locked from the mode stored
        /// here.
        /// </summary>
        public void InitUI(bool simple)
        {
            Trace.LogEnter("RecognitionControl","InitUI", "{0}", simple);
            _isSimple = simple;
            if (_rtf != null)
            {
                // The old editor is deinitialized and removed from its container before disposal,
                // so the panel never holds a disposed child.
                _rtf.Deinitialize();
                pnlRtfContainer.Controls.Remove(_rtf);

                // Errors while unhooking are ignored, so the old editor is still disposed.
                try { _rtf.SelChange -= (rtf_SelChange); }
                catch { }

                try { _rtf.CustomKeyDown -= (_rtf_CustomKeyDown); }
                catch { }

                _rtf.Dispose();
            }
            // The editor is an ActiveX wrapper. Its properties, including OcxState from the
            // resources, are set between BeginInit and EndInit, with the layout suspended until
            // all are in place.
            _rtf = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this._rtf)).BeginInit();
            this.SuspendLayout();
            _rtf.Initialize();
            pnlRtfContainer.Controls.Add(this._rtf);
            this._rtf.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rtf.Location = new System.Drawing.Point(0, 104);
            this._rtf.Name = "_rtf";
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecognitionControl));
            this._rtf.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_rtf.OcxState")));
            this._rtf.Size = new System.Drawing.Size(472, 209);
            this._rtf.TabIndex = 3;
            ((System.ComponentModel.ISupportInitialize)(this._rtf)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            // In simple mode, selection changes do not refresh the toolbar and key presses do not
            // mark the document as modified or request auto-saves.
            if (!simple)
            {
                _rtf.SelChange += (rtf_SelChange);
                _rtf.CustomKeyDown += (_rtf_CustomKeyDown);
            }
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the toolbar
                // redraws once even if a step throws.
                recognitionToolbar.BeginUpdate();
                // In simple mode the cancel button reads as Close. The icon is the same in both
                // modes.
                SetButtonText(RecorderToolbarItems.CancelEditing,
                    simple ? ToolbarStrings.TOOL_CAPTION_CLOSE : ToolbarStrings.TOOL_CAPTION_CANCEL);
                SetButtonIcon(RecorderToolbarItems.CancelEditing, simple ? ToolbarImages.Cancel_l : ToolbarImages.Cancel_l);
                // Enable states are applied for the waiting state first, and the visibility
                // changes below are applied on top of them.
                RefreshToolbarItems(RecognitionState.WaitingForRecognition);

                this.SetVisible(RecorderToolbarItems.Suspend, !simple);
                this.SetVisible(RecorderToolbarItems.FinishAndArchive, !simple);
                this.SetVisible(RecorderToolbarItems.SendForCorrection, !simple);
                this.SetVisible(RecorderToolbarItems.FinishAndDraft, !simple);
                this.SetVisible(RecorderToolbarItems.Save, !simple);
                // Redo is shown only when the editor uses its custom multi-level undo and redo.
                this.SetVisible(RTFToolbarItems.Redo, RichTextBox.UseCustomMultiLevelUndoRedo);
            }
            finally
            {
                this.recognitionToolbar.EndUpdate();
            }
        }

        /// <summary>
        /// Sets every recorder and formatting item from ToolbarHelper's table for the mode and
        /// state. RefreshToolbar(state) then overrides cut, copy, paste, merge, undo and redo using
        /// the live selection, clipboard and undo stack. Because SetEnabled also reaches the finish
        /// buttons, they follow the same table.
        /// </summary>
        internal void RefreshToolbarItems(RecognitionState actualState)
        {
            Trace.LogEnter("RecognitionControl","RefreshToolbarItems");

            foreach (RecorderToolbarItems toolId in Enum.GetValues(typeof(RecorderToolbarItems)))
            {
                SetEnabled(toolId, ToolbarHelper.IsItemEnabled(_isSimple, actualState, toolId));
            }
            foreach (RTFToolbarItems toolId in Enum.GetValues(typeof(RTFToolbarItems)))
            {
                SetEnabled(toolId, ToolbarHelper.IsOnlineToolbarItemEnabled(_isSimple, actualState, toolId));
            }
            RefreshToolbar(actualState);
        }

        internal void SetButtonText(RecorderToolbarItems item, string newValue)
        {
            Trace.LogEnter("RecognitionControl","SetButtonText", "{0}", newValue);
            recognitionToolbar.SetButtonText(item, newValue);
        }

        internal void SetButtonIcon(RecorderToolbarItems item, System.Drawing.Bitmap icon)
        {
            Trace.LogEnter("RecognitionControl","SetButtonIcon");
            recognitionToolbar.SetButtonIcon(item, icon);
        }

        public string GetButtonText(RecorderToolbarItems item)
        {
            Trace.LogEnter("RecognitionControl","GetButtonText");
            return recognitionToolbar.GetButtonText(item);
        }

        /// <summary>
        /// Disposes the editor and forces a garbage collection. The field still refers to the
        /// disposed editor afterwards.
        /// </summary>
        public void Disp()
        {
            Trace.LogEnter("RecognitionControl","Disp");
            _rtf.Dispose();
            System.GC.Collect();
        }

        /// <summary>
        /// Appends the key's name to the end of the text, for example "A" for Keys.A or "Space" for
        /// Keys.Space. It then snapshots the text and runs the normal key path as a non-formatting
        /// key, which clears _useLastPhrase.
        /// </summary>
        public void SimulateKeyDown(KeyEventArgs e)
        {
            Trace.LogEnter("RecognitionControl","SimulateKeyDown");
            this._rtf.Text += e.KeyCode.ToString();
            StoreText();
            _rtf_CustomKeyDown(this, e, false);
        }

        /// <summary>
        /// Without Ctrl, navigation, lock, function and bare modifier keys are ignored, and any
        /// other key counts as an edit. With Ctrl, only keys that RtfHotkeyManager knows matter:
        /// they refresh the toolbar, and all of them except Paste also count as an edit. An edit
        /// marks the document as modified, sets the key-down store flag and requests an auto-save.
        /// </summary>
        private void _rtf_CustomKeyDown(object sender, KeyEventArgs e, bool isFormattingShortCut)
        {
            Trace.LogEnter("RecognitionControl","_rtf_CustomKeyDown", "{0}", isFormattingShortCut);
            if (!e.Control)
            {
                // KeyData includes the modifier flags, so Shift+A (Keys.A | Keys.Shift) is not in
                // the list and counts as an edit. The combined entries cover modifier keys that
                // are reported together with their own flag.
                switch (e.KeyData)
                {
                    case Keys.ShiftKey:
                    case Keys.ControlKey:
                    case Keys.Menu:
                    case Keys.Pause:
                    case Keys.Capital:
                    case Keys.Escape:
                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                    case Keys.Insert:
                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                    case Keys.NumLock:
                    case Keys.Scroll:
                    case Keys.Shift:
                    case Keys.ShiftKey | Keys.Shift:
                    case Keys.Control:
                    case Keys.ControlKey | Keys.Control:
                    case Keys.Alt:
                    case Keys.Menu | Keys.Alt:
                    case Keys.ShiftKey | Keys.Shift | Keys.Alt:
                    case Keys.Menu | Keys.Shift | Keys.Alt:
                    case Keys.Menu | Keys.Control | Keys.Alt:
                        break;
                    default:
                        IsDocumentModified = true;
                        StoreTextIfAutoSaveNeededAtKeyDown = true;
                        OnAutoSaveNeeded(false);
                        break;
                }
            }
            else
            {
                try
                {
                    // Parsing the KeyCode name gives the key without its modifier flags. Any
                    // failure in the lookup is swallowed, so an unknown key does nothing.
                    var key = (Keys)Enum.Parse(typeof(Keys), e.KeyCode.ToString());
                    
                    RtfHotkeys hotkey = RtfHotkeyManager.GetHotkey(key);
                    if (hotkey != RtfHotkeys.None)
                        RefreshToolbar();
                    if (hotkey != RtfHotkeys.Paste && hotkey != RtfHotkeys.None)
                    {
                        IsDocumentModified = true;
                        StoreTextIfAutoSaveNeededAtKeyDown = true;
                        OnAutoSaveNeeded(false);
                    }
                }
                catch
                {
                }
            }
            // Runs for every key, so a plain key such as a letter ends voice formatting on the
            // last phrase until the next MakeChanges.
            _useLastPhrase = isFormattingShortCut;
        }
        #region Events

        #region Auto Save
        /// <summary>
        /// Returns false when no handler is attached. Only the timer uses the result.
        /// </summary>
        private bool OnAutoSaveNeeded(bool autoSaveAtStartup)
        {
            Trace.LogEnter("RecognitionControl","OnAutoSaveNeeded", "{0}", autoSaveAtStartup);
            return AutoSaveNeeded != null && AutoSaveNeeded.Invoke(autoSaveAtStartup);
        }
        #endregion
        /// <summary>
        /// Like the other toolbar handlers, it first hides the Dragon correction window. Font sets
        /// the selection's font name and FontSize sets its size from the string value; other items
        /// are ignored.
        /// </summary>
        private void recognitionToolbar1_FontChanged(RTFToolbarItems item, string value)
        {
            Trace.LogEnter("RecognitionControl","recognitionToolbar1_FontChanged", "{0}", value);
            SingletonManager.DragonWrapper.HideDragonCorrectionWindow();
            if (item == RTFToolbarItems.Font)
                _rtf.ChangeSelectionFontName(value);
            else if (item == RTFToolbarItems.FontSize)
                _rtf.ChangeSelectionFontSize(value);
        }

        /// <summary>
        /// Refreshes with storeText false, so moving the selection does not snapshot the text or
        /// request an auto-save.
        /// </summary>
        private void rtf_SelChange(object sender, EventArgs e)
        {
            Trace.LogEnter("RecognitionControl","rtf_SelChange");
            SingletonManager.DragonWrapper.HideDragonCorrectionWindow();
            _refreshing = true;
            RefreshToolbar(false);
            _refreshing = false;
        }

        /// <summary>
        /// The volume slider, the volume steps and the debug toggle are handled here. The toggle
        /// copies the item's checked state into IsDebugCopyIdxFile. Every other item goes to
        /// ToolClicked.
        /// </summary>
        private void recognitionToolbar1_RecordingToolClick(RecorderToolbarItems item)
        {
            Trace.LogEnter("RecognitionControl","recognitionToolbar1_RecordingToolClick");
            SingletonManager.DragonWrapper.HideDragonCorrectionWindow();

            if (item == RecorderToolbarItems.ShowVolumeSlideControl)
                ShowSliderCtrl(AudioClasses.enAudioType.Volume);
            else if (item == RecorderToolbarItems.IncreaseVolumeWAV)
                SetGlobalWaveVolumeSafe(true);
            else if (item == RecorderToolbarItems.DecreaseVolumeWAV)
                SetGlobalWaveVolumeSafe(false);
            else if (item == RecorderToolbarItems.ShowIdxFileCopyDebugPopup)
                IsDebugCopyIdxFile = GetChecked(RecorderToolbarItems.ShowIdxFileCopyDebugPopup);
            else if (ToolClicked != null)
                ToolClicked(item);
        }

        /// <summary>
        /// The value is forwarded unchanged. This class only applies formatting when the owner
        /// calls HandleRTFToolClick.
        /// </summary>
        private void recognitionToolbar1_RtfToolClick(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("RecognitionControl","recognitionToolbar1_RtfToolClick", "{0}", value);
            SingletonManager.DragonWrapper.HideDragonCorrectionWindow();
            if (!_refreshing && this.RTFToolClicked != null)
                this.RTFToolClicked(item, value);
        }

        private void btnFinishAndArchive_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("RecognitionControl","btnFinishAndArchive_Click");
            if (ToolClicked != null)
                ToolClicked(RecorderToolbarItems.FinishAndArchive);
        }

        /// <summary>
        /// The Send for correction button raises FinishAndDraft, the same key it is registered
        /// under in _recordingButtons.
        /// </summary>
        private void btnSendForCorrection_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("RecognitionControl","btnSendForCorrection_Click");
            if (ToolClicked != null)
                ToolClicked(RecorderToolbarItems.FinishAndDraft);
        }
        #endregion

        #region RTF Operation
        /// <returns> true: one opens for update</returns>
        public bool OpenRtf(string documentFilePath)
        {
            // Returns true only when the file exists and its text is not empty; only then is the
            // editor reset to that content. Otherwise the editor keeps what it had. The path is
            // stored either way, so SaveRtf writes there later. The final refresh snapshots the
            // loaded text and requests an auto-save.
            Trace.LogEnter("RecognitionControl","OpenRtf", "{0}", documentFilePath);
            bool isForUpdate = false;
            string text = "";

            _documentFilePath = documentFilePath;
            if (_recControlHelper.FileExists(documentFilePath))
            {
                text = _recControlHelper.ReadAllRtfText(documentFilePath);
            }
            if (!String.IsNullOrEmpty(text))
            {
                _rtf.Reset(text);
                isForUpdate = true;
            }
            _rtf.Locked = _isSimple;
            RefreshToolbar();
            return isForUpdate;
        }

        /// <summary>
        /// Removes every "[RECOGNITION_STARTS_HERE]" marker and puts the caret where the first one
        /// was. In "ab[RECOGNITION_STARTS_HERE]cd" the caret ends at 2. With no marker the caret
        /// stays where it was and the result is false.
        /// </summary>
        public bool TrySetStartPosition()
        {
            Trace.LogEnter("RecognitionControl","TrySetStartPosition");
            var replacedPosition = Replace("[RECOGNITION_STARTS_HERE]", string.Empty);
            if (replacedPosition != -1)
            {                
                _rtf.SelStart = replacedPosition;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs are applied in the dictionary's enumeration order, so a later key is also matched
        /// in text that an earlier value put in.
        /// </summary>
        public void MassReplace
            (IDictionary<string,string> replaceItems)
        {
            Trace.LogEnter("RecognitionControl","MassReplace");
            foreach (var pair in replaceItems)
            {
                Replace(pair.Key, pair.Value);
            }
        }
      
        /// <summary>
        /// Returns the index of the first replacement, or -1. For "a[X]b[X]" with "[X]" replaced by
        /// "", the first match is at 1, the search goes on from 1 in "ab[X]" and finds 2, and the
        /// result is 1.
        /// </summary>
        private int Replace(string what, string with)
        {
            Trace.LogEnter("RecognitionControl","Replace", "{0}, {1}", what, with);
            var firstIndex = -1;
            int position = 0;
            // Each pass searches on after the text just put in, so a "with" that contains "what"
            // is not replaced again. An empty "what" matches nothing.
            while (what.Length > 0 && (position = _rtf.Text.IndexOf(what, position)) != -1)
            {
                _rtf.SelStart = position;
                _rtf.SelLength = what.Length;
                _rtf.SelText = with;
                if (firstIndex == -1)
                    firstIndex = position;
                position += with.Length;
            }
            return firstIndex;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Stopped and WaitingForRecognition both show the stop text, and RecognitionStandby shows
        /// the waiting-for-recognition text. Unlisted states give an empty string. The '&amp;'
        /// mnemonic markers are stripped before display.
        /// </summary>
        internal void SetStatusbarText(RecognitionState recognitionState)
        {
            Trace.LogEnter("RecognitionControl","SetStatusbarText");
            string text;
            switch (recognitionState)
            {
                case RecognitionState.Stopped:
                    text = ToolbarStrings.AUDIO_STATE_STOP;
                    break;
                case RecognitionState.Recording:
                    text = ToolbarStrings.AUDIO_STATE_RECORDING;
                    break;
                case RecognitionState.WaitingForRecognition:
                    text = ToolbarStrings.AUDIO_STATE_STOP;
                    break;
                case RecognitionState.PlayBack:
                    text = ToolbarStrings.AUDIO_STATE_PLAYBACK;
                    break;
                case RecognitionState.FastForward:
                    text = ToolbarStrings.AUDIO_STATE_FASTFORWARD;
                    break;
                case RecognitionState.FastRewind:
                    text = ToolbarStrings.AUDIO_STATE_FASTREWIND;
                    break;
                case RecognitionState.RecognitionStandby:
                    text = ToolbarStrings.AUDIO_STATE_WAITINGFORRECOGNITION;
                    break;
                case RecognitionState.RecordStandby:
                    text = ToolbarStrings.AUDIO_STATE_RECORDSTANDBY;
                    break;
                default:
                    text = "";
                    break;
            }
            text = text.Replace("&", "");
            SetStatusbarText(text);
        }

        /// <summary>
        /// Text is shown only when the control sits on a FrmRecognition; otherwise it is dropped.
        /// </summary>
        public void SetStatusbarText(string text)
        {
            Trace.LogEnter("RecognitionControl","SetStatusbarText", "{0}", text);
            if (this.FindForm() is FrmRecognition)
            {
                ((FrmRecognition)this.FindForm()).SetStatusbarText(text);
            }
        }

        /// <summary>
        /// Returns an empty string when the control is not on a FrmRecognition.
        /// </summary>
        public string GetStatusbarText()
        {
            Trace.LogEnter("RecognitionControl","GetStatusbarText");
            FrmRecognition form = this.FindForm() as FrmRecognition;
            if (form != null)
            {
                return form.GetStatusbarText();
            }
            return "";
        }

        public void ClickOnTheToolbar(string key)
        {
            Trace.LogEnter("RecognitionControl","ClickOnTheToolbar", "{0}", key);
            recognitionToolbar.ClickOnAToolbarItem(key);
        }

        /// <summary>
        /// Accepts a boxed value of either toolbar enum. None and values of any other type are
        /// ignored.
        /// </summary>
        public void SetChecked(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetChecked", "{0}", value);
            if (item is RecorderToolbarItems)
            {
                RecorderToolbarItems tID = RecorderToolbarItems.None;

                tID = (RecorderToolbarItems)item;
                if (tID != RecorderToolbarItems.None)
                {
                    recognitionToolbar.SetChecked(tID, value);
                    return;
                }
            }
            else
            {
                if (item is RTFToolbarItems)
                {
                    RTFToolbarItems tID = RTFToolbarItems.None;


                    tID = (RTFToolbarItems)item;
                    if (tID != RTFToolbarItems.None)
                    {
                        recognitionToolbar.SetChecked(tID, value);
                        return;
                    }
                }
            }
        }

        public bool GetChecked(object item)
        {
            Trace.LogEnter("RecognitionControl","GetChecked");
            return recognitionToolbar.GetChecked(item);

        }

        /// <summary>
        /// Passes the item's name, not the item, to the toolbar.
        /// </summary>
        public bool GetVisible(object item)
        {
            Trace.LogEnter("RecognitionControl","GetVisible");
            return recognitionToolbar.GetVisible(item.ToString());
        }

        public virtual void SetEnabled(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetEnabled", "{0}", value);
            recognitionToolbar.SetEnable(item, value);
            // Needed to disable the buttons from the RecordingControl
            SetButtonEnabled(item, value);
        }

        /// <summary>
        /// The lookup is by name only, so any item whose ToString equals one of the two keys
        /// enables or disables that button.
        /// </summary>
        private void SetButtonEnabled(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetButtonEnabled", "{0}", value);
            if (_recordingButtons.ContainsKey(item.ToString()))
                _recordingButtons[item.ToString()].Enabled = value;
        }

        public bool GetEnabled(object item)
        {
            Trace.LogEnter("RecognitionControl","GetEnabled");
            return recognitionToolbar.GetEnabled(item);
        }

        public void SetVisible(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetVisible", "{0}", value);
            recognitionToolbar.SetVisible(item, value);
            // Needed to hide the buttons from the RecordingControl
            SetButtonVisible(item, value);
        }

        /// <summary>
        /// Passed straight to the toolbar. Unlike SetEnabled and SetVisible, it does not reach the
        /// finish buttons.
        /// </summary>
        public void SetActive(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetActive", "{0}", value);
            recognitionToolbar.SetActive(item, value);
        }

        private void SetButtonVisible(object item, bool value)
        {
            Trace.LogEnter("RecognitionControl","SetButtonVisible", "{0}", value);
            if (_recordingButtons.ContainsKey(item.ToString()))
                _recordingButtons[item.ToString()].Visible = value;
        }

        public void StoreText()
        {
            Trace.LogEnter("RecognitionControl","StoreText");
            StoreText(false);
        }

        /// <summary>
        /// When reading the editor throws, the error is swallowed and the previous snapshots stay.
        /// The auto-save request is still made when asked for, with whatever snapshot exists.
        /// </summary>
        public void StoreText(bool autoSaveNeeded)
        {
            Trace.LogEnter("RecognitionControl","StoreText", "{0}", autoSaveNeeded);
            if (_rtf != null)
            {
                try
                {
                    _storedRTFText = _rtf.TextRTF;
                    _storedText = _rtf.Text;
                }
                catch (Exception exc)
                {
                    exc.ToString();
                }
            }
            if (autoSaveNeeded)
                OnAutoSaveNeeded(false);
        }

        /// <summary>
        /// Reports the whole document as changed every time: Start is 0 and NumChars is -1. When
        /// the editor is empty, Text is the stored snapshot, while VisibleNumChars still uses the
        /// live length, 0 in that case.
        /// </summary>
        public void GetChanges(GetChangesInformation getChangesInfo)
        {
            Trace.LogEnter("RecognitionControl","GetChanges");
            getChangesInfo.HaveChanges = true;
            getChangesInfo.Start = 0;
            getChangesInfo.NumChars = -1;
            getChangesInfo.Text = (_rtf.Text == "" ? _storedText : _rtf.Text);
            getChangesInfo.SelStart = this._rtf.SelStart;
            getChangesInfo.SelNumChars = this._rtf.SelLength;
            getChangesInfo.VisibleStart = 0;
            getChangesInfo.VisibleNumChars = this._rtf.Text.Length;
        }

        /// <summary>
        /// Pushes an undo entry, replaces NumChars characters at Start with Text, then sets the
        /// selection the caller asks for. Inserting "hello" at 5 with SelStart 10 leaves the caret
        /// after it, and records 5 and "hello" as the last phrase. An empty Text leaves the
        /// previous phrase recorded, but _useLastPhrase is still set.
        /// </summary>
        public void MakeChanges(ref int Start, ref int NumChars, ref string Text, ref int SelStart, ref int SelNumChars)
        {
            Trace.LogEnter("RecognitionControl","MakeChanges", "{0}, {1}, {2}, {3}, {4}", Start, NumChars, Text, SelStart, SelNumChars);
            _rtf.AddToUndoStack();

            _rtf.SelStart = Start;
            _rtf.SelLength = NumChars;
            _rtf.SelText = Text;
            _rtf.SelStart = SelStart;
            _rtf.SelLength = SelNumChars;
            if (Text!=null && Text.Length > 0)
            {
                _LastStart = Start;
                _LastNumChars = NumChars;
                _LastText = Text;
                _LastSelStart = SelStart;
                _LastSelNumChars = SelNumChars;
            }
            _useLastPhrase = true;
        }

        /// <summary>
        /// Runs on the UI thread and capitalises one character. With a selection, it capitalises
        /// the selection's first character. If the character before the caret is not a letter or
        /// digit, it capitalises the character at the caret. Otherwise it capitalises the start of
        /// the word at or before the caret.
        /// </summary>
        public void Cap()
        {
            Trace.LogEnter("RecognitionControl","Cap");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(Cap));
                return;
            }
            // Empty text returns before an undo entry is pushed.
            if (string.IsNullOrEmpty(_rtf.Text))
                return;
            _rtf.AddToUndoStack();
            // let's cap!
            string text = _rtf.SelText;
            int pos = _rtf.SelStart;

            if (_rtf.SelLength > 0)
            {
                // Setting SelLength to 1 while SelStart is unchanged narrows the selection to its
                // first character, which is then replaced by its upper-case form.
                string newText = text.Substring(0, 1);
                newText = newText.ToUpperInvariant();
                _rtf.SelLength = 1;
                _rtf.SelText = newText;
                return;
            }

            if (_rtf.SelStart > 0 &&
                !char.IsLetterOrDigit(_rtf.Text[_rtf.SelStart - 1]))
            {
                _rtf.SelLength = 1;
                _rtf.SelText = _rtf.SelText.ToUpperInvariant();
                return;
            }

            // Scans back from the caret to the first non-alphanumeric character, or to index 0.
            // The next character is capitalised, or index 0 itself when it is a letter or digit.
            // Example: in "ab cd" with the caret at 4, the scan stops at the space at 2 and
            // capitalises index 3.
            for (int i = _rtf.SelStart; i > -1; i--)
            {
                // A caret at the end of the text is moved onto the last character so that indexing
                // stays in range.
                if (_rtf.Text.Length == i)
                    i--;
                if (char.IsLetterOrDigit(_rtf.Text[i]) && i != 0)
                    continue;
                // When the caret sits on a separator, as in "ab| cd", the caret index itself is
                // skipped and the scan goes on into "ab". It stops at index 0 and capitalises 'a'.
                if (pos == i && i > 0)
                    continue;
                

                _rtf.SelStart = i == 0 && char.IsLetterOrDigit(_rtf.Text[0]) ? 0 : i + 1;
                _rtf.SelLength = 1;
                _rtf.SelText = _rtf.SelText.ToUpperInvariant();
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread and deletes every space and tab in the selection, one character at
        /// a time. The local copy is cut in step with the editor, so pos + spaceIndex stays an
        /// editor offset. With "a b c" selected at 3, it deletes offset 4 and then offset 5,
        /// leaving "abc".
        /// </summary>
        public void Merge()
        {
            Trace.LogEnter("RecognitionControl","Merge");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(Merge));
                return;
            }
            _rtf.AddToUndoStack();
            int pos = _rtf.SelStart;
            string text = _rtf.SelText;
            if (string.IsNullOrEmpty(text))
                return;
            int spaceIndex = text.IndexOfAny(new char[] { ' ', '\t' });
            while (spaceIndex != -1)
            {
                _rtf.SelStart = pos + spaceIndex;
                _rtf.SelLength = 1;
                _rtf.SelText = "";
                text = text.Substring(0, spaceIndex) + text.Substring(spaceIndex + 1);
                spaceIndex = text.IndexOfAny(new char[] { ' ', '\t' });
            }
        }

        /// <summary>
        /// Marshals to the UI thread before giving the editor focus.
        /// </summary>
        internal void SetCursorToRTF()
        {
            Trace.LogEnter("RecognitionControl","SetCursorToRTF");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(SetCursorToRTF));
                return;
            }
            _rtf.Focus();
        }

        /// <summary>
        /// Home and End move only the caret. They neither marshal nor focus.
        /// </summary>
        public void Home()
        {
            Trace.LogEnter("RecognitionControl","Home");
            _rtf.SelStart = 0;
        }

        public void End()
        {
            Trace.LogEnter("RecognitionControl","End");
            _rtf.SelStart = _rtf.Text.Length;
        }

        /// <summary>
        /// Runs on the UI thread and selects the word after the current selection, or puts the
        /// caret at the end when there is none. The start moves back one character so the pattern
        /// can consume the rest of the current word. With "one" selected in "one two", the search
        /// runs on "e two" and selects "two" at 4.
        /// </summary>
        public void MarkNextWord()
        {
            Trace.LogEnter("RecognitionControl","MarkNextWord");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(MarkNextWord));
                return;
            }
            int pos = _rtf.SelStart + _rtf.SelLength;

            bool atBegin = pos == 0;
            if (!atBegin)
                pos--;

            // A position at or past the end gives an empty search text, so there is no match and
            // the caret goes to the end.
            string text = (pos < _rtf.Text.Length) ? _rtf.Text.Substring(pos) : "";
            Regex regex = atBegin ? _nextWordBegOT : _nextWord;
            Match m = regex.Match(text);
            if (m.Success)
            {
                Group g = m.Groups[1];
                _rtf.SelStart = g.Index + pos;
                _rtf.SelLength = g.Value.Length;
            }
            else
            {
                _rtf.SelStart = _rtf.Text.Length;
                _rtf.SelLength = 0;
            }
            _rtf.Focus();
        }

        /// <summary>
        /// Runs on the UI thread and selects the word before the caret, or moves the caret to 0
        /// when there is none. The search text runs up to and including the caret character. In
        /// "one two" with the caret at 4, "one t" selects "one". With the caret at 7, the text is
        /// padded to "one two " and "two" is selected.
        /// </summary>
        public void MarkPreviousWord()
        {
            Trace.LogEnter("RecognitionControl","MarkPreviousWord");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(MarkPreviousWord));
                return;
            }
            int pos = _rtf.SelStart + 1;

            string text = _rtf.Text.Length < pos ? _rtf.Text + " " : _rtf.Text.Substring(0, pos);
            Match m = _prevWord.Match(text);
            if (m.Success)
            {
                Group g = m.Groups[1];
                _rtf.SelStart = g.Index;
                _rtf.SelLength = g.Value.Length;
            }
            else
            {
                _rtf.SelStart = 0;
                _rtf.SelLength = 0;
            }
            _rtf.Focus();

        }
        /// <summary>
        /// Marshals both arguments to the UI thread and skips the assignment when the range is
        /// already selected.
        /// </summary>
        public void SelectWord(int start, int numChars)
        {
            Trace.LogEnter("RecognitionControl","SelectWord", "{0}, {1}", start, numChars);
            if (InvokeRequired)
            {
                Invoke(new TemplatedVoidTwoParamsDelegate<int, int>(SelectWord), new object[] { start, numChars });
                return;
            }
            if (_rtf.SelStart == start && _rtf.SelLength == numChars)
                return;
            _rtf.SelStart = start;
            _rtf.SelLength = numChars;
        }

        /// <summary>
        /// Writes the RTF snapshot, not the live editor, so StoreText must have run for the latest
        /// content to be saved. It writes path + ".fresh", then deletes the original and moves the
        /// new file into place. If the write fails, the temporary file is deleted and the error is
        /// logged and rethrown. File.Delete does nothing when the original is absent, so a first
        /// save works.
        /// </summary>
        internal void SaveRtf()
        {
            Trace.LogEnter("RecognitionControl","SaveRtf");
            try
            {
                string recFile = _documentFilePath + ".fresh";

                try
                {
                    File.WriteAllText(recFile, _storedRTFText);
                }
                catch (Exception exc)
                {
                    Trace.LogError(exc);
                    File.Delete(recFile);
                    throw exc;
                }
                File.Delete(_documentFilePath);
                File.Move(recFile, _documentFilePath);
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                throw;
            }
        }
        /// <summary>
        /// The host is focused first and the editor second, so the editor ends up with focus.
        /// </summary>
        internal void SetFocus()
        {
            Trace.LogEnter("RecognitionControl","SetFocus");
            this.dictationPropertiesElementHost.Focus();
            this._rtf.Focus();
        }

        /// <summary>
        /// Assumes the form is a FrmBase that is also a FrmCoreBase.
        /// </summary>
        internal void ShowHelp()
        {
            Trace.LogEnter("RecognitionControl","ShowHelp");
            ((FrmCoreBase)(this.FindForm() as FrmBase)).ShowHelp();
        }

        /// <summary>
        /// Clears only the live editor. The snapshots keep the old text until the next StoreText.
        /// </summary>
        public void Clear()
        {
            Trace.LogEnter("RecognitionControl","Clear");
            this._rtf.Text = string.Empty;
        }

        /// <summary>
        /// Moves SelStart to where the selection ended: SelStart 4 with SelLen 3 becomes 7. Returns
        /// false if the editor throws.
        /// </summary>
        public bool SetCursorToSelectionEnd()
        {
            Trace.LogEnter("RecognitionControl","SetCursorToSelectionEnd");
            try
            {
                SelStart += SelLen;
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Private Methods

        #region Volume

        /// <summary>
        /// When the requested type differs from the current one, sets the range, picture and
        /// caption; Volume also shows the balance and reads the device volume. For the same type
        /// only Volume re-reads the volume. In this class only Volume is requested.
        /// </summary>
        private void ShowSliderCtrl(AudioClasses.enAudioType enType)
        {
            Trace.LogEnter("RecognitionControl","ShowSliderCtrl", "{0}", enType);
            if (m_sliderControl == null) return;

            if (enType != m_sliderControl.Type)
            {
                m_sliderControl.Type = enType;

                switch (enType)
                {
                    case AudioClasses.enAudioType.Speed:
                        m_sliderControl.Minimum = MIN_SPEED;
                        m_sliderControl.Maximum = MAX_SPEED;
                        
                        m_sliderControl.Picture = Resources.Images.slider_speed;
                        m_sliderControl.SliderText =  ToolbarStrings.SPEED.Replace("&", "");
                        m_sliderControl.ShowBalance = false;
                        break;

                    case AudioClasses.enAudioType.Tone:
                        m_sliderControl.Minimum = MIN_TONE;
                        m_sliderControl.Maximum = MAX_TONE;

                        m_sliderControl.Picture = Resources.Images.slider_tone;
                        m_sliderControl.SliderText = ToolbarStrings.TONE.Replace("&", "");
                        m_sliderControl.ShowBalance = false;
                        break;

                    case AudioClasses.enAudioType.Volume:
                        m_sliderControl.Minimum = MIN_VOLUME;
                        m_sliderControl.Maximum = MAX_VOLUME;
                        this.getGlobalWaveVolumeSafe();

                        m_sliderControl.Picture = Resources.Images.slider_volume;

                        m_sliderControl.SliderText = ToolbarStrings.VOLUME.Replace("&", "");
                        m_sliderControl.ShowBalance = true;
                        m_sliderControl.BalanceText = ToolbarStrings.BALANCE;
                        break;

                }
            }
            else
            {
                switch (enType)
                {
                    case AudioClasses.enAudioType.Volume:
                        getGlobalWaveVolumeSafe();
                        break;

                    case AudioClasses.enAudioType.Tone:
                        break;

                    case AudioClasses.enAudioType.Speed:
                        break;
                }
            }


            try
            {
                // Places the slider above the pointer, unless that would go past the top of the
                // screen. With the pointer at Y 50 and a height of 120, Top is 50.
                m_sliderControl.Top = (System.Windows.Forms.Control.MousePosition.Y - m_sliderControl.Height < 0) ? System.Windows.Forms.Control.MousePosition.Y : System.Windows.Forms.Control.MousePosition.Y - m_sliderControl.Height;
                m_sliderControl.Left = System.Windows.Forms.Control.MousePosition.X;

                // Copies the form's TopMost setting so the slider is not hidden behind a top-most
                // form.
                m_sliderControl.TopMost = this.FindForm().TopMost;
                m_sliderControl.Show();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Builds the slider once, as a hidden volume slider outside the taskbar. Every value
        /// change is written to the playback device. If construction throws, the field can stay
        /// null, which ShowSliderCtrl checks.
        /// </summary>
        private void InitializeSliderControl()
        {
            Trace.LogEnter("RecognitionControl","InitializeSliderControl");
            try
            {
                m_sliderControl = new AudioClasses.SliderControl();
                m_sliderControl.Type = AudioClasses.enAudioType.Volume;
                getGlobalWaveVolumeSafe();

                m_sliderControl.Minimum = MIN_VOLUME;
                m_sliderControl.Maximum = MAX_VOLUME;

                m_sliderControl.Picture = Resources.Images.slider_volume;

                m_sliderControl.SliderText = ToolbarStrings.VOLUME.Replace("&", "");
                m_sliderControl.ShowBalance = false;
                m_sliderControl.BalanceText = ToolbarStrings.BALANCE;
                m_sliderControl.ShowInTaskbar = false;
                m_sliderControl.Hide();
                m_sliderControl.SliderValueChanged += (SliderValueChanged);
            }
            catch (Exception ex)
            {
                
                Trace.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Failures to read the device volume are logged, and the slider keeps its value.
        /// </summary>
        private void getGlobalWaveVolumeSafe()
        {
            Trace.LogEnter("RecognitionControl","getGlobalWaveVolumeSafe");
            try
            {
                m_sliderControl.Value = SingletonManager.DragonWrapper.SmAudio.DefaultPlaybackDeviceVolume;
            }
            catch (Exception exc)
            {
                Trace.LogError(exc);
            }
        }

        /// <summary>
        /// Clamps the stepped value to 0 through 100. From 5, a decrease gives max(-5, 0) = 0.
        /// Errors from the audio device are logged and not thrown.
        /// </summary>
        internal void SetGlobalWaveVolumeSafe(bool increase)
        {
            Trace.LogEnter("RecognitionControl","SetGlobalWaveVolumeSafe", "{0}", increase);
            try
            {
                int vol = SingletonManager.DragonWrapper.SmAudio.DefaultPlaybackDeviceVolume;
                vol = increase ?
                      Math.Min(vol + CONTROLS_INTERVAL, MAX_VOLUME) : Math.Max(vol - CONTROLS_INTERVAL, MIN_VOLUME);
                SingletonManager.DragonWrapper.SmAudio.DefaultPlaybackDeviceVolume = vol;
            }
            catch (Exception exc)
            {
                Trace.LogError(exc);
            }
        }

        /// <summary>
        /// Writes the value as the playback volume whatever the slider type.
        /// </summary>
        private void SliderValueChanged(int value, AudioClasses.enAudioType type)
        {
            Trace.LogEnter("RecognitionControl","SliderValueChanged", "{0}, {1}", value, type);
            SingletonManager.DragonWrapper.SmAudio.DefaultPlaybackDeviceVolume = value;
        }

        #endregion


        /// <summary>
        /// All four items get the same inputs: editing is off in simple mode or when read-only,
        /// whether a selection exists, and whether the clipboard holds an image, RTF or text.
        /// ToolbarHelper decides for each item.
        /// </summary>
        private void RefreshCutCopyPasteMerge(RecognitionState actualState)
        {
            Trace.LogEnter("RecognitionControl","RefreshCutCopyPasteMerge");
            recognitionToolbar.SetEnable(RTFToolbarItems.Cut,
                ToolbarHelper.IsCutCopyPasteMergeEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Cut, (_rtf.SelLength > 0),
                    System.Windows.Forms.Clipboard.ContainsImage() || System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Rtf) || System.Windows.Forms.Clipboard.ContainsText()));
            recognitionToolbar.SetEnable(RTFToolbarItems.Copy,
                 ToolbarHelper.IsCutCopyPasteMergeEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Copy, (_rtf.SelLength > 0),
                    System.Windows.Forms.Clipboard.ContainsImage() || System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Rtf) || System.Windows.Forms.Clipboard.ContainsText()));
            recognitionToolbar.SetEnable(RTFToolbarItems.Paste,
                 ToolbarHelper.IsCutCopyPasteMergeEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Paste, (_rtf.SelLength > 0),
                    System.Windows.Forms.Clipboard.ContainsImage() || System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Rtf) || System.Windows.Forms.Clipboard.ContainsText()));
            // Always. If not selectionExist -> it will end without changing the text
            recognitionToolbar.SetEnable(RTFToolbarItems.Merge,
                 ToolbarHelper.IsCutCopyPasteMergeEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Merge, (_rtf.SelLength > 0),
                    System.Windows.Forms.Clipboard.ContainsImage() || System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Rtf) || System.Windows.Forms.Clipboard.ContainsText()));
        }

        /// <summary>
        /// Undo and Redo are both decided from the editor's current CanUndo and CanRedo, with
        /// editing off in simple or read-only mode.
        /// </summary>
        private void RefreshUndoRedo(RecognitionState actualState)
        {
            Trace.LogEnter("RecognitionControl","RefreshUndoRedo");
            recognitionToolbar.SetEnable(RTFToolbarItems.Undo,
                ToolbarHelper.IsUndoRedoEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Undo, _rtf.CanUndo, _rtf.CanRedo));
            recognitionToolbar.SetEnable(RTFToolbarItems.Redo,
                ToolbarHelper.IsUndoRedoEnabled(_isSimple || _rtf.IsReadOnly, actualState, RTFToolbarItems.Redo, _rtf.CanUndo, _rtf.CanRedo));
        }


        private void RefreshToolbar(RecognitionState actualState)
        {
            Trace.LogEnter("RecognitionControl","RefreshToolbar");
            RefreshCutCopyPasteMerge(actualState);
            RefreshUndoRedo(actualState);
        }

        /// <summary>
        /// Same as RefreshToolbar(true): it also snapshots the text and requests an auto-save.
        /// </summary>
        private void RefreshToolbar()
        {
            Trace.LogEnter("RecognitionControl","RefreshToolbar");
            RefreshToolbar(true);
        }

        /// <summary>
        /// Copies the selection's font name, size, styles and alignment into the toolbar, then
        /// recomputes the enable states from the recognizer's current state. Each read sits in its
        /// own try, so a failing one leaves that button unchanged and the rest still update. The
        /// snapshot and auto-save request come after EndUpdate.
        /// </summary>
        private void RefreshToolbar(bool storeText)
        {
            Trace.LogEnter("RecognitionControl","RefreshToolbar", "{0}", storeText);
            try
            {
                recognitionToolbar.BeginUpdate();

                recognitionToolbar.SetFont(RTFToolbarItems.Font, _rtf.SelFontName.ToString());
                recognitionToolbar.SetFont(RTFToolbarItems.FontSize, _rtf.SelFontSize.ToString());

                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.Bold, (bool)_rtf.SelBold);
                }
                catch
                {
                }
                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.Italic, (bool)_rtf.SelItalic);
                }
                catch
                {
                }

                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.Underline, (bool)_rtf.SelUnderline);
                }
                catch
                {
                }

                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.StrikeThrough, (bool)_rtf.SelStrikeThru);
                }
                catch
                {
                }
                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.Bullets, (bool)_rtf.SelBullet);
                }
                catch
                {
                }

                try
                {
                    // Alignment codes are compared as text: "0" is left, "1" is right and "2" is
                    // center.
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignLeft, _rtf.SelAlignment.ToString() == "0");
                }
                catch
                {
                }
                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignRight, _rtf.SelAlignment.ToString() == "1");
                }
                catch
                {
                }
                try
                {
                    recognitionToolbar.SetChecked(RTFToolbarItems.Center, _rtf.SelAlignment.ToString() == "2");
                }
                catch
                {
                }
                try
                {
                    recognitionToolbar.SetChecked(RecorderToolbarItems.ShowIdxFileCopyDebugPopup, IsDebugCopyIdxFile);
                }
                catch
                {
                }

                // The state is read from the shared recognizer model, not passed in, so this
                // overload works with no state at hand.
                RecognitionState actual = ((RecognizerModel)OnlineRecognizerModel.I).RecognitionState;
                RefreshToolbar(actual);
            }
            finally
            {
                recognitionToolbar.EndUpdate();
            }
            if (storeText)
                StoreText(true);
        }
        #endregion

        #region RTF
        /// <summary>
        /// Clears _useLastPhrase, so toolbar formatting acts on the real selection and not on the
        /// last phrase. Cut, paste, undo, redo and the style changes mark the document as modified;
        /// Copy, Capping and Merge do not. Every item ends with a full refresh that snapshots the
        /// text and requests an auto-save.
        /// </summary>
        internal void HandleRTFToolClick(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("RecognitionControl","HandleRTFToolClick", "{0}", value);
            _useLastPhrase = false;

            switch (item)
            {
                case RTFToolbarItems.Capping:
                    Cap();
                    break;
                case RTFToolbarItems.Merge:
                    Merge();
                    break;
                case RTFToolbarItems.Cut:
                    _rtf.Cut();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Copy:
                    _rtf.Copy();
                    break;
                case RTFToolbarItems.Paste:
                    _rtf.Paste();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Undo:
                    _rtf.Undo();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Redo:
                    _rtf.Redo();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Bold:
                    _rtf.ChangeSelectionBold();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Italic:
                    _rtf.ChangeSelectionItalic();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Underline:
                    _rtf.ChangeSelectionUnderline();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.StrikeThrough:
                    _rtf.ChangeSelectionStrikeout();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.AlignLeft:
                    _rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfLeft);
                    // The alignment buttons act as a group: choosing one unchecks the other two at
                    // once, without waiting for a refresh.
                    recognitionToolbar.SetChecked(RTFToolbarItems.Center, false);
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignRight, false);
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Center:
                    _rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfCenter);
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignLeft, false);
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignRight, false);
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.AlignRight:
                    _rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfRight);
                    recognitionToolbar.SetChecked(RTFToolbarItems.AlignLeft, false);
                    recognitionToolbar.SetChecked(RTFToolbarItems.Center, false);
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.Bullets:
                    _rtf.ChangeSelectionBullet();
                    this.IsDocumentModified = true;
                    break;
                case RTFToolbarItems.CloseRTFWindow:
                case RTFToolbarItems.DictationProperties:
                    break;
            }
            RefreshToolbar(true);
        }
        #endregion

        #region Voice Commands
        /// <summary>
        /// Passes the hotkey settings to the toolbar.
        /// </summary>
        public void ApplyHotkeys(Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems.HotkeyItem[] hotkeys)
        {
            Trace.LogEnter("RecognitionControl","ApplyHotkeys");           
            this.recognitionToolbar.ApplyHotkeys(hotkeys);
        }

        internal void HandleVoiceCommand(VoiceCommand commandID)
        {
            Trace.LogEnter("RecognitionControl","HandleVoiceCommand");
            // With no selection, a voice formatting command acts on the last dictated phrase from
            // MakeChanges, not on the caret. _useLastPhrase is cleared by toolbar formatting and
            // by keys that are not formatting shortcuts.
            // Before any phrase is dictated there is none, and the command acts on the caret.
            bool isLastPhrase = _useLastPhrase && SelLen == 0 && _LastText != null;
            if (isLastPhrase)
            {
                SelStart = _LastStart;
                // The phrase is selected by the length of its text, not by NumChars, because
                // NumChars was the length it replaced.
                SelLen = _LastText.Length;
            }

            // Only the six bold, italic and underline commands change the text. Any other command
            // still refreshes the toolbar and stores the text.
            switch (commandID)
            {
                case VoiceCommand.MakeBold:
                    _rtf.MakeSelectionBolded(true);
                    this.IsDocumentModified = true;
                    break;
                case VoiceCommand.MakeRemoveBold:
                    _rtf.MakeSelectionBolded(false);
                    this.IsDocumentModified = true;
                    break;
                case VoiceCommand.MakeItalic:
                    _rtf.MakeSelectionItalicized(true);
                    this.IsDocumentModified = true;
                    break;
                case VoiceCommand.MakeRemoveItalic:
                    _rtf.MakeSelectionItalicized(false);
                    this.IsDocumentModified = true;
                    break;
                case VoiceCommand.MakeUnderline:
                    _rtf.MakeSelectionUnderlined(true);
                    this.IsDocumentModified = true;
                    break;
                case VoiceCommand.MakeRemoveUnderline:
                    _rtf.MakeSelectionUnderlined(false);
                    this.IsDocumentModified = true;
                    break;
            }
            if (isLastPhrase)
            {
                // Puts the selection back where MakeChanges left it, and keeps the flag set so
                // that a following command applies to the same phrase.
                SelStart = _LastSelStart;
                SelLen = _LastSelNumChars;
                 _useLastPhrase = true;
            }
            RefreshToolbar(true);
        }

        #endregion
        /// <summary>
        /// Binds the WPF dictation properties panel to the given view model.
        /// </summary>
        public void SetDictationPropertiesPanelVM(DictationPropertiesVM dictationPropertiesVM)
        {
            Trace.LogEnter("RecognitionControl","SetDictationPropertiesPanelVM");
            this.dictationPropertiesPanel.DataContext = dictationPropertiesVM;
        }

        internal void UncheckDictPropToolbarButton()
        {
            Trace.LogEnter("RecognitionControl","UncheckDictPropToolbarButton");
            this.recognitionToolbar.UncheckDictPropToolbarButton();
        }

        /// <summary>
        /// Both arguments are in seconds. With 30 and 300, the first tick comes after 30000 ms and,
        /// once an auto-save succeeds, every 300000 ms after that. The interval must be at least 1
        /// ms, or the Windows Forms timer throws.
        /// </summary>
        internal void StartAutoSaveAfterOpenTimer(int intervalSecondsAtStart, int intervalSecondsPeriod)
        {
            Trace.LogEnter("RecognitionControl","StartAutoSaveAfterOpenTimer", "{0}, {1}", intervalSecondsAtStart, intervalSecondsPeriod);
            _autoSaveInterval = intervalSecondsPeriod;
            _timerAutoSave.Interval = intervalSecondsAtStart * 1000;
            _timerAutoSave.Start();
        }

        internal void _timerAutoSaveAtStart_Tick(object sender, EventArgs e)
        {
            Trace.LogEnter("RecognitionControl","_timerAutoSaveAtStart_Tick");
            // Stopping first keeps the tick from firing again while the auto-save handler runs.
            // After disposal the timer is not restarted.
            _timerAutoSave.Stop();
            if (!this.IsDisposed && !this.Disposing)
            {
                // While the handler returns false, the startup interval and the startup flag stay,
                // so the next tick tries again.
                if (OnAutoSaveNeeded(_firstAutoSave))
                {
                    _firstAutoSave = false;
                    // The period is given in seconds, like the startup interval.
                    _timerAutoSave.Interval = _autoSaveInterval * 1000;
                }
                _timerAutoSave.Start();
            }
        }

        #region System.Windows.Forms.Control Override
        /// <summary>
        /// Hides the base Focus, so it runs only when called through this type. It moves focus away
        /// from the toolbar's menu bar first.
        /// </summary>
        public new bool Focus()
        {
            Trace.LogEnter("RecognitionControl","Focus");
            this.recognitionToolbar.RemoveFocusFromMenuBar();
            return base.Focus();
        }
        #endregion

        /// <summary>
        /// Null when the parent form does not implement IWindow.
        /// </summary>
        public IWindow ParentWindow
        {
            get { return this.ParentForm as IWindow; }
        }

        /// <summary>
        /// Reads and writes the container panel's back colour. It repaints only when the value
        /// changes, and errors are swallowed.
        /// </summary>
        public Color RTFBorderColor
        {
            get { return this.pnlRtfContainer.BackColor; }
            set
            {
                try
                {
                    if (this.pnlRtfContainer.BackColor != value)
                    {
                        this.pnlRtfContainer.BackColor = value;
                        this.pnlRtfContainer.Invalidate();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Errors from the editor when setting the colour are swallowed.
        /// </summary>
        public Color RTFBackgroundColor
        {
            get { return this._rtf.BackColor; }
            set
            {
                try { this._rtf.BackColor = value; }
                catch { }
            }
        }
        #region Properties
        internal bool IsDocumentModified
        {
            get { return _isDocumentModified; }
            set { _isDocumentModified = value; }
        }

        /// <summary>
        /// Hides Control.Text with a read-only view of the editor's live plain text.
        /// </summary>
        public string Text { get { return this._rtf.Text; } }

        /// <summary>
        /// The getter returns the snapshot, not the live editor. The setter writes both, so they
        /// agree until the next edit.
        /// </summary>
        public string RTFText
        {
            get
            {
                return this._storedRTFText;
            }
            set
            {
                this._rtf.TextRTF = value;
                this._storedRTFText = value;
            }
        }

        /// <summary>
        /// Returns the snapshot from the last StoreText, which can differ from Text.
        /// </summary>
        public string PlainText
        {
            get
            {
                return this._storedText;
            }
        }

        public int SelStart
        {
            get { return _rtf.SelStart; }
            set { _rtf.SelStart = value; }
        }

        public int SelLen
        {
            get { return _rtf.SelLength; }
            set { _rtf.SelLength = value; }
        }

        public string SelText
        {
            get { return _rtf.SelText; }
            set { _rtf.SelText = value; }
        }

        /// <summary>
        /// Looks only at SelStart, so a selection that begins at the end also counts.
        /// </summary>
        public bool IsPositionAtTheEnd
        {
            get { return (this._rtf.SelStart == this._rtf.Text.Length); }
        }

        /// <summary>
        /// Same as SelStart. Setting it moves the caret.
        /// </summary>
        public int CursorPosition
        {
            get { return this._rtf.SelStart; }
            set { this._rtf.SelStart = value; }
        }

        public bool IsReadOnly
        {
            get { return this._rtf.IsReadOnly; }
            set { this._rtf.IsReadOnly = value; }
        }

        public bool CanUndo { get { return this._rtf.CanUndo; } }

        /// <summary>
        /// Set by the debug toolbar toggle and shown back on that toggle by RefreshToolbar(bool).
        /// </summary>
        public bool IsDebugCopyIdxFile
        {
            get { return _isDebugCopyIdxFile; }
            set { _isDebugCopyIdxFile = value; }
        }
        public string DocumentFilePath
        {
            get { return _documentFilePath; }
        }

        private System.ComponentModel.IContainer components;
        private Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar.RecognitionToolbar recognitionToolbar;
        private System.Windows.Forms.Integration.ElementHost dictationPropertiesElementHost;
        private SpExec.Controls.Wpf.Common.Controls.DictationPropertiesPanelControl dictationPropertiesPanel;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.RoundedPanel pnlRtfContainer;
        /// <summary>
        /// Replaced by InitUI each time it runs.
        /// </summary>
        private RichTextBox _rtf;
        private Infragistics.Win.Misc.UltraPanel upanCommonMenuAndToolbarContainer;
        private Infragistics.Win.Misc.UltraPanel upanMenu;
        private Infragistics.Win.Misc.UltraPanel panFinishAndSaveAsDraft;
        private Infragistics.Win.Misc.UltraButton btnFinishAndArchive;
        private Infragistics.Win.Misc.UltraButton btnSendForCorrection;
        private System.Windows.Forms.Panel upanRTFOuterContainer;
        private Infragistics.Win.Misc.UltraLabel lblBottomSeparator;
        private Infragistics.Win.Misc.UltraLabel lblTopSeparator;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecToolTipManager toolTipManager;
        /// <summary>
        /// Returns the current editor. A reference taken before InitUI points to the disposed one.
        /// </summary>
        public RichTextBox RtfControl
        {
            get { return this._rtf; }
        }

        /// <summary>
        /// Set to true by the key handler when a key edits the text. This class never clears it.
        /// </summary>
        public bool StoreTextIfAutoSaveNeededAtKeyDown { get; set; }
        public virtual RecognitionVolumeMeterVM VolumeMeterVM { get; set; }

        /// <summary>
        /// Keeps the toolbar button's checked state equal to the panel's visibility.
        /// </summary>
        public bool IsDictationPropertiesPanelVisible
        {
            get { return this.dictationPropertiesElementHost.Visible; }
            set
            {
                this.dictationPropertiesElementHost.Visible = value;
                this.recognitionToolbar.IsDictationPropertiesButtonChecked = value;
            }
        }

        #endregion

        /// <summary>
        /// Stops the auto-save timer before disposal and ignores any error from that, so disposal
        /// always continues.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                _timerAutoSave.Stop();
            }
            catch { }
            base.Dispose(disposing);
        }

        #region Win Form Designer

        /// <summary>
        /// Designer layout. Sizes, positions and fonts come from the resources. The editor created
        /// here is the one the constructor hooks and InitUI later replaces. Tooltips stay up for
        /// 15000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecognitionControl));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            this.recognitionToolbar = new Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar.RecognitionToolbar();
            this.dictationPropertiesElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.dictationPropertiesPanel = new SpExec.Controls.Wpf.Common.Controls.DictationPropertiesPanelControl();
            this.pnlRtfContainer = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.RoundedPanel();
            this._rtf = new RichTextBox();
            this.panFinishAndSaveAsDraft = new Infragistics.Win.Misc.UltraPanel();
            this.btnSendForCorrection = new Infragistics.Win.Misc.UltraButton();
            this.btnFinishAndArchive = new Infragistics.Win.Misc.UltraButton();
            this.upanCommonMenuAndToolbarContainer = new Infragistics.Win.Misc.UltraPanel();
            this.upanMenu = new Infragistics.Win.Misc.UltraPanel();
            this.upanRTFOuterContainer = new System.Windows.Forms.Panel();
            this.lblBottomSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.lblTopSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.toolTipManager = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecToolTipManager();
            this.pnlRtfContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rtf)).BeginInit();
            this.panFinishAndSaveAsDraft.ClientArea.SuspendLayout();
            this.panFinishAndSaveAsDraft.SuspendLayout();
            this.upanCommonMenuAndToolbarContainer.ClientArea.SuspendLayout();
            this.upanCommonMenuAndToolbarContainer.SuspendLayout();
            this.upanMenu.ClientArea.SuspendLayout();
            this.upanMenu.SuspendLayout();
            this.upanRTFOuterContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // recognitionToolbar
            // 
            resources.ApplyResources(this.recognitionToolbar, "recognitionToolbar");
            this.recognitionToolbar.BackColor = System.Drawing.Color.Transparent;
            this.recognitionToolbar.Name = "recognitionToolbar";
            // 
            // dictationPropertiesElementHost
            // 
            resources.ApplyResources(this.dictationPropertiesElementHost, "dictationPropertiesElementHost");
            this.dictationPropertiesElementHost.Name = "dictationPropertiesElementHost";
            this.dictationPropertiesElementHost.Child = this.dictationPropertiesPanel;
            // 
            // pnlRtfContainer
            // 
            resources.ApplyResources(this.pnlRtfContainer, "pnlRtfContainer");
            this.pnlRtfContainer.Controls.Add(this._rtf);
            this.pnlRtfContainer.Curvature = 2;
            this.pnlRtfContainer.Name = "pnlRtfContainer";
            // 
            // _rtf
            // 
            resources.ApplyResources(this._rtf, "_rtf");
            this._rtf.Name = "_rtf";
            this._rtf.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_rtf.OcxState")));
            // 
            // panFinishAndSaveAsDraft
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.panFinishAndSaveAsDraft.Appearance = appearance2;
            // 
            // panFinishAndSaveAsDraft.ClientArea
            // 
            this.panFinishAndSaveAsDraft.ClientArea.Controls.Add(this.btnSendForCorrection);
            this.panFinishAndSaveAsDraft.ClientArea.Controls.Add(this.btnFinishAndArchive);
            resources.ApplyResources(this.panFinishAndSaveAsDraft, "panFinishAndSaveAsDraft");
            this.panFinishAndSaveAsDraft.Name = "panFinishAndSaveAsDraft";
            // 
            // btnSendForCorrection
            // 
            resources.ApplyResources(this.btnSendForCorrection, "btnSendForCorrection");
            this.btnSendForCorrection.Name = "btnSendForCorrection";
            this.btnSendForCorrection.Click += new System.EventHandler(this.btnSendForCorrection_Click);
            // 
            // btnFinishAndArchive
            // 
            resources.ApplyResources(this.btnFinishAndArchive, "btnFinishAndArchive");
            this.btnFinishAndArchive.Name = "btnFinishAndArchive";
            this.btnFinishAndArchive.Click += new System.EventHandler(this.btnFinishAndArchive_Click);
            // 
            // upanCommonMenuAndToolbarContainer
            // 
            resources.ApplyResources(this.upanCommonMenuAndToolbarContainer, "upanCommonMenuAndToolbarContainer");
            this.upanCommonMenuAndToolbarContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // upanCommonMenuAndToolbarContainer.ClientArea
            // 
            this.upanCommonMenuAndToolbarContainer.ClientArea.Controls.Add(this.upanMenu);
            this.upanCommonMenuAndToolbarContainer.ClientArea.Controls.Add(this.panFinishAndSaveAsDraft);
            this.upanCommonMenuAndToolbarContainer.Name = "upanCommonMenuAndToolbarContainer";
            // 
            // upanMenu
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.upanMenu.Appearance = appearance3;
            resources.ApplyResources(this.upanMenu, "upanMenu");
            this.upanMenu.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // upanMenu.ClientArea
            // 
            this.upanMenu.ClientArea.Controls.Add(this.recognitionToolbar);
            this.upanMenu.Name = "upanMenu";
            // 
            // upanRTFOuterContainer
            // 
            this.upanRTFOuterContainer.Controls.Add(this.lblBottomSeparator);
            this.upanRTFOuterContainer.Controls.Add(this.pnlRtfContainer);
            resources.ApplyResources(this.upanRTFOuterContainer, "upanRTFOuterContainer");
            this.upanRTFOuterContainer.Name = "upanRTFOuterContainer";
            // 
            // lblBottomSeparator
            // 
            appearance23.BorderAlpha = Infragistics.Win.Alpha.Opaque;
            appearance23.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            this.lblBottomSeparator.Appearance = appearance23;
            this.lblBottomSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblBottomSeparator, "lblBottomSeparator");
            this.lblBottomSeparator.Name = "lblBottomSeparator";
            // 
            // lblTopSeparator
            // 
            appearance24.BorderAlpha = Infragistics.Win.Alpha.Opaque;
            appearance24.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
            resources.ApplyResources(appearance24, "appearance27");
            appearance24.ForceApplyResources = "";
            this.lblTopSeparator.Appearance = appearance24;
            this.lblTopSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblTopSeparator, "lblTopSeparator");
            this.lblTopSeparator.Name = "lblTopSeparator";
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 15000;
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.upanRTFOuterContainer);
            this.Controls.Add(this.dictationPropertiesElementHost);
            this.Controls.Add(this.lblTopSeparator);
            this.Controls.Add(this.upanCommonMenuAndToolbarContainer);
            this.Name = "RecognitionControl";
            this.pnlRtfContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rtf)).EndInit();
            this.panFinishAndSaveAsDraft.ClientArea.ResumeLayout(false);
            this.panFinishAndSaveAsDraft.ResumeLayout(false);
            this.upanCommonMenuAndToolbarContainer.ClientArea.ResumeLayout(false);
            this.upanCommonMenuAndToolbarContainer.ClientArea.PerformLayout();
            this.upanCommonMenuAndToolbarContainer.ResumeLayout(false);
            this.upanCommonMenuAndToolbarContainer.PerformLayout();
            this.upanMenu.ClientArea.ResumeLayout(false);
            this.upanMenu.ClientArea.PerformLayout();
            this.upanMenu.ResumeLayout(false);
            this.upanMenu.PerformLayout();
            this.upanRTFOuterContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
