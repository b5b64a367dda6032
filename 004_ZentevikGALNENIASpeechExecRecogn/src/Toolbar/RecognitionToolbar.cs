/*
 * Builds a Windows Forms user control whose Infragistics toolbars manager hosts a main menu bar, a
 * recording toolbar, a workflow toolbar and three rich-text toolbars, then relays user actions on
 * them to subscribers. The constructor creates each tool once, registers it with the manager under
 * its item name, and places it on one or more menus and toolbars, so several placements share one
 * tool's state. Clicks arrive at _tm_ToolClick, which parses the tool key first as a recorder item
 * and then as a rich-text item and raises RecordingToolClick or RtfToolClick; font name and size
 * changes are raised separately through FontChanged. SetVisible and SetCheckedOrEnabled set the
 * shared _fromModel flag while they change a tool, so clicks raised during that change are not
 * forwarded. Hotkey settings are turned into tool shortcuts by mapping each function ID to a tool
 * key.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar
{
    using System;
    using System.Windows.Forms;
    using System.Threading;

    using Zentevik.GALNENIA.SpeechExec.Common.Constants;
    using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolbars;
    using ToolbarHelper = global::SpeechExec.Recognition.Settings.UI.Toolbar.ToolbarHelper;
    using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

    /// <summary>
    /// Defining the toolbar for Recognition UI
    /// </summary>
    public class RecognitionToolbar : UserControl
    {
        #region private members
        /// <summary>
        /// Set to true while SetVisible or SetCheckedOrEnabled change a tool from code, and checked
        /// first thing in _tm_ToolClick; while it is true, clicks the manager raises are dropped
        /// instead of being forwarded to subscribers. Each setter clears it again after its change,
        /// so it covers the span of a single setter call.
        /// </summary>
        private Boolean _fromModel = false;

        /// <summary>
        /// Main menu bar holding the File, Edit, Dictation, SR, Settings and Help popups; it is
        /// docked at row 0 above the recording and workflow toolbars, and RemoveFocusFromMenuBar
        /// walks its tools to close open popups.
        /// </summary>
        private UltraToolbar _menuBar;
        /// <summary>
        /// The popup menus are created in CreateRecordingToolbar, but _menuEdit is filled later by
        /// CreateRtfToolbar, so that method depends on it already existing. _menuVolume is nested
        /// inside the Settings menu and is not placed on the menu bar itself.
        /// </summary>
        private PopupMenuTool _menuFile;
        private PopupMenuTool _menuEdit;
        private PopupMenuTool _menuSR;
        private PopupMenuTool _menuDictation;
        private PopupMenuTool _menuSettings;
        private PopupMenuTool _menuHelp;
        private PopupMenuTool _menuVolume;

        //Workflow Toolbar
        private UltraToolbar _workflowToolbar;
        //Recording Toolbar
        private UltraToolbar _recordingToolbar;
        //Setting Toolbar
        private UltraToolbar _settingsToolbar;

        /// <summary>
        /// Workflow and recording tools. Each is created through ToolbarHelper from a
        /// RecorderToolbarItems value, registered with _tm, then placed on menus and toolbars, so
        /// one tool can appear in several places and share its SharedProps state such as Enabled,
        /// Visible and Caption.
        /// </summary>
        private ButtonTool _btnSave;
        private ButtonTool _btnFinish;
        private ButtonTool _btnSendToCorrection;
        private ButtonTool _btnSuspend;
        private ButtonTool _btnClose;
        private ButtonTool _btnQuickSend;
        private ButtonTool _btnPrintRecorder;
        private StateButtonTool _stateBtnRecord;
        private StateButtonTool _stateBtnPlayPause;
        private ButtonTool _btnStop;
        private ButtonTool _btnHome;
        private StateButtonTool _stateBtnFastRewind;
        private StateButtonTool _stateBtnFastForward;
        private ButtonTool _btnEnd;
        private ButtonTool _btnVolume;
        private ButtonTool _btnVolumeIncrease;
        private ButtonTool _btnVolumeDecrease;
        /// <summary>
        /// Although named like a plain button, this is a StateButtonTool with a Checked state;
        /// IsDictationPropertiesButtonChecked and UncheckDictPropToolbarButton write that state
        /// directly while the click handler is detached. Its key is the RecordingOptionsMenu name.
        /// </summary>
        private StateButtonTool _btnDictationProperties;
        private ButtonTool _btnHelp;
        /// <summary>
        /// Tool keyed by the VolumeMeter name that hosts no control until
        /// AttachVolumeMeterControlToToolbar assigns one; it sits on the recording toolbar right
        /// after End.
        /// </summary>
        private ControlContainerTool _contVolumeMeter;
        private ButtonTool _btnTrainWord;
        private ButtonTool _btnNewWord;
        private ButtonTool _btnCorrectionDialog;
        private ButtonTool _btnSpellDialog;        
        private ButtonTool _btnAudioSetup;
        private ButtonTool _btnVocEditorDialog;

        // RTF Toolbar Buttons 
        private UltraToolbar _editToolbar;
        private UltraToolbar _formatToolbar;


        /// <summary>
        /// Rich-text tools, created in CreateRtfToolbar. Plain ButtonTools report their clicks with
        /// a false state argument, while the StateButtonTools below report their Checked value
        /// through RtfToolClick.
        /// </summary>
        private ButtonTool _btnPrint;
        private ButtonTool _btnPrintPreview;
        private ButtonTool _btnCut;
        private ButtonTool _btnCopy;
        private ButtonTool _btnPaste;        
        private ButtonTool _btnUndo;
        private ButtonTool _btnRedo;
        private StateButtonTool _stateBtnBold;
        private StateButtonTool _stateBtnItalic;
        private StateButtonTool _stateBtnUnderline;
        private StateButtonTool _stateBtnStrikeout;
        private StateButtonTool _stateBtnBullet;
        private StateButtonTool _stateBtnLeftAlign;
        private StateButtonTool _stateBtnCenterAlign;
        private StateButtonTool _stateBtnRightAlign;
        /// <summary>
        /// The font name and size tools are not reported through RtfToolClick;
        /// HandleRTFToolbarClicked returns early for their keys, and the close-up and Return-key
        /// handlers raise FontChanged with the tool's Value as a string instead.
        /// </summary>
        private FontListTool _fltFontName;
        /// <summary>
        /// Holds the size strings built in CreateRtfToolbar; SetFont writes a string into its Value
        /// and the size handlers read Value back through ToString.
        /// </summary>
        private ComboBoxTool _cbFontSize;
        private ButtonTool _btnCap;
        private ButtonTool _btnMerge;

        /// <summary>
        /// These tools are created from RecorderToolbarItems values even though CreateRtfToolbar
        /// builds them, so their keys parse as recorder items and clicks on them are raised through
        /// RecordingToolClick, not RtfToolClick.
        /// </summary>
        private ButtonTool _btnMarkPreviousWord;
        private ButtonTool _btnMarkNextWord;
        private ButtonTool _btnMarkPreviousWordContinously;

        /// <summary>
        /// Backing delegate for RecordingToolClick; the event accessors swap it with a
        /// compare-and-swap loop, and HandleRecordingToolbarClicked invokes it after a null check,
        /// so with no subscriber a click is simply dropped.
        /// </summary>
        private Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> _recordingToolClicked;
        /// <summary>
        /// Backing delegate for RtfToolClick; invoked from HandleRTFToolbarClicked with the item
        /// and a state flag, and skipped when nothing is subscribed.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler _rtfToolClicked;
        /// <summary>
        /// Backing delegate for FontChanged; the four font handlers invoke it with either the Font
        /// or the FontSize item and the tool's value text.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler _fontChanged;

        /// <summary>
        /// Designer container; _tm is constructed with it in InitializeComponent, so Dispose
        /// releases the toolbars manager by disposing this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The toolbars manager that owns every toolbar and tool; its Tools collection, indexed by
        /// the item name string, is the lookup table used by the getters, setters, hotkey code and
        /// click dispatch below.
        /// </summary>
        private UltraToolbarsManager _tm;
        private System.Windows.Forms.Panel RecognitionToolbar_Fill_Panel;
        private UltraToolbarsDockArea _RecognitionToolbar_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _RecognitionToolbar_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _RecognitionToolbar_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _RecognitionToolbar_Toolbars_Dock_Area_Bottom;

        #endregion private members

        /// <summary>
        /// Initializes a new instance of the <see cref="RecognitionToolbar"/> class.
        /// </summary>
        public RecognitionToolbar()
        {
            Trace.LogEnter("RecognitionToolbar", "RecognitionToolbar");
            // InitializeComponent has to run first because it creates _tm, its container and the
            // dock areas that each later step relies on.
            this.InitializeComponent();
            //Begin update managers only for initalization of toolbars.
        
            try
            {
                // Layout updates are suspended while dozens of tools and toolbars are added; the
                // finally block makes sure EndUpdate runs even if a step throws, so the manager is
                // not left suspended.
                this._tm.BeginUpdate();

                //Initializing toolbar common properties
                InitializeToolbar();
                //Creating recording toolbar
                CreateRecordingToolbar();
                //Creating the toolbar containing tools for rtf control

                CreateRtfToolbar();


                // Called only after both create methods, because the workflow toolbar comes from
                // CreateRecordingToolbar while the edit, format and settings toolbars come from
                // CreateRtfToolbar.
                ToolbarHelper.SetToolbarPositions(_workflowToolbar, _editToolbar, _formatToolbar, _settingsToolbar);
            }
            finally
            {
                // Events are hooked only after this point; the font handlers need _fltFontName and
                // _cbFontSize, which exist only once CreateRtfToolbar has run.
                this._tm.EndUpdate();
            }
            //Creating necessary events
            InitializeEvents();
        }

        /// <summary>
        /// Gets the type of the toolbar item from the hot key.
        /// </summary>
        /// <param name="funcID">The func ID.</param>
        /// <param name="recorderToolbarItem">The recorder toolbar item.</param>
        /// <param name="rtfToolbarItem">The RTF toolbar item.</param>
        public static void GetToolbarItem(enHotkeyableFunctionIDs funcID, 
            out Nullable<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> recorderToolbarItem, out Nullable<Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems> rtfToolbarItem)
        {
            // Both outputs start null and at most one is set, so callers test the recorder item
            // first and fall back to the RTF item. For example SRFastFwdMark yields FastForward in
            // recorderToolbarItem with rtfToolbarItem left null, SRRtfCopy yields Copy in
            // rtfToolbarItem, and SRFindText or any unlisted ID leaves both null, which
            // ApplyHotkey treats as no tool.
            Trace.LogEnter("RecognitionToolbar", "GetToolbarItem");
            recorderToolbarItem = null;
            rtfToolbarItem = null;
            switch (funcID)
            {
                case enHotkeyableFunctionIDs.SRPlayPause:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.PlayPause;
                    break;
                case enHotkeyableFunctionIDs.SRStop:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Stop;
                    break;
                case enHotkeyableFunctionIDs.SRHome:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Home;
                    break;
                case enHotkeyableFunctionIDs.SREnd:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.End;
                    break;
                // Two function IDs share one tool, so a shortcut applied for either lands on the
                // same FastForward button, and whichever ApplyHotkey call runs last overwrites the
                // other's shortcut.
                case enHotkeyableFunctionIDs.SRFastFwd:
                case enHotkeyableFunctionIDs.SRFastFwdMark:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FastForward;
                    break;
                // As with fast forward, both rewind IDs resolve to the single FastRewind state
                // button.
                case enHotkeyableFunctionIDs.SRRewindMark:
                case enHotkeyableFunctionIDs.SRUnmarkRewind:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FastRewind;
                    break;
                case enHotkeyableFunctionIDs.SRRecord:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Record;
                    break;
                // The mark-word IDs map to recorder items even though the mark tools are built in
                // CreateRtfToolbar; their shortcuts therefore go to the buttons that appear in the
                // Edit menu.
                case enHotkeyableFunctionIDs.SRMarkPrevWrongTitle:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkPreviousWord;
                    break;
                case enHotkeyableFunctionIDs.SRMarkNextWrongTitle:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkNextWord;
                    break;
                case enHotkeyableFunctionIDs.SRCorrectionDialog:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.CorrectionDialog;
                    break;
                case enHotkeyableFunctionIDs.SRLaunchSpellDlg:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.SpellDialog;
                    break;
                case enHotkeyableFunctionIDs.SRSelectTrainWord:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.TrainWord;
                    break;
                case enHotkeyableFunctionIDs.SRLaunchAddToVocabDlg:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.NewWord;
                    break;
                case enHotkeyableFunctionIDs.SROpenVocEditor:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.VocabularyEditor;
                    break;
                // Maps to the dictation properties state button, whose key is the
                // RecordingOptionsMenu name.
                case enHotkeyableFunctionIDs.SROpenRecorderOptionsDlg:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.RecordingOptionsMenu;
                    break;
                case enHotkeyableFunctionIDs.SRPrint:
                    recorderToolbarItem = global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Print;
                    break;
                // From here on the cases set rtfToolbarItem only, leaving recorderToolbarItem
                // null.
                case enHotkeyableFunctionIDs.SRRtfPrint:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Print;
                    break;
                case enHotkeyableFunctionIDs.SRRtfPrintPreview:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.PrintPreview;
                    break;
                case enHotkeyableFunctionIDs.SRRtfCopy:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Copy;
                    break;
                case enHotkeyableFunctionIDs.SRRtfPaste:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Paste;
                    break;
                case enHotkeyableFunctionIDs.SRRtfUndo:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Undo;
                    break;
                case enHotkeyableFunctionIDs.SRPrepareForMerge:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Merge;
                    break;
                case enHotkeyableFunctionIDs.SRCapitalize:
                    rtfToolbarItem = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Capping;
                    break;
                #region intentionally fall through
                //Fall through
                case enHotkeyableFunctionIDs.SRBack:
                // These IDs are listed explicitly but map to nothing, just like the default
                // branch, so both outputs stay null and no shortcut is applied for them.
                case enHotkeyableFunctionIDs.SRSelectLeftPane:
                case enHotkeyableFunctionIDs.SRSelectRightPane:
                case enHotkeyableFunctionIDs.SROpenLink:
                case enHotkeyableFunctionIDs.SRBuildingPreview:
                case enHotkeyableFunctionIDs.SRSnapToGrid:
                case enHotkeyableFunctionIDs.SRShowIcons:
                case enHotkeyableFunctionIDs.SRPrintHelpMultipleTopics:
                case enHotkeyableFunctionIDs.SRShowActiveCategory:
                case enHotkeyableFunctionIDs.SRDeleteTopic:
                case enHotkeyableFunctionIDs.SRBeginTitle:
                case enHotkeyableFunctionIDs.SREndTitle:
                case enHotkeyableFunctionIDs.SRShowRecorderRule:
                case enHotkeyableFunctionIDs.SRFindText:
                case enHotkeyableFunctionIDs.SRReplaceText:
                case enHotkeyableFunctionIDs.SRFontSize:
                    //Do nothing
                    break;
                #endregion
                default:
                    //Do nothing
                    break;
            }
        }

        #region private methods
        /// <summary>
        /// Initializes the events.
        /// </summary>
        private void InitializeEvents()
        {
            Trace.LogEnter("RecognitionToolbar", "InitializeEvents");
            // A single ToolClick handler serves every tool in the manager, menu entries included,
            // and dispatches by the tool key.
            this._tm.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(_tm_ToolClick);//Tool Click event.

            //Event Handlers for font related action.
            this._fltFontName.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(OnFontNameAfterToolCloseup);
            // Because HandleRTFToolbarClicked ignores the font name and size keys, FontChanged is
            // raised only from these close-up and Return-key handlers.
            this._fltFontName.ToolKeyDown += new Infragistics.Win.UltraWinToolbars.ToolKeyEventHandler(OnFontNameToolKeyDown);
            this._cbFontSize.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(OnFontSizeAfterToolCloseup);
            this._cbFontSize.ToolKeyDown += new Infragistics.Win.UltraWinToolbars.ToolKeyEventHandler(OnFontSizeToolKeyDown);
        }

        /// <summary>
        /// Initializes the toolbar.
        /// </summary>
        private void InitializeToolbar()
        {
            Trace.LogEnter("RecognitionToolbar", "InitializeToolbar");
            this._tm.ShowQuickCustomizeButton = false; //Hide the Quickcustomization button on each toolbar
            // These manager-wide defaults forbid floating and docking on every side; the toolbars
            // created later repeat the per-toolbar form of most of these restrictions.
            this._tm.ToolbarSettings.AllowFloating = DefaultableBoolean.False; 
            this._tm.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._tm.ToolbarSettings.AllowDockTop = DefaultableBoolean.False;
            this._tm.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._tm.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;

            //Initializing remaining settings
            customControlInitialize();
        }

        /// <summary>
        /// Initializes the toolbar settings.
        /// </summary>
        private void customControlInitialize()
        {
            Trace.LogEnter("RecognitionToolbar", "customControlInitialize");
            // Shared setup is done by ToolbarHelper; this method adds only the transparent menu
            // style set after that call.
            ToolbarHelper.CustomToolbarInitialize(this._tm);
            this._tm.StyleSetName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.ULTRATOOLBARMAN_TRANSPARENT_MENU;// Setting the style for menu tool bar.
        }

        /// <summary>
        /// Attach Volume Meter Control to the Toolbar
        /// </summary>
        /// <param name="volumeMeter">Volume Meter Control</param>
        internal void AttachVolumeMeterControlToToolbar(Control volumeMeter)
        {
            // The volume meter tool is found by the name of RecorderToolbarItems.VolumeMeter, the
            // same key given to _contVolumeMeter in CreateRecordingToolbar, and the cast requires
            // that tool to be a ControlContainerTool. Calling this again replaces the control
            // hosted before.
            Trace.LogEnter("RecognitionToolbar", "AttachVolumeMeterControlToToolbar");
            ((ControlContainerTool)(this._tm.Tools[
                global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.VolumeMeter.ToString()])).Control = volumeMeter;
        }

        /// <summary>
        /// Click on a toolbar item
        /// </summary>
        /// <param name="key">Key value for the Tool to click on</param>
        public void ClickOnAToolbarItem(string key)
        {
            // Lets code simulate a click by key. Unlike _tm_ToolClick it does not consult
            // _fromModel, so it forwards the click even while a model change is in progress.
            Trace.LogEnter("RecognitionToolbar", "ClickOnAToolbarItem", "{0}", new object[] { key });
            ToolBase tool = this._tm.Tools[key];
            
            // When the manager gives back no tool for the key, nothing is raised.
            if (tool == null)
            {
                return;
            }

            // Recorder names are tried before RTF names, so a key that is a name in both enums,
            // such as Print, is handled as a recorder item; a key that parses as neither, compared
            // here against zero, raises nothing.
            global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems key1 = GetRecordingToolbarItem(key);
            if (key1 == 0)
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems key2 = GetRTFToolbarItem(key);
                if (key2 != 0)
                {
                    HandleRTFToolbarClicked(key2, tool);
                }
            }
            else
            {
                HandleRecordingToolbarClicked(key1, tool);
            }
        }

        /// <summary>
        /// Handling _tm Tool Click event
        /// </summary>
        /// <param name="sender">Toolbar Manager</param>
        /// <param name="e">Tool Click event parameters</param>
        private void _tm_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            Trace.LogEnter("RecognitionToolbar", "_tm_ToolClick");
            // Clicks raised while SetVisible or SetCheckedOrEnabled are applying a change from
            // code are swallowed here, so subscribers do not receive an echo of their own update.
            if (this._fromModel)
            {
                return;
            }
            // Same dispatch order as ClickOnAToolbarItem: the key is parsed as a recorder item
            // first and, if that yields zero, as an RTF item; a key that parses as neither is
            // ignored.
            global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems recorderToolbarItem =
                this.GetRecordingToolbarItem(e.Tool.Key);
            if (recorderToolbarItem == 0)
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems rtfToolbarItem =
                    this.GetRTFToolbarItem(e.Tool.Key);
                if (rtfToolbarItem != 0)
                {
                    HandleRTFToolbarClicked(rtfToolbarItem, e.Tool);
                }
            }
            else
            {
                HandleRecordingToolbarClicked(recorderToolbarItem, e.Tool);
            }
        }

        #region EventHandlers 
        /// <summary>
        /// Called when there is a change in the rtb font.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolKeyEventArgs"/> instance containing the event data.</param>
        private void OnFontNameToolKeyDown(object sender, Infragistics.Win.UltraWinToolbars.ToolKeyEventArgs e)
        {
            Trace.LogEnter("RecognitionToolbar", "OnFontNameToolKeyDown");
            // Only the Return key commits a typed font name; other keys are left to the tool. The
            // null check keeps a null Value from raising FontChanged.
            if (e.KeyCode == Keys.Return)
            {
                if (_fontChanged != null && _fltFontName.Value != null)
                {
                    _fontChanged(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Font, _fltFontName.Value.ToString());
                }
            }
        }
        /// <summary>
        /// Called post closing the font name tool.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs"/> instance containing the event data.</param>
        private void OnFontNameAfterToolCloseup(object sender, Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs e)
        {
            Trace.LogEnter("RecognitionToolbar", "OnFontNameAfterToolCloseup");
            // The value is not compared with the previous one, so closing the list raises
            // FontChanged with whatever Value holds, even when it did not change.
            if (_fontChanged != null && _fltFontName.Value != null)
            {
                _fontChanged(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Font, _fltFontName.Value.ToString());
            }

        }
        /// <summary>
        /// Called when there is a change in the rtb font size.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolKeyEventArgs"/> instance containing the event data.</param>
        private void OnFontSizeToolKeyDown(object sender, Infragistics.Win.UltraWinToolbars.ToolKeyEventArgs e)
        {
            Trace.LogEnter("RecognitionToolbar", "OnFontSizeToolKeyDown");
            // Return commits the size, passed as its string form, for example "12" when that list
            // entry is selected.
            if (e.KeyCode==Keys.Return)
            {
                if(_fontChanged!=null && this._cbFontSize.Value != null)
                {
                    _fontChanged(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.FontSize, this._cbFontSize.Value.ToString());
                }
            }
        }
        /// <summary>
        /// Called post closing the font size tool.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs"/> instance containing the event data.</param>
        private void OnFontSizeAfterToolCloseup(object sender, Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs e)
        {
            Trace.LogEnter("RecognitionToolbar", "OnFontSizeAfterToolCloseup");
            // As with the font name, closing the size list raises FontChanged whenever Value is
            // non-null, changed or not.
            if (_fontChanged != null && this._cbFontSize.Value != null)
            {
                _fontChanged(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.FontSize, this._cbFontSize.Value.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Handle recording toolbar item clicked
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="tool">The tool.</param>
        private void HandleRecordingToolbarClicked(
            global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems item, ToolBase tool)
        {
            Trace.LogEnter("RecognitionToolbar", "HandleRecordingToolbarClicked");
            // RecordingToolClick carries only the item; a subscriber that needs a state button's
            // Checked value, for example for Record, reads it back through GetChecked.
            if (tool as StateButtonTool != null)
            {
                StateButtonTool toolState = tool as StateButtonTool;

			    if (_recordingToolClicked != null)
			    {
				    _recordingToolClicked(item);
			    }
	        }
            else
            {
                if (_recordingToolClicked != null)
                {
                    _recordingToolClicked(item);
                }
            }
        }

        /// <summary>
        /// Handle rtf toolbar item clicked
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="tool">The tool.</param>
        private void HandleRTFToolbarClicked(
            Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems item, ToolBase tool)
        {
            Trace.LogEnter("RecognitionToolbar", "HandleRTFToolbarClicked");
            // If ToolClick reaches here for the font name or size tools it is ignored; their
            // changes are reported through FontChanged by the close-up and Return-key handlers.
            if (tool.Key == Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Font.ToString()
                || tool.Key == Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.FontSize.ToString())
            {
                return;
            }

            // Plain ButtonTools report false as the state argument. Any other tool is treated as a
            // StateButtonTool and reports its Checked value, for example true when Bold is checked
            // at the time of the click.
            ButtonTool btnTool = tool as ButtonTool;
            if (btnTool == null)
            {
                if (_rtfToolClicked != null)
                {
                    StateButtonTool stateToolState = tool as StateButtonTool;
                    _rtfToolClicked(item, stateToolState.Checked);
                }
            }
            else
            {
                if (_rtfToolClicked != null)
                {
                    _rtfToolClicked(item, false);

                }
            }
        }


        /// <summary>
        /// Create RTBtoolbar
        /// </summary>
        private void CreateRtfToolbar()
        {
            // Must run after CreateRecordingToolbar: it places _btnPrintRecorder, _btnNewWord,
            // _btnTrainWord and _btnHelp and fills _menuEdit, all created by that method. Tools
            // are registered with _tm before being placed, and the same tool objects are reused
            // across the edit toolbar and the Edit menu.
            Trace.LogEnter("RecognitionToolbar", "CreateRtfToolbar");
            //Creation of tool bar containing tools for rich text box.
            //Creating the Edit Toolbar containing all the tools to enable functionality like clipboard.
            this._editToolbar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.RTFEdit.ToString());
            // Each toolbar repeats the same lock-down: no customizing, floating, hiding, or
            // docking at the bottom, left or right. Top docking is not set on the toolbar, so it
            // follows the manager-wide setting made in InitializeToolbar.
            this._editToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._editToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._editToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._editToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._editToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._editToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;

            //Creating the Format toolbar containing the tools which control the formatting of the selected text in the rtb.
            this._formatToolbar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.RTFFormat.ToString());
            this._formatToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._formatToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._formatToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._formatToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._formatToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._formatToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;

            //Creating the Setting Toolbar basically reflecting the properties like New word for the Recognition mode, launching of correction dialog
            this._settingsToolbar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.RTFSetting.ToString());
            this._settingsToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._settingsToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._settingsToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._settingsToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._settingsToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._settingsToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // UseLargeImages is left at Default here, while the recording toolbar sets it to True
            // explicitly.
            this._settingsToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.Default;
            
            //Creating the button tools for the Rtb
            
            // Print
            this._btnPrint = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Print);
           
            //Print Preview
            this._btnPrintPreview = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.PrintPreview);
            
            //Cut
            this._btnCut = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Cut);
           
            //Copy
            this._btnCopy = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Copy);

            //Paste
            this._btnPaste = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Paste);
            
            //Undo
            this._btnUndo = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Undo);

            //Redo
            this._btnRedo = ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Redo);

            //Creation of the format toolbar containing tools which control the formatting of the selected text in the 
            //rtb. All the tools under this category are state button tool which are toggled on and off depending on the text.

            //Bold
            this._stateBtnBold = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Bold);

            //Italic
            this._stateBtnItalic = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Italic);

            //Underline
            this._stateBtnUnderline = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Underline);

            //Strikeout
            this._stateBtnStrikeout = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.StrikeThrough);

            //Bullet
            this._stateBtnBullet = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Bullets);

            //LeftAlign
            this._stateBtnLeftAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.AlignLeft);
            
            //CenterAlign
            this._stateBtnCenterAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Center);

            //RightAlign
            this._stateBtnRightAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.AlignRight);
            
            //FontName
            this._fltFontName = new FontListTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Font.ToString());
            // The font name tool is constructed directly rather than through ToolbarHelper, so its
            // key is the Font item name itself and its caption comes from the resource strings.
            this._fltFontName.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.TOOL_CAPTION_FONTNAME;
            
            //FontSize
            this._cbFontSize = new ComboBoxTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.FontSize.ToString());
            this._cbFontSize.DropDownStyle = DropDownStyle.Default;
            this._cbFontSize.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.TOOL_CAPTION_FONTSIZE;
            //Creation of the Value List which would be initialized with the different font sizes. Range is from 8 to 30
            ValueList lstFontSzeList = new ValueList(0);
            // The loop stops before 31, giving 23 entries. Each entry stores the same string as
            // data value and display text, e.g. DataValue "8" shown as "8", which is why the
            // handlers and SetFont exchange sizes as strings.
            for (int fontSize = 8; fontSize < 31; fontSize++)
            {
                ValueListItem item = new ValueListItem();
                item.DataValue = fontSize.ToString();
                item.DisplayText = fontSize.ToString();
                lstFontSzeList.ValueListItems.Add(item);
            }
            this._cbFontSize.ValueList = lstFontSzeList;
            
            //End Of formatting Toolbar specific buttons
            
            //Creation of settings toolbar 
            //Cap
            this._btnCap =  ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Capping);
       
            //Merge
            this._btnMerge =  ToolbarHelper.CreateButtonToolForInfraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Merge);

            //MarkPreviousWord
            this._btnMarkPreviousWord =  
                ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkPreviousWord);
            //MarkNextWord
            this._btnMarkNextWord =  ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkNextWord);
            
            this._btnMarkPreviousWordContinously =  
                ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkPreviousWordContinously);
            //End of Settings Toolbar

            //Adding the different toolbars to the ToolBar Manager
            this._tm.Toolbars.Add(this._formatToolbar);
            this._tm.Toolbars.Add(this._editToolbar);
            this._tm.Toolbars.Add(this._settingsToolbar);

            //Adding the different tools to the ToolBar Manager
            this._tm.Tools.Add(this._btnPrint);
            this._tm.Tools.Add(this._btnPrintPreview);
            this._tm.Tools.Add(this._btnCut);
            this._tm.Tools.Add(this._btnCopy);
            this._tm.Tools.Add(this._btnPaste );
            this._tm.Tools.Add(this._btnUndo);
            this._tm.Tools.Add(this._btnRedo);

            this._tm.Tools.Add(this._stateBtnBold );
            this._tm.Tools.Add(this._stateBtnItalic );
            this._tm.Tools.Add(this._stateBtnUnderline );
            this._tm.Tools.Add(this._stateBtnStrikeout );
            this._tm.Tools.Add(this._stateBtnBullet );
            this._tm.Tools.Add(this._stateBtnLeftAlign );
            this._tm.Tools.Add(this._stateBtnCenterAlign );
            this._tm.Tools.Add(this._stateBtnRightAlign );
            this._tm.Tools.Add(this._fltFontName);
            this._tm.Tools.Add(this._cbFontSize);

            this._tm.Tools.Add(this._btnCap);
            this._tm.Tools.Add(this._btnMerge);
            this._tm.Tools.Add(this._btnMarkPreviousWord);
            this._tm.Tools.Add(this._btnMarkNextWord);

            this._tm.Tools.Add(this._btnMarkPreviousWordContinously);

            //Adding tools to the specific toolbar
            this._editToolbar.Tools.Add(this._btnPrintRecorder);
            this._editToolbar.Tools.Add(this._btnCut);
            this._editToolbar.Tools.Add(this._btnCopy);
            this._editToolbar.Tools.Add(this._btnPaste);
            this._editToolbar.Tools.Add(this._btnUndo);
            this._editToolbar.Tools.Add(this._btnRedo);

            // IsFirstInGroup is an instance property, so these separators apply only on this
            // toolbar; the groups are the recorder print button, then Cut, Copy and Paste, then
            // Undo and Redo.
            this._editToolbar.Tools[this._btnCut.Key].InstanceProps.IsFirstInGroup = true;
            this._editToolbar.Tools[this._btnUndo.Key].InstanceProps.IsFirstInGroup = true;

            this._formatToolbar.Tools.Add(this._fltFontName);
            this._formatToolbar.Tools.Add(this._cbFontSize);
            this._formatToolbar.Tools.Add(this._stateBtnBold);
            this._formatToolbar.Tools.Add(this._stateBtnItalic);
            this._formatToolbar.Tools.Add(this._stateBtnUnderline);
            this._formatToolbar.Tools.Add(this._stateBtnStrikeout);
            this._formatToolbar.Tools.Add(this._stateBtnBullet);
            this._formatToolbar.Tools.Add(this._stateBtnLeftAlign);
            this._formatToolbar.Tools.Add(this._stateBtnCenterAlign);
            this._formatToolbar.Tools.Add(this._stateBtnRightAlign);

            // The format toolbar groups are the font name and size, then Bold through Bullets,
            // then the three alignment buttons.
            this._formatToolbar.Tools[this._stateBtnBold.Key].InstanceProps.IsFirstInGroup = true;
            this._formatToolbar.Tools[this._stateBtnLeftAlign.Key].InstanceProps.IsFirstInGroup = true;

            // The settings toolbar reuses NewWord, TrainWord and Help from the recording setup;
            // only Help starts a new group.
            this._settingsToolbar.Tools.Add(this._btnNewWord);
            this._settingsToolbar.Tools.Add(this._btnTrainWord);
            this._settingsToolbar.Tools.Add(this._btnHelp);
            this._settingsToolbar.Tools[this._btnHelp.Key].InstanceProps.IsFirstInGroup = true;
            //Adding tools to the different menus
            this._menuEdit.Tools.Add(this._btnUndo );
            this._menuEdit.Tools.Add(this._btnRedo );
            this._menuEdit.Tools.Add(this._btnCut );
            this._menuEdit.Tools.Add(this._btnCopy);
            this._menuEdit.Tools.Add(this._btnPaste );
            this._menuEdit.Tools.Add(this._btnMarkNextWord);
            this._menuEdit.Tools.Add(this._btnMarkPreviousWord);
            this._menuEdit.Tools.Add(this._btnCap);
            this._menuEdit.Tools.Add(this._btnMerge);
            // The Edit menu entries are looked up by item name, which works because each tool's
            // key equals its enum name. The four flags produce the groups Undo and Redo, Cut to
            // Paste, MarkNextWord and MarkPreviousWord, Capping, and Merge.
            this._menuEdit.Tools[Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Cut.ToString()].InstanceProps.IsFirstInGroup=true;
            this._menuEdit.Tools[global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.MarkNextWord.ToString()].InstanceProps.IsFirstInGroup=true;
            this._menuEdit.Tools[Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Capping.ToString()].InstanceProps.IsFirstInGroup=true;
            //MergePhraseTool 
            this._menuEdit.Tools[Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Merge.ToString()].InstanceProps.IsFirstInGroup = true;
            // Called only once the menu's entries are final, as is done for each of the other
            // menus.
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuEdit);

        }

        /// <summary>
        /// Creates the recording toolbar.
        /// </summary>
        private void CreateRecordingToolbar()
        { 
            // Builds the popup menus, the workflow and recording tools and three toolbars. The
            // DockedRow values stack them as menu bar on row 0, recording toolbar on row 1 and
            // workflow toolbar on row 2, all in column 0. Tools are registered with _tm before
            // they are placed in menus or on toolbars.
            Trace.LogEnter("RecognitionToolbar", "CreateRecordingToolbar");
            //Menu Bar
            this._menuBar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.Menu.ToString());
            this._menuBar.Settings.CaptionPlacement = TextPlacement.Left;
            this._menuBar.DockedColumn = 0;
            this._menuBar.DockedRow = 0;
            // FillEntireRow without a grab handle makes the menu bar span its whole row as a fixed
            // strip.
            this._menuBar.IsMainMenuBar = true;
            this._menuBar.Settings.AllowFloating = DefaultableBoolean.False;
            this._menuBar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._menuBar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._menuBar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._menuBar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._menuBar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._menuBar.Settings.GrabHandleStyle = GrabHandleStyle.None;
            this._menuBar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;

            //Recording Toolbar
            this._recordingToolbar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.Recording.ToString());
            this._recordingToolbar.DockedColumn = 0;
            this._recordingToolbar.DockedRow = 1; 
            this._recordingToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._recordingToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            this._recordingToolbar.Settings.GrabHandleStyle = GrabHandleStyle.None;
            // The recording toolbar is the one toolbar set explicitly to large images; the
            // workflow and settings toolbars leave UseLargeImages at Default.
            this._recordingToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;

            //Workflow Toolbar
            this._workflowToolbar = new UltraToolbar(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.Toolbars.Workflow.ToString());
            this._workflowToolbar.DockedColumn = 0;
            this._workflowToolbar.DockedRow = 2; 
            this._workflowToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._workflowToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.Default;
            this._workflowToolbar.Settings.GrabHandleStyle = GrabHandleStyle.None;

            //Creating the menu tools
            this._menuFile = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.File.ToString());
            this._menuFile.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_FILE;


            this._menuEdit = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.Edit.ToString());
            this._menuEdit.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_EDIT;

            this._menuDictation = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.Dictation.ToString());
            this._menuDictation.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_DICTATION;

            this._menuSR = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.SR.ToString());
            this._menuSR.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_SR;
            
            this._menuSettings = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.Settings.ToString());
            this._menuSettings.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_SETTINGS;

            this._menuHelp = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.Help.ToString());
            this._menuHelp.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.MENU_CAPTION_HELP;

            this._menuVolume = new PopupMenuTool(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.PopupMenus.Volume.ToString());
            this._menuVolume.SharedProps.Caption = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarStrings.TOOL_CAPTION_VOLUME;
            this._menuVolume.SharedProps.AppearancesSmall.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources.ToolbarImages.Volume_s;
            // The Volume menu gets its own small image and a group separator because it appears as
            // a submenu in the Settings menu after the dictation properties button.
            this._menuVolume.InstanceProps.IsFirstInGroup = true;
            // Record

            this._stateBtnRecord = ToolbarHelper.CreateStateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Record);
            
            // PlayPause
            this._stateBtnPlayPause = ToolbarHelper.CreateStateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.PlayPause);

            //Stop
            this._btnStop = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Stop);

            // Home
            this._btnHome = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Home);

            // Record, PlayPause and the two wind buttons are state buttons whose Checked state can
            // be set through SetChecked; Stop, Home and End are plain buttons, on which SetChecked
            // has no effect.
            this._stateBtnFastRewind = ToolbarHelper.CreateStateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FastRewind);

            //FastForward
            this._stateBtnFastForward = ToolbarHelper.CreateStateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FastForward);

            // End
            this._btnEnd = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.End);
            
            //Volume
            this._btnVolume = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.ShowVolumeSlideControl);

            //Volume Increase
            this._btnVolumeIncrease = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.IncreaseVolumeWAV, global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.ShowVolumeSlideControl);

            //Volume Decrease
            this._btnVolumeDecrease = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.DecreaseVolumeWAV, global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.ShowVolumeSlideControl);
            
            // Save
            this._btnSave = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Save);


            // This field is built from FinishAndDraft, so lookups by key must use that enum name;
            // likewise _btnQuickSend uses SendForCorrection and _btnClose uses CancelEditing.
            this._btnSendToCorrection = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FinishAndDraft);

            // Finish
            this._btnFinish = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FinishAndArchive, global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.FinishAndArchive);
          
            // Suspend
            this._btnSuspend = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Suspend);

            // Close
            this._btnClose = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.CancelEditing);
            
            // QuickSend
            this._btnQuickSend = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.SendForCorrection);

            //PrintRecorder
            this._btnPrintRecorder = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Print);
                
            // Properties
            this._btnDictationProperties = ToolbarHelper.CreateStateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.RecordingOptionsMenu);
            
            // Help
            this._btnHelp = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Help);

            // Control Container for Volume Meter
            this._contVolumeMeter = new ControlContainerTool(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.VolumeMeter.ToString());
                
            // Training
            this._btnNewWord = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.NewWord);

            // Train Word
            this._btnTrainWord = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.TrainWord);

            // Correction Dialog
            this._btnCorrectionDialog = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.CorrectionDialog);
            // The correction, spell, audio setup and vocabulary editor tools are placed only in
            // the SR menu, not on any toolbar.
            this._btnSpellDialog = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.SpellDialog);
            
            this._btnAudioSetup = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.AudioSetup);
            
            this._btnVocEditorDialog = ToolbarHelper.CreateButtonToolForInfraToolbar(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.VocabularyEditor);
            // Add Tools to Toolbar manager
            this._tm.Tools.Add(this._menuFile);
            // Every tool is registered here before any menu or toolbar refers to it;
            // ClickOnAToolbarItem, SetEnable and the other accessors find tools only through this
            // collection.
            this._tm.Tools.Add(this._menuEdit);
            this._tm.Tools.Add(this._menuDictation);
            this._tm.Tools.Add(this._menuSR);
            this._tm.Tools.Add(this._menuSettings);
            this._tm.Tools.Add(this._menuHelp);
            this._tm.Tools.Add(this._menuVolume);

            // Add Buttons to Toolbar manager
            this._tm.Tools.Add(this._btnSave);
            this._tm.Tools.Add(this._btnFinish);
            this._tm.Tools.Add(this._btnSendToCorrection);
            this._tm.Tools.Add(this._btnSuspend);
            this._tm.Tools.Add(this._btnClose);
            this._tm.Tools.Add(this._btnQuickSend);
            this._tm.Tools.Add(this._btnPrintRecorder);
            this._tm.Tools.Add(this._stateBtnRecord); 
            this._tm.Tools.Add(this._stateBtnPlayPause);
            this._tm.Tools.Add(this._btnStop);
            this._tm.Tools.Add(this._btnHome);
            this._tm.Tools.Add(this._stateBtnFastRewind);
            this._tm.Tools.Add(this._stateBtnFastForward);
            this._tm.Tools.Add(this._btnEnd);
            this._tm.Tools.Add(this._btnVolume);
            this._tm.Tools.Add(this._btnVolumeIncrease);
            this._tm.Tools.Add(this._btnVolumeDecrease);
            this._tm.Tools.Add(this._btnDictationProperties);
            this._tm.Tools.Add(this._btnHelp);
            this._tm.Tools.Add(this._contVolumeMeter);
            this._tm.Tools.Add(this._btnCorrectionDialog);
            this._tm.Tools.Add(this._btnNewWord);
            this._tm.Tools.Add(this._btnTrainWord);
            this._tm.Tools.Add(this._btnSpellDialog);
            this._tm.Tools.Add(this._btnAudioSetup);
            this._tm.Tools.Add(this._btnVocEditorDialog);
            // Add Tools to Menu Bar
            this._menuBar.NonInheritedTools.AddRange(new ToolBase[] { this._menuFile, this._menuEdit, this._menuDictation, this._menuSR, this._menuSettings, this._menuHelp});

            // Recording Menu
            this._menuFile.Tools.Add(this._btnSave);
            this._menuFile.Tools.Add(this._btnFinish);
            this._menuFile.Tools.Add(this._btnSendToCorrection);
            this._menuFile.Tools.Add(this._btnSuspend);
            this._menuFile.Tools.Add(this._btnQuickSend);
            this._menuFile.Tools.Add(this._btnPrintRecorder);
            this._menuFile.Tools.Add(this._btnClose);
            // These flags split the File menu into Save through SendForCorrection, then the
            // recorder Print button, then CancelEditing on its own.
            this._menuFile.Tools[global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Print.ToString()].InstanceProps.IsFirstInGroup = true;
            this._menuFile.Tools[global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.CancelEditing.ToString()].InstanceProps.IsFirstInGroup = true;
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuFile);

            // Control Menu
            this._menuDictation.Tools.Add(this._stateBtnRecord);
            this._menuDictation.Tools.Add(this._stateBtnPlayPause);
            this._menuDictation.Tools.Add(this._btnStop); 
            this._menuDictation.Tools.Add(this._btnHome);
            this._menuDictation.Tools.Add(this._stateBtnFastRewind);
            this._menuDictation.Tools.Add(this._stateBtnFastForward);
            this._menuDictation.Tools.Add(this._btnEnd);
            // The flag on Home splits the Dictation menu into Record, PlayPause and Stop, then
            // Home, FastRewind, FastForward and End.
            this._menuDictation.Tools[global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.Home.ToString()].InstanceProps.IsFirstInGroup = true;
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuDictation);

            // Settings menu
            this._menuSettings.Tools.Add(this._btnDictationProperties);
            // Nesting _menuVolume here gives the increase and decrease volume tools a submenu; the
            // volume button on the recording toolbar is a separate tool.
            this._menuSettings.Tools.Add(this._menuVolume);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuSettings);

            this._menuVolume.Tools.Add(this._btnVolumeIncrease);
            this._menuVolume.Tools.Add(this._btnVolumeDecrease);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuVolume);

            // Help menu
            this._menuHelp.Tools.Add(this._btnHelp);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuHelp);

            // SR Menu
            this._menuSR.Tools.Add(this._btnCorrectionDialog);
            this._menuSR.Tools.Add(this._btnSpellDialog);
            this._menuSR.Tools.Add(this._btnTrainWord);
            this._menuSR.Tools.Add(this._btnNewWord);
            this._menuSR.Tools.Add(this._btnVocEditorDialog);
            this._menuSR.Tools.Add(this._btnAudioSetup);

            ToolbarHelper.ApplySmallImagesForMenuAppearance(this._menuSR);

            // Add Menu Bar to ToolbarManager - has to be the last to pick the order of tools as defined in the UI Element Manager
            this._tm.Toolbars.Add(this._menuBar);
            this._menuBar.IsMainMenuBar = true;
            // The recording and workflow toolbars join the manager before their tools are added,
            // while the menu bar's popups were attached before the bar was added.
            this._tm.Toolbars.AddRange(new UltraToolbar[] {this._recordingToolbar, this._workflowToolbar});

            // Workflow toolbar
            this._workflowToolbar.Tools.Add(this._btnSave);
            this._workflowToolbar.Tools.Add(this._btnSuspend);
            this._workflowToolbar.Tools.Add(this._btnClose);
            this._workflowToolbar.Tools.Add(this._btnQuickSend);
            this._workflowToolbar.Tools.Add(this._btnDictationProperties);
            // QuickSend starts a new group, so the workflow toolbar shows Save, Suspend and
            // CancelEditing, then SendForCorrection and the dictation properties state button.
            this._workflowToolbar.Tools[this._btnQuickSend.Key].InstanceProps.IsFirstInGroup = true;

            // Recording toolbar
            this._recordingToolbar.Tools.Add(this._stateBtnRecord); 
            // The toolbar order differs from the Dictation menu: Record, Home, FastRewind,
            // PlayPause, Stop, FastForward, End, then the volume meter holder and the
            // ShowVolumeSlideControl button.
            this._recordingToolbar.Tools.Add(this._btnHome);
            this._recordingToolbar.Tools.Add(this._stateBtnFastRewind);
            this._recordingToolbar.Tools.Add(this._stateBtnPlayPause);
            this._recordingToolbar.Tools.Add(this._btnStop);
            this._recordingToolbar.Tools.Add(this._stateBtnFastForward);
            this._recordingToolbar.Tools.Add(this._btnEnd);
            this._recordingToolbar.Tools.Add(this._contVolumeMeter);
            this._recordingToolbar.Tools.Add(this._btnVolume);
           
        }

        /// <summary>
        /// Gets the type of the toolbar item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The matching recorder toolbar item, or None if the name matches no item.</returns>
        private global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems GetRecordingToolbarItem(string name)
        {
            // Enum.Parse matches the name case-sensitively; an unknown or empty name throws
            // ArgumentException, and a null name throws ArgumentNullException, which derives from
            // it, so both are caught and None is returned. A numeric string such as "3" parses to
            // the value 3 even if no member has that value.
            Trace.LogEnter("RecognitionToolbar", "GetRecordingToolbarItem", "{0}", new object[] { name });
            global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems result =
            global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems.None;
            try
            {
                result = (global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems)Enum.Parse(typeof(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems), name);
            }
            catch (ArgumentException)
            {
                // its practically ok to eat it up since the Enum.Parse is used to convert a name to the Enum type.
            }
            return result;
        }

        /// <summary>
        /// Gets the type of the RTF toolbar item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The matching RTF toolbar item, or None if the name matches no item.</returns>
        private Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems GetRTFToolbarItem(string name)
        {

            // Same conversion as GetRecordingToolbarItem but against RTFToolbarItems; an unmatched
            // name returns None.
            Trace.LogEnter("RecognitionToolbar", "GetRTFToolbarItem", "{0}", new object[] { name });
            Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems result =
            Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.None;

            try
            {
                result = (Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems)Enum.Parse(typeof(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems), name);
            }
            catch (ArgumentException)
            {
                // its practically ok to eat it up since the Enum.Parse is used to convert a name to the Enum type.
            }
            return result;
        }

        /// <summary>
        /// Get Checked state of the tool matching the Key
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Checked state of the tool</returns>
        private bool GetCheckedStateByKey(string key)
        {
            // Returns false both when no tool has the key and when the tool is not a
            // StateButtonTool, so a false result does not tell the two apart.
            Trace.LogEnter("RecognitionToolbar", "GetCheckedStateByKey", "{0}", new object[] { key });
            StateButtonTool tool = this._tm.Tools[key] as StateButtonTool;
            return (tool != null && tool.Checked);
        }

        /// <summary>
        /// Overload Item Enabled property based on to the Key passed as a parameter
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Item Shared Props Enabled property value</returns>
        private bool GetEnabledByKey(string key)
        {
            // Reads SharedProps, which every placement of the tool shares, so the answer is the
            // same for a menu entry and a toolbar button; a missing key gives false.
            Trace.LogEnter("RecognitionToolbar", "GetEnabledByKey", "{0}", new object[] { key });
            ToolBase tool = this._tm.Tools[key];
            return (tool != null && tool.SharedProps.Enabled);
        }

        /// <summary>
        /// Gets the visible.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Whether the tool is visible.</returns>
        public bool GetVisible(string key)
        {
            // Also read from SharedProps, so a tool hidden through SetVisible reports false
            // wherever it is placed; a missing key gives false.
            Trace.LogEnter("RecognitionToolbar", "GetVisible", "{0}", new object[] { key });
            ToolBase tool = this._tm.Tools[key];
            return (tool != null && tool.SharedProps.Visible);
        }

        /// <summary>
        /// Set item IsActiveTool property. Use this method when you want ot open popup menu by 
        /// shortcut key
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="value">Property value</param>
        public void SetActive(object item, bool value)
        {
            // The key comes from item.ToString, so an enum value such as RecorderToolbarItems.Save
            // looks up the Save tool; item must not be null, and a missing key changes nothing.
            Trace.LogEnter("RecognitionToolbar", "SetActive", "{0}", new object[] { value });
            ToolBase tool = this._tm.Tools[item.ToString()];
            if(tool != null)
            {
                tool.IsActiveTool = value;
            }
        }
        /// <summary>
        /// Sets the visible.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetVisible(object item, bool value)
        {
            Trace.LogEnter("RecognitionToolbar", "SetVisible", "{0}", new object[] { value });
            // The flag is raised around the change so any ToolClick fired meanwhile is ignored by
            // _tm_ToolClick. Visibility lives in SharedProps, so hiding a tool removes it from
            // every menu and toolbar that shows it.
            this._fromModel = true;
            ToolBase tool = this._tm.Tools[item.ToString()];
            if (tool != null)
            {
                tool.SharedProps.Visible = value;
            }
            this._fromModel = false;
        }

        /// <summary>
        /// Gets the enabled.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>the value of the enabled state of a particular Recording Item</returns>
        internal bool GetEnabled(object item)
        {
            Trace.LogEnter("RecognitionToolbar", "GetEnabled");
            // Any object works as long as its ToString gives a tool key; values of either item
            // enum qualify.
            return GetEnabledByKey(item.ToString());
        }


        /// <summary>
        /// Sets the enable.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">if set to <c>false</c> [value].</param>
        public void SetEnable(object item, bool value)
        {
            Trace.LogEnter("RecognitionToolbar", "SetEnable", "{0}", new object[] { value });
            // Goes through the same guarded path as SetChecked, with setCheckedProperty false,
            // which writes SharedProps.Enabled on any kind of tool.
            SetCheckedOrEnabled(item, value, false);
        }

        /// <summary>
        /// Sets the checked.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetChecked(object item, bool value)
        {
            Trace.LogEnter("RecognitionToolbar", "SetChecked", "{0}", new object[] { value });
            // Only StateButtonTools are changed; for a plain button the call has no effect.
            SetCheckedOrEnabled(item, value, true);

        }

        /// <summary>
        /// Sets the checked or enabled.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="setCheckedProperty">if set to <c>true</c> [set checked property].</param>
        protected virtual void SetCheckedOrEnabled(object item, bool value, bool setCheckedProperty)
        {
            Trace.LogEnter("RecognitionToolbar", "SetCheckedOrEnabled", "{0}, {1}", new object[] { value, setCheckedProperty });
            // A null item returns before the flag is touched. Otherwise _fromModel is raised for
            // the whole change and cleared in the finally block, so it is false again even when
            // the body throws.
            if (item == null)
            {
                return;
            }

            try
            {

                this._fromModel = true;
                string key = item.ToString();

                // Checking Exists first keeps an unregistered key from reaching the indexer; such
                // a key makes the call do nothing.
                if (_tm.Tools.Exists(key))
                {
                    ToolBase tool = this._tm.Tools[key];
                    if (tool != null)
                    {
                        if (setCheckedProperty)
                        {
                            // A checked change on a tool that is not a StateButtonTool is ignored,
                            // e.g. SetChecked with Stop leaves Stop untouched because Stop is a
                            // plain ButtonTool.
                            StateButtonTool buttonTool = this._tm.Tools[key] as StateButtonTool;
                            if(buttonTool != null)
                            {
                                buttonTool.Checked = value;
                            }
                        }
                        else
                        {
                            tool.SharedProps.Enabled = value;
                        }
                    }
                }
            }
            catch
            {
                //eating it up for recorder does not have checkbox
            }
            finally
            {
                this._fromModel = false;
            }
        }

        /// <summary>
        /// Gets the checked.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>the value of the checked state of a particular Recording Item</returns>
        internal bool GetChecked(object item)
        {
            Trace.LogEnter("RecognitionToolbar", "GetChecked");
            // Returns false for a missing key or a tool without a checked state, as
            // GetCheckedStateByKey does.
            return GetCheckedStateByKey(item.ToString());
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">Based on the state of the different controls the font change would be handled</param>
        internal void SetFont(Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems item, string value)
        {
            Trace.LogEnter("RecognitionToolbar", "SetFont", "{0}", new object[] { value });

            // Only the Font and FontSize items are honoured; any other item is ignored. The value
            // is written as a string, e.g. "12", matching the string data values of the size list,
            // and this method itself raises no FontChanged.
            if (item == Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.Font || item == Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems.FontSize)
            {
                (this._tm.Tools[item.ToString()] as ComboBoxTool).Value = value;
            }
        }
        /// <summary>
        /// Sets the button text.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="newValue">The new value.</param>
        internal void SetButtonText(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems item, string newValue)
        {
            Trace.LogEnter("RecognitionToolbar", "SetButtonText", "{0}", new object[] { newValue });
            // Caption sits in SharedProps, so the new text appears on every menu entry and toolbar
            // button for this item; a key with no tool is ignored.
            ToolBase tool = this._tm.Tools[item.ToString()];
            if (tool != null)
            {
                tool.SharedProps.Caption = newValue;
            }
        }

        /// <summary>
        /// Sets the button icon.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="icon">The icon.</param>
        internal void SetButtonIcon(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems item, System.Drawing.Bitmap icon)
        {
            Trace.LogEnter("RecognitionToolbar", "SetButtonIcon");
            // Only the small appearance image is replaced, on every placement of the tool; the
            // large appearance is not touched, and a missing key is ignored.
            ToolBase tool = this._tm.Tools[item.ToString()];
            if (tool != null)
            {
                tool.SharedProps.AppearancesSmall.Appearance.Image = icon;
            }    
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>text on the button</returns>
        internal string GetButtonText(global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems item)
        {
            Trace.LogEnter("RecognitionToolbar", "GetButtonText");
            // Returns an empty string rather than null when no tool has the key, so callers can
            // use the result without a null check.
            ToolBase tool = this._tm.Tools[item.ToString()];
            if (tool != null)
            {
                return tool.SharedProps.Caption;
            }
            return "";
        }
        /// <summary>
        /// Applies the hotkeys.
        /// </summary>
        /// <param name="hotkeys">The hotkey tyoe.</param>
        internal void ApplyHotkeys(HotkeyItem[] hotkeys)
        {
            Trace.LogEnter("RecognitionToolbar", "ApplyHotkeys");
            // Items are applied in array order; when two items target the same tool, the later
            // shortcut wins because ApplyHotkey overwrites SharedProps.Shortcut. hotkeys must not
            // be null.
            foreach (HotkeyItem hi in hotkeys)
            {
                ApplyHotkey(hi);
            }
        }

        /// <summary>
        /// Applies the hotkey.
        /// </summary>
        /// <param name="hi">The hi.</param>
        internal void ApplyHotkey(HotkeyItem hi)
        {
            Trace.LogEnter("RecognitionToolbar", "ApplyHotkey");
            // HotkeyTab is tested as flags: the item is used when its Toolbar bit is set, so a
            // value combining Toolbar with another tab still applies here.
            if ((hi.HotkeyTab & enHotkeyTab.Toolbar) != enHotkeyTab.Toolbar)
            {
                return;
            }
            Nullable<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> recorderToolbarItem;
            Nullable<Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems> rtfToolbarItem;
            
            // The function ID selects the tool; the RTF output is consulted only when the recorder
            // output is null, so recorder items take priority.
            GetToolbarItem(hi.Function.FuncID, out recorderToolbarItem, out rtfToolbarItem);

            string key = "";
            if(recorderToolbarItem != null)
            {
                key = recorderToolbarItem.ToString();
            }
            else if (rtfToolbarItem != null)
            {
                key = rtfToolbarItem.ToString();
            }

            // An ID with no mapping leaves both outputs null, the key stays empty and the method
            // returns without touching any tool.
            if (String.IsNullOrEmpty(key)) { return; }

            if (this._tm.Tools.Exists(key))
            {
                ToolBase tool = this._tm.Tools[key];
                // The scan code is cast straight to Shortcut and the modifier bits are ORed in
                // from the Keys modifier values, which Shortcut shares. For example, if ScanCode
                // holds the Keys value of F5 (0x74) with Ctrl and Shift set, the result is 0x74 |
                // 0x20000 | 0x10000 = 0x30074, the same value as Shortcut.CtrlShiftF5.
                Shortcut scut = (Shortcut)hi.ScanCode;
                if (hi.Alt)
                {
                    scut |= (Shortcut)Keys.Alt;
                }
                if (hi.Ctrl)
                {
                    scut |= (Shortcut)Keys.Control;
                }
                if (hi.Shift)
                {
                    scut |= (Shortcut)Keys.Shift;
                }

                // Set through SharedProps, so the shortcut belongs to the tool wherever it is
                // placed and replaces any shortcut set earlier.
                tool.SharedProps.Shortcut = scut;

            }
        }
        /// <summary>
        /// Removes the focus from menu bar.
        /// </summary>
        public void RemoveFocusFromMenuBar()
        {
            // Walks only the popups attached directly to the menu bar, so nested menus such as
            // Volume are not visited themselves. An open popup is closed before its active flag is
            // cleared, and both checks make the call harmless when nothing is open or active.
            Trace.LogEnter("RecognitionToolbar", "RemoveFocusFromMenuBar");
            if (this._menuBar == null || this._menuBar.NonInheritedTools == null)
            {
                return;
            }
            foreach (ToolBase tool in this._menuBar.NonInheritedTools)
            {
                PopupMenuTool menu = tool as PopupMenuTool;
                if ( menu != null)
                {
                    if ( menu.IsOpen )
                    {
                        menu.ClosePopup();
                    }
                    if (menu.IsActiveTool)
                    {
                        menu.IsActiveTool = false;
                    }

                }
            }
        }

        /// <summary>
        /// Unchecks the dictation propertes button.
        /// </summary>
        internal void UncheckDictPropToolbarButton()
        {
            // The ToolClick handler is detached while Checked changes, so a click raised by that
            // change is not forwarded, then attached again; this has the same effect as the
            // _fromModel flag used by the setters. If the handler was attached once before the
            // call, it is attached once after it.
            Trace.LogEnter("RecognitionToolbar", "UncheckDictPropToolbarButton");
            try
            {
                this._tm.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(_tm_ToolClick);
            }
            catch { }
            this._btnDictationProperties.Checked = false;
            this._tm.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(_tm_ToolClick);
        }

        /// <summary>
        /// Records the tool click.
        /// </summary>
        public event Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> RecordingToolClick
        {
            // Subscription without a lock: read the current delegate, build the combined one, and
            // store it with CompareExchange only if the field still holds what was read; if
            // another thread changed it meanwhile, the loop retries with the newer value, so
            // concurrent add and remove calls do not lose a subscription.
            add
            {
                Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> tempHandler;
                Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> oldValue = this._recordingToolClicked;
                do
                {
                    tempHandler = oldValue;
                    Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> newValue = (Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems>)Delegate.Combine(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._recordingToolClicked, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
            // Same retry loop with Delegate.Remove; removing a handler that was never added leaves
            // the invocation list unchanged.
            remove
            {
                Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> tempHandler;
                Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> oldValue = this._recordingToolClicked;
                do
                {
                    tempHandler = oldValue;
                    Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems> newValue = (Action<global::SpeechExec.Recognition.Settings.UI.Enums.RecorderToolbarItems>)Delegate.Remove(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._recordingToolClicked, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
        }

        /// <summary>
        /// Occurs when [RTF tool click].
        /// </summary>
        public event Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler RtfToolClick
        {
            // Same compare-and-swap subscription pattern as RecordingToolClick, applied to
            // _rtfToolClicked.
            add
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler tempHandler;
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler oldValue = this._rtfToolClicked;
                do
                {
                    tempHandler = oldValue;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler newValue = (Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler)Delegate.Combine(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._rtfToolClicked, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
            // Mirrors the RecordingToolClick removal loop for _rtfToolClicked.
            remove
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler tempHandler;
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler oldValue = this._rtfToolClicked;
                do
                {
                    tempHandler = oldValue;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler newValue = (Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFToolClickedHandler)Delegate.Remove(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._rtfToolClicked, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
        }


        /// <summary>
        /// Occurs when [font changed].
        /// </summary>
        public event Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler FontChanged
        {
            // Same compare-and-swap subscription pattern, applied to _fontChanged.
            add
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler tempHandler;
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler oldValue = this._fontChanged;
                do
                {
                    tempHandler = oldValue;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler newValue = (Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler)Delegate.Combine(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._fontChanged, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
            // Mirrors the other removal loops for _fontChanged.
            remove
            {
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler tempHandler;
                Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler oldValue = this._fontChanged;
                do
                {
                    tempHandler = oldValue;
                    Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler newValue = (Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers.RTFFontChangedHandler)Delegate.Remove(tempHandler, value);
                    oldValue = Interlocked.CompareExchange(ref this._fontChanged, newValue, tempHandler);
                } while (oldValue != tempHandler);
            }
        }

        /// <summary>
        /// Sets a value indicating whether [is dictation properties button checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is dictation properties button checked]; otherwise, <c>false</c>.
        /// </value>
        internal bool IsDictationPropertiesButtonChecked
        {
            // Write-only; the click handler is detached around the assignment so setting the state
            // from code does not raise RecordingToolClick for RecordingOptionsMenu. It writes the
            // field directly rather than looking the tool up by key.
            set
            {
                try
                {
                    this._tm.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(_tm_ToolClick);
                }
                catch { }
                this._btnDictationProperties.Checked = value;
                this._tm.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(_tm_ToolClick);
            }
        }

        /// <summary>
        /// Begins the update. Prevents flicker while updating controls on the toolbar
        /// </summary>
        internal void BeginUpdate()
        {
            // Must be paired with EndUpdate, since the manager stays suspended until the matching
            // call. Exceptions from the manager are swallowed, so a failed call returns silently.
            Trace.LogEnter("RecognitionToolbar", "BeginUpdate");
            try
            {
                _tm.BeginUpdate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        internal void EndUpdate()
        {
            // Ends a suspension started by BeginUpdate; as there, any exception from the manager
            // is swallowed.
            Trace.LogEnter("RecognitionToolbar", "EndUpdate");
            try
            {
                _tm.EndUpdate();
            }
            catch
            {
            }
        }
        #endregion private methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds _tm, which was constructed with it in InitializeComponent, so
            // disposing the container releases the toolbars manager; base.Dispose then disposes
            // the child panel and dock areas.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tm = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.RecognitionToolbar_Fill_Panel = new System.Windows.Forms.Panel();
            this._RecognitionToolbar_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RecognitionToolbar_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RecognitionToolbar_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._tm)).BeginInit();
            this.SuspendLayout();
            // 
            // _tm
            // 
            this._tm.DesignerFlags = 1;
            this._tm.DockWithinContainer = this;
            // 
            // RecognitionToolbar_Fill_Panel
            // 
            this.RecognitionToolbar_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.RecognitionToolbar_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RecognitionToolbar_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.RecognitionToolbar_Fill_Panel.Name = "RecognitionToolbar_Fill_Panel";
            this.RecognitionToolbar_Fill_Panel.Size = new System.Drawing.Size(150, 150);
            this.RecognitionToolbar_Fill_Panel.TabIndex = 0;
            // 
            // _RecognitionToolbar_Toolbars_Dock_Area_Left
            // 
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.Transparent;
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.Name = "_RecognitionToolbar_Toolbars_Dock_Area_Left";
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 150);
            this._RecognitionToolbar_Toolbars_Dock_Area_Left.ToolbarsManager = this._tm;
            // 
            // _RecognitionToolbar_Toolbars_Dock_Area_Right
            // 
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.Transparent;
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(150, 0);
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.Name = "_RecognitionToolbar_Toolbars_Dock_Area_Right";
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 150);
            this._RecognitionToolbar_Toolbars_Dock_Area_Right.ToolbarsManager = this._tm;
            // 
            // _RecognitionToolbar_Toolbars_Dock_Area_Top
            // 
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.Transparent;
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.Name = "_RecognitionToolbar_Toolbars_Dock_Area_Top";
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(150, 0);
            this._RecognitionToolbar_Toolbars_Dock_Area_Top.ToolbarsManager = this._tm;
            // 
            // _RecognitionToolbar_Toolbars_Dock_Area_Bottom
            // 
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.Transparent;
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.Name = "_RecognitionToolbar_Toolbars_Dock_Area_Bottom";
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(150, 0);
            this._RecognitionToolbar_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._tm;
            // 
            // RecognitionToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RecognitionToolbar_Fill_Panel);
            this.Controls.Add(this._RecognitionToolbar_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RecognitionToolbar_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RecognitionToolbar_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RecognitionToolbar_Toolbars_Dock_Area_Bottom);
            this.Name = "RecognitionToolbar";
            ((System.ComponentModel.ISupportInitialize)(this._tm)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
