/*
 * Builds a toolbar control on an Infragistics UltraToolbarsManager: a main menu bar plus
 * recording, workflow, edit and format toolbars. It turns clicks, font edits and hotkeys into
 * events for the hosting code. The constructor first creates the menus and recorder tools, then
 * the edit and format tools that reuse several of them, and only then attaches handlers. Each
 * created tool is registered both with the manager and in a key-to-tool dictionary. Clicks are
 * dispatched by parsing the tool key back into a recorder or RTF enum value, and a flag makes the
 * click handler ignore clicks while the host itself changes tool state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Styling;
using SpeechExec.Recognition.Settings.UI.Enums;
using System.Collections.Generic;
using SpeechExec.Recognition.Settings.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
namespace Zentevik.GALNENIA.SpeechExec.Correction.UI.Toolbar
{
    /// <summary>
    ///     The correction toolbar control.
    ///     Based on the Infragistics ultratoolbarsmanager.
    /// </summary>
    public class CorrectionToolbar : UserControl
    {
        #region ButtonStyle Constants
        /// <summary>
        /// Group names written into InstanceProps.ButtonGroup; tools that share one of these
        /// strings, such as Cut, Copy and Paste, belong to the same group. Print and Preview share
        /// ButtonGroup_Print even though the two buttons are created in different methods.
        /// </summary>
        private const string ButtonGroup_Print = "ButtonGroup_Print";
        private const string ButtonGroup_CutCopyPaste = "ButtonGroup_CutCopyPaste";
        private const string ButtonGroup_UndoRedo = "ButtonGroup_UndoRedo";
        private const string ButtonGroup_BoldItalicUnderlineStrikethrough = "ButtonGroup_BoldItalicUnderlineStrikethrough";
        private const string ButtonGroup_BulletNumbering = "ButtonGroup_BulletNumbering";
        private const string ButtonGroup_Align = "ButtonGroup_Align";
        private const string ButtonGroup_Font = "ButtonGroup_Font";
        #endregion

        // Public events
        #region Events

        /// <summary>
        ///     Occurs when a recording toolbar button has been clicked.
        /// </summary>
        public event Action<RecorderToolbarItems> RecordingToolClick;

        /// <summary>
        ///     Occurs when a RTF toolbar button has been clicked.
        /// </summary>
        public event RTFToolClickedHandler RtfToolClick;

        /// <summary>
        /// Font has been changed
        /// </summary>
        public event RTFFontChangedHandler FontChanged;

        /// <summary>
        /// Font has been changed
        /// </summary>
        public event VoidDelegate FontChangedFromToolbar;

        #endregion

        // Private members
        #region Private members

        private bool _fromModel;

        // Menus
        private UltraToolbar _menuBar;
        /// <summary>
        /// Popup menus: File, Edit, Dictation, Settings and Help sit on the menu bar, while Volume,
        /// Speed and Tone are nested inside Settings, each holding its own increase and decrease
        /// buttons.
        /// </summary>
        private PopupMenuTool _menuFile;
        private PopupMenuTool _menuEdit;
        private PopupMenuTool _menuDictation;
        private PopupMenuTool _menuSettings;
        private PopupMenuTool _menuHelp;
        private PopupMenuTool _menuVolume;
        private PopupMenuTool _menuSpeed;
        private PopupMenuTool _menuTone;
        
        // toolbars
        private UltraToolbar _workflowToolbar;
        /// <summary>
        /// The recording toolbar is docked in row 1 when it is built, while the workflow, edit and
        /// format toolbars get their places from ToolbarHelper.SetToolbarPositions in the
        /// constructor.
        /// </summary>
        private UltraToolbar _recordingToolbar;
        private UltraToolbar _editToolbar;
        private UltraToolbar _formatToolbar;

        //Workflow toolbar
        private ButtonTool _btnSave;
        /// <summary>
        /// Finish and Suspend appear only in the File menu, while Save and Close are also placed on
        /// the workflow toolbar.
        /// </summary>
        private ButtonTool _btnFinish;
        private ButtonTool _btnSuspend;
        private ButtonTool _btnClose;

        // Record toolbar
        private StateButtonTool _stateBtnPlayPause;
        private ButtonTool _btnStop;
        private ButtonTool _btnHome;
        /// <summary>
        /// Play/pause, fast rewind and fast forward are StateButtonTools and so carry a Checked
        /// state that SetChecked and GetChecked can reach; the other transport buttons are plain
        /// ButtonTools.
        /// </summary>
        private StateButtonTool _stateBtnFastRewind;
        private StateButtonTool _stateBtnFastForward;
        private ButtonTool _btnEnd;
        /// <summary>
        /// Volume, Speed and Tone sit on the recording toolbar, while their increase and decrease
        /// buttons are reachable through the Settings submenus and through hotkeys mapped in
        /// GetToolbarItem.
        /// </summary>
        private ButtonTool _btnVolume;
        private ButtonTool _btnVolumeIncrease;
        private ButtonTool _btnVolumeDecrease;
        private ButtonTool _btnSpeed;
        private ButtonTool _btnSpeedIncrease;
        private ButtonTool _btnSpeedDecrease;
        private ButtonTool _btnTone;
        private ButtonTool _btnToneIncrease;
        private ButtonTool _btnToneDecrease;
        /// <summary>
        /// This state button appears on the workflow toolbar and in the Settings menu;
        /// IsDictationPropertiesButtonChecked and UncheckDictPropToolbarButton change its Checked
        /// state while the click handler is detached.
        /// </summary>
        private StateButtonTool _btnDictationProperties;
        private ButtonTool _btnHelp;
        /// <summary>
        /// Created with no hosted control; AttachVolumeMeterControlToToolbar supplies one later,
        /// and the tool sits on the recording toolbar right after the transport buttons.
        /// </summary>
        private ControlContainerTool _contVolumeMeter;

        // Edit & Format
        private ButtonTool _btnPrint;
        private ButtonTool _btnPrintPreview;
        private ButtonTool _btnCut;
        private ButtonTool _btnCopy;
        private ButtonTool _btnPaste;
        /// <summary>
        /// Find and Print are RTF items but are created in CreateCorrectionToolbar, so they exist
        /// before CreateRtfToolbar places them on the edit toolbar and in the File and Edit menus.
        /// </summary>
        private ButtonTool _btnFind;
        private ButtonTool _btnUndo;
        private ButtonTool _btnRedo;
        /// <summary>
        /// Character, list and alignment toggles; SetChecked and GetChecked read and write their
        /// Checked state by key through the dictionary.
        /// </summary>
        private StateButtonTool _stateBtnBold;
        private StateButtonTool _stateBtnItalic;
        private StateButtonTool _stateBtnUnderline;
        private StateButtonTool _stateBtnStrikeout;
        private StateButtonTool _stateBtnBullet;
        private StateButtonTool _stateBtnNumbering;
        private StateButtonTool _stateBtnLeftAlign;
        private StateButtonTool _stateBtnCenterAlign;
        private StateButtonTool _stateBtnRightAlign;
        /// <summary>
        /// The font name and size editors report their values through FontChanged when the dropdown
        /// closes or Return is pressed, not through the ToolClick dispatch.
        /// </summary>
        private FontListTool _fltFontName;
        private ComboBoxTool _cbFontSize;

        // Designer components
        private IContainer components;
        /// <summary>
        /// _tm is created inside the components container in InitializeComponent, so Dispose
        /// releases it together with the container.
        /// </summary>
        private UltraToolbarsManager _tm;
        private Panel CorrectionToolbar_Fill_Panel;
        private UltraToolbarsDockArea _CorrectionToolbar_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _CorrectionToolbar_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _CorrectionToolbar_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _CorrectionToolbar_Toolbars_Dock_Area_Bottom;

        #endregion

        /// <summary>
        /// Maps each tool key to its tool for the Set and Get methods. Dictionary.Add throws on a
        /// duplicate key, so each key can be added only once across both create methods. Popup
        /// menus are never added, so those methods treat menu keys as unknown.
        /// </summary>
        private IDictionary<string, ToolBase> _dictToolbarItems = new Dictionary<string, ToolBase>();

        #region Constructors

        /// <summary>
        /// Create a new instance of the <B>CorrectionToolbar</B> class
        /// </summary>
        public CorrectionToolbar()
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(CorrectionToolbar));

            // InitializeComponent must run first because it creates _tm, which every later step
            // uses.
            InitializeComponent();
            try
            {
                // BeginUpdate pairs with EndUpdate in the finally block, so the manager resumes
                // updating even if building a toolbar throws.
                _tm.BeginUpdate();  //to improve performance when setting properties

                // Manager-wide restrictions and the style set are applied before any toolbar or
                // tool exists.
                InitializeToolbar();

                //To prohibit a 2010 style Ribbon on a Windows 7 machine
                _tm.Ribbon.Visible = false;

                // The order matters. CreateCorrectionToolbar creates the menus and the Print,
                // Find, Help, Save, Finish, Suspend and Close buttons, and CreateRtfToolbar then
                // adds these to the edit and format toolbars and the File and Edit menus. Swapping
                // the two calls would hand null fields to those collections.
                CreateCorrectionToolbar();
                CreateRtfToolbar();
                // Only the workflow, edit and format toolbars are positioned here; the menu bar
                // and the recording toolbar keep the DockedRow values they were given when built.
                ToolbarHelper.SetToolbarPositions(new[] { _workflowToolbar, _editToolbar, _formatToolbar });
            }
            finally
            {
                _tm.EndUpdate();
            }

            // Handlers are attached after CreateRtfToolbar because the font name and size tools
            // they hook into exist only from that point on.
            InitializeEvents();

        }

        /// <summary>
        /// Maps a hotkey function ID to the toolbar item it triggers, and sets at most one of the
        /// two outputs. Transport, workflow, volume, speed, pitch and help IDs give a recorder
        /// item, while copy, cut, paste, bold, italic and underline give an RTF item. For example,
        /// ffunPitchIncrease yields recorderToolbarItem = ToneIncrease and rtfToolbarItem = null.
        /// ffunNone leaves both outputs null.
        /// </summary>
        public static void GetToolbarItem(enHotkeyableFunctionIDs funcID, out RecorderToolbarItems? recorderToolbarItem, out RTFToolbarItems? rtfToolbarItem)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetToolbarItem));
            // Both outputs start as null, so every path that does not throw, including ffunNone,
            // leaves them defined.
            recorderToolbarItem = null;
            rtfToolbarItem = null;
            switch (funcID)
            {
                case enHotkeyableFunctionIDs.ffunDictationProperties:
                    recorderToolbarItem = RecorderToolbarItems.DictationProperties;
                    break;
                case enHotkeyableFunctionIDs.ffunStop:
                    recorderToolbarItem = RecorderToolbarItems.Stop;
                    break;
                case enHotkeyableFunctionIDs.ffunPlay:
                    recorderToolbarItem = RecorderToolbarItems.Play_Pause;
                    break;
                case enHotkeyableFunctionIDs.ffunFastForward:
                    recorderToolbarItem = RecorderToolbarItems.FastForward;
                    break;
                case enHotkeyableFunctionIDs.ffunFastRewind:
                    recorderToolbarItem = RecorderToolbarItems.FastRewind;
                    break;
                case enHotkeyableFunctionIDs.fffunFinish:
                    recorderToolbarItem = RecorderToolbarItems.Finish;
                    break;
                case enHotkeyableFunctionIDs.fffunSuspend:
                    recorderToolbarItem = RecorderToolbarItems.Suspend;
                    break;
                case enHotkeyableFunctionIDs.ffunClose:
                    recorderToolbarItem = RecorderToolbarItems.Close;
                    break;
                case enHotkeyableFunctionIDs.ffunVolumeIncrease:
                    recorderToolbarItem = RecorderToolbarItems.VolumeIncrease;
                    break;
                case enHotkeyableFunctionIDs.ffunVolumeDecrease:
                    recorderToolbarItem = RecorderToolbarItems.VolumeDecrease;
                    break;
                case enHotkeyableFunctionIDs.ffunStartOfDocument:
                    recorderToolbarItem = RecorderToolbarItems.Home;
                    break;
                case enHotkeyableFunctionIDs.ffunEndOfDocument:
                    recorderToolbarItem = RecorderToolbarItems.End;
                    break;
                case enHotkeyableFunctionIDs.ffunHelp:
                    recorderToolbarItem = RecorderToolbarItems.Help;
                    break;
                case enHotkeyableFunctionIDs.ffunCopy:
                    rtfToolbarItem = RTFToolbarItems.Copy;
                    break;
                case enHotkeyableFunctionIDs.ffunCut:
                    rtfToolbarItem = RTFToolbarItems.Cut;
                    break;
                case enHotkeyableFunctionIDs.ffunPaste:
                    rtfToolbarItem = RTFToolbarItems.Paste;
                    break;
                case enHotkeyableFunctionIDs.ffunBold:
                    rtfToolbarItem = RTFToolbarItems.Bold;
                    break;
                case enHotkeyableFunctionIDs.ffunItalic:
                    rtfToolbarItem = RTFToolbarItems.Italic;
                    break;
                case enHotkeyableFunctionIDs.ffunUnderline:
                    rtfToolbarItem = RTFToolbarItems.Underline;
                    break;
                case enHotkeyableFunctionIDs.ffunSpeedIncrease:
                    recorderToolbarItem = RecorderToolbarItems.SpeedIncrease;
                    break;
                case enHotkeyableFunctionIDs.ffunSpeedDecrease:
                    recorderToolbarItem = RecorderToolbarItems.SpeedDecrease;
                    break;
                case enHotkeyableFunctionIDs.ffunPitchIncrease:
                    recorderToolbarItem = RecorderToolbarItems.ToneIncrease;
                    break;
                case enHotkeyableFunctionIDs.ffunPitchDecrease:
                    recorderToolbarItem = RecorderToolbarItems.ToneDecrease;
                    break;
                case enHotkeyableFunctionIDs.ffunNone:
                    break;
                default:
                    // Any other ID throws. A hotkeyable function with no case here therefore makes
                    // ApplyHotkey throw for any item on the HkGALNENIASpeex tab that uses it.
                    throw new NotImplementedException($"The FuncID {funcID} has no assigned item");
            }
        }

        /// <summary>
        /// Hooks the manager's ToolClick for all buttons and menu items, plus the closeup and
        /// key-down events of the two font editors. DeinitializeEvents removes the same five
        /// handlers, and the UseRibbon setter adds them again.
        /// </summary>
        private void InitializeEvents()
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(InitializeEvents));

            _tm.ToolClick += _tm_ToolClick;

            _fltFontName.AfterToolCloseup += OnFontNameAfterToolCloseup;
            _fltFontName.ToolKeyDown += OnFontNameToolKeyDown;

            _cbFontSize.AfterToolCloseup += OnFontSizeAfterToolCloseup;
            _cbFontSize.ToolKeyDown += OnFontSizeToolKeyDown;
        }

        /// <summary>
        /// Detaches the five handlers added by InitializeEvents, each in its own try block, so a
        /// failure on one still lets the remaining ones be removed.
        /// </summary>
        private void DeinitializeEvents()
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(DeinitializeEvents));

            try
            {
                _tm.ToolClick -= _tm_ToolClick;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }
            
            try
            {
                _fltFontName.AfterToolCloseup -= OnFontNameAfterToolCloseup;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }

            try
            {
                _fltFontName.ToolKeyDown -= OnFontNameToolKeyDown;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }

            try
            {
                _cbFontSize.AfterToolCloseup -= OnFontSizeAfterToolCloseup;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }

            try
            {
                _cbFontSize.ToolKeyDown -= OnFontSizeToolKeyDown;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }
        }

        /// <summary>
        /// Sets restrictions for the whole manager before any toolbar is added: no quick customize
        /// button, no floating, and docking refused on all four sides. Each toolbar later repeats
        /// some of these settings in its own Settings.
        /// </summary>
        private void InitializeToolbar()
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(InitializeToolbar));

            _tm.ShowQuickCustomizeButton    = false;
            _tm.ToolbarSettings.AllowFloating   = DefaultableBoolean.False;
            _tm.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _tm.ToolbarSettings.AllowDockTop    = DefaultableBoolean.False;
            _tm.ToolbarSettings.AllowDockLeft   = DefaultableBoolean.False;
            _tm.ToolbarSettings.AllowDockRight  = DefaultableBoolean.False;

            // Set the global style settings
            customControlInitialize();
        }

        /// <summary>
        /// Applies the custom toolbar initialization and the style set of the toolbars manager.
        /// </summary>
        private void customControlInitialize()
        {
            
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(customControlInitialize));

            ToolbarHelper.CustomToolbarInitialize(_tm);

            _tm.StyleSetName = RecognitionUIStyleConstants.ULTRATOOLBARMAN_CORRED_TRANSPARENT_MENU;
        }

        /// <summary>
        /// Puts the given control into the volume meter container tool on the recording toolbar.
        /// The lookup finds the tool because it was created with
        /// nameof(RecorderToolbarItems.VolumeMeter), which gives the same text as the enum value's
        /// ToString. The cast assumes the tool stored under that key is a ControlContainerTool and
        /// throws otherwise.
        /// </summary>
        internal void AttachVolumeMeterControlToToolbar(Control volumeMeter)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(AttachVolumeMeterControlToToolbar));

            ((ControlContainerTool)_tm.Tools[RecorderToolbarItems.VolumeMeter.ToString()]).Control = volumeMeter;
        }

        #endregion

        #region ToolbarProcessing

        /// <summary>
        /// Emulates a click on the toolbar item with the given key
        /// </summary>
        /// <param name="key"></param>
        public void ClickOnAToolbarItem(string key)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(ClickOnAToolbarItem), "{0}", key);

            // The tool is looked up in the manager rather than in the dictionary, and nothing
            // happens unless the lookup yields a tool.
            var tool = _tm.Tools[key];
            if (tool != null)
            {             
                // Uses the same dispatch as a real click: the key is parsed as a recorder item
                // first and as an RTF item only if that fails. A key naming a member of both enums
                // is therefore treated as a recorder item, and a key matching neither raises no
                // event.
                var recorderToolbarItem = GetRecordingToolbarItem(key);
                if (recorderToolbarItem == RecorderToolbarItems.Nothing)
                {
                    var rtfItem = GetRTFToolbarItem(key);
                    if (rtfItem != RTFToolbarItems.Nothing)
                    {
                        HandleRTFToolbarClicked(rtfItem, tool);                      

                    }
                }
                else
                {
                    HandleRecordingToolbarClicked(recorderToolbarItem, tool);
                }
            }
           

           
        }

        /// <summary>
        /// Routes each manager click to the recorder or RTF handler by parsing the clicked tool's
        /// key. Example: clicking Stop gives the key "Stop", which parses to
        /// RecorderToolbarItems.Stop and raises RecordingToolClick(Stop).
        /// </summary>
        private void _tm_ToolClick(object sender, ToolClickEventArgs e)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(_tm_ToolClick));
            
            // Clicks raised while SetVisible, SetEnable or SetChecked change a tool are dropped
            // here, so changes made by the host are not reported back to it as user clicks.
            if (_fromModel)
            {
                return;
            }
            
            var recorderToolbarItem = GetRecordingToolbarItem(e.Tool.Key);

            // Recorder items take precedence; RTF parsing is tried only when the key is not a
            // recorder item name.
            if (recorderToolbarItem == RecorderToolbarItems.Nothing)
            {
                // try the RTF toolbar
                var item = GetRTFToolbarItem(e.Tool.Key);
                // Keys matching neither enum raise no event at all.
                if (item != RTFToolbarItems.Nothing)
                {
                    HandleRTFToolbarClicked(item, e.Tool);
                }
            }
            else
            {
                HandleRecordingToolbarClicked(recorderToolbarItem, e.Tool);
            }
                
        }

        /// <summary>
        ///     event handler for any keydown event in the font name editfield
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFontNameToolKeyDown(object sender, ToolKeyEventArgs e)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(OnFontNameToolKeyDown));

            // check if its a Return
            if (e.KeyCode == Keys.Return)
            {
                // Only Return commits the typed font name. FontChanged additionally needs a
                // non-null Value, while FontChangedFromToolbar is raised on every Return, even
                // when the value is null.
                if (FontChanged != null && _fltFontName.Value != null)
                {
                    FontChanged(RTFToolbarItems.FontName, _fltFontName.Value.ToString());
                }

                if (FontChangedFromToolbar != null)
                {
                    FontChangedFromToolbar();
                }
            }
        }

        /// <summary>
        ///     event handler for an event on font name editfield
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFontNameAfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Runs after the dropdown closes, whether or not a different font was picked, and
            // reports the current Value as text.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(OnFontNameAfterToolCloseup));

            if (FontChanged != null && _fltFontName.Value != null)
            {
                FontChanged(RTFToolbarItems.FontName, _fltFontName.Value.ToString());
            }

            if (FontChangedFromToolbar != null)
            {
                FontChangedFromToolbar();
            }

        }

        /// <summary>
        ///     event handler for any keydown event in the font size editfield
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFontSizeToolKeyDown(object sender, ToolKeyEventArgs e)
        {
            // Same pattern as the font name editor, for the size box. The size arrives as
            // Value.ToString(); for example, choosing 14 and pressing Return raises
            // FontChanged(FontSize, "14") and then FontChangedFromToolbar.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(OnFontSizeToolKeyDown));

            // check for Return
            if (e.KeyCode == Keys.Return)
            {
                if (FontChanged != null && _cbFontSize.Value != null)
                {
                    FontChanged(RTFToolbarItems.FontSize, _cbFontSize.Value.ToString());
                }

                if (FontChangedFromToolbar != null)
                {
                    FontChangedFromToolbar();
                }
            }
        }

        /// <summary>
        ///     event handler for an event on font size editfield
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFontSizeAfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Mirrors OnFontSizeToolKeyDown without the Return check, so every closeup of the size
            // dropdown reports the current value.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(OnFontSizeAfterToolCloseup));

            if (FontChanged != null && _cbFontSize.Value != null)
            {
                FontChanged(RTFToolbarItems.FontSize, _cbFontSize.Value.ToString());
            }

            if (FontChangedFromToolbar != null)
            {
                FontChangedFromToolbar();
            }

        }

        /// <summary>
        /// Handle the toolbar button depending on the get item. Mostly delegate the actions to the application that uses the toolbar control.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="tool"></param>
        private void HandleRecordingToolbarClicked(RecorderToolbarItems item, ToolBase tool)
        {
            // Both branches raise RecordingToolClick with the same item, so state buttons and
            // plain buttons are reported alike. The tool's Checked state is not passed along; the
            // host can read it through GetChecked.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(HandleRecordingToolbarClicked));

            var stateButtonTool1 = tool as StateButtonTool;
            if (stateButtonTool1 != null)
            {
                if (RecordingToolClick != null)
                {
                    RecordingToolClick(item);
                }
            }
            else if (RecordingToolClick != null)
            {
                RecordingToolClick(item);
            }

        }


        /// <summary>
        /// RTFs the toolbar clicked.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="tool">The tool.</param>
        private void HandleRTFToolbarClicked(RTFToolbarItems item, ToolBase tool)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(HandleRTFToolbarClicked));

            // Font name and size are excluded because their values reach the host through
            // FontChanged from the closeup and key-down handlers, not as clicks.
            if (tool.Key == RTFToolbarItems.FontName.ToString() || tool.Key == RTFToolbarItems.FontSize.ToString())
            {
                return;
            }

            // For a ButtonTool, the second argument of RtfToolClick is always false. Otherwise the
            // tool is cast to StateButtonTool and its Checked value is passed.
            var buttonTool = tool as ButtonTool;

            if (buttonTool != null)
            {
                if (RtfToolClick != null)
                {
                    RtfToolClick(item, false);
                }
            }
            else
            {
                var stateButtonTool = tool as StateButtonTool;
                if (RtfToolClick != null)
                {
                    RtfToolClick(item, stateButtonTool.Checked);
                }
            }
        }
        #endregion

        #region RTF Toolbar Handling
        /// <summary>
        /// Creates the rtf toolbar.
        /// </summary>
        private void CreateRtfToolbar()
        {
            // Builds the edit and format toolbars and their tools, and registers each new tool in
            // the dictionary and the manager. It then fills the edit toolbar, the format toolbar
            // and the File and Edit menus. It depends on CreateCorrectionToolbar having already
            // created the Print, Find, Help, Save, Finish, Suspend and Close buttons and both
            // menus.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(CreateRtfToolbar));

            //Create new Toolbars
            _editToolbar = new UltraToolbar(nameof(Toolbars.EditTlBar))
            {
                Settings =
                {
                    AllowCustomize = DefaultableBoolean.False,
                    AllowDockBottom = DefaultableBoolean.False,
                    AllowDockLeft = DefaultableBoolean.False,
                    AllowDockRight = DefaultableBoolean.False,
                    AllowFloating = DefaultableBoolean.False,
                    AllowHiding = DefaultableBoolean.False
                }
            };

            // Unlike the edit toolbar, the format toolbar does not set AllowCustomize, so that
            // setting keeps its default.
            _formatToolbar = new UltraToolbar(nameof(Toolbars.FormatTlBar))
            {
                Settings =
                {
                    AllowDockBottom = DefaultableBoolean.False,
                    AllowDockLeft = DefaultableBoolean.False,
                    AllowDockRight = DefaultableBoolean.False,
                    AllowFloating = DefaultableBoolean.False,
                    AllowHiding = DefaultableBoolean.False
                }
            };

            // --- Create ToolbarItems 
            _btnPrintPreview = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Preview);
            // Preview joins ButtonGroup_Print together with the Print button created in
            // CreateCorrectionToolbar.
            _btnPrintPreview.InstanceProps.ButtonGroup = ButtonGroup_Print;
            AddToolBaseToDictionary(_btnPrintPreview);

            _btnCut = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Cut);
            _btnCut.InstanceProps.ButtonGroup = ButtonGroup_CutCopyPaste;
            AddToolBaseToDictionary(_btnCut);

            _btnCopy = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Copy);
            _btnCopy.InstanceProps.ButtonGroup = ButtonGroup_CutCopyPaste;
            AddToolBaseToDictionary(_btnCopy);

            _btnPaste = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Paste);
            _btnPaste.InstanceProps.ButtonGroup = ButtonGroup_CutCopyPaste;
            AddToolBaseToDictionary(_btnPaste);

            _btnUndo = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Undo);
            _btnUndo.InstanceProps.ButtonGroup = ButtonGroup_UndoRedo;
            AddToolBaseToDictionary(_btnUndo);

            _btnRedo = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Redo);
            _btnRedo.InstanceProps.ButtonGroup = ButtonGroup_UndoRedo;
            AddToolBaseToDictionary(_btnRedo);
            
            // Bold, italic, underline and strikethrough share one group; numbering and bullets,
            // and then the three alignments, follow in groups of their own.
            _stateBtnBold = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Bold);
            _stateBtnBold.InstanceProps.ButtonGroup = ButtonGroup_BoldItalicUnderlineStrikethrough;
            AddToolBaseToDictionary(_stateBtnBold);

            _stateBtnItalic = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Italic);
            _stateBtnItalic.InstanceProps.ButtonGroup = ButtonGroup_BoldItalicUnderlineStrikethrough;
            AddToolBaseToDictionary(_stateBtnItalic);

            _stateBtnUnderline = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Underline);
            _stateBtnUnderline.InstanceProps.ButtonGroup = ButtonGroup_BoldItalicUnderlineStrikethrough;
            AddToolBaseToDictionary(_stateBtnUnderline);

            _stateBtnStrikeout = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Strikethrough);
            _stateBtnStrikeout.InstanceProps.ButtonGroup = ButtonGroup_BoldItalicUnderlineStrikethrough;
            AddToolBaseToDictionary(_stateBtnStrikeout);

            _stateBtnNumbering = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Numbering);
            _stateBtnNumbering.InstanceProps.ButtonGroup = ButtonGroup_BulletNumbering;
            AddToolBaseToDictionary(_stateBtnNumbering);

            _stateBtnBullet = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.Bullets);
            _stateBtnBullet.InstanceProps.ButtonGroup = ButtonGroup_BulletNumbering;
            AddToolBaseToDictionary(_stateBtnBullet);

            _stateBtnLeftAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.AlignLeft);
            _stateBtnLeftAlign.InstanceProps.ButtonGroup = ButtonGroup_Align;
            AddToolBaseToDictionary(_stateBtnLeftAlign);

            _stateBtnCenterAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.AlignCenter);
            _stateBtnCenterAlign.InstanceProps.ButtonGroup = ButtonGroup_Align;
            AddToolBaseToDictionary(_stateBtnCenterAlign);

            _stateBtnRightAlign = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RTFToolbarItems.AlignRight);
            _stateBtnRightAlign.InstanceProps.ButtonGroup = ButtonGroup_Align;
            AddToolBaseToDictionary(_stateBtnRightAlign);

            // Keyed by the FontName enum name, so SetFont and HandleRTFToolbarClicked can find it
            // with RTFToolbarItems.FontName.ToString(). It is added to the dictionary directly
            // rather than through AddToolBaseToDictionary, with the same effect apart from the
            // trace entry.
            _fltFontName = new FontListTool(RTFToolbarItems.FontName.ToString())
            {
                SharedProps = {Caption = ToolbarStrings.TOOL_CAPTION_FONTNAME},
                InstanceProps =
                {
                    ButtonGroup = ButtonGroup_Font,
                    Width = 140
                }
            };
            _dictToolbarItems.Add(_fltFontName.Key, _fltFontName);

            _cbFontSize = new ComboBoxTool(RTFToolbarItems.FontSize.ToString())
            {
                DropDownStyle = DropDownStyle.Default,
                SharedProps = {Caption = ToolbarStrings.TOOL_CAPTION_FONTSIZE}
            };

            var sizeItems = new ValueList(0);

            // Runs for i = 8 to 30 inclusive, giving 23 sizes. Each item stores the number as a
            // string in both DataValue and DisplayText, the same string form that SetFont assigns
            // and FontChanged reports.
            for (var i = 8; i < 31; i++)
            {
                // add the items here
                var item = new ValueListItem {DataValue = i.ToString(), DisplayText = i.ToString()};
                sizeItems.ValueListItems.Add(item);
            }
            _cbFontSize.ValueList = sizeItems;
            _cbFontSize.InstanceProps.ButtonGroup = ButtonGroup_Font;
            _cbFontSize.InstanceProps.Width = 45;
            _dictToolbarItems.Add(_cbFontSize.Key, _cbFontSize);

            // Both toolbars are added to the manager before any tool instance is placed on them.
            _tm.Toolbars.Add(_formatToolbar);
            _tm.Toolbars.Add(_editToolbar);

            // -- Add all toolitems to the toolmanager
            _tm.Tools.Add(_btnPrintPreview);
            // Every tool is registered in the manager's Tools collection before its instances are
            // added to toolbars and menus below.
            _tm.Tools.Add(_btnCut);
            _tm.Tools.Add(_btnCopy);
            _tm.Tools.Add(_btnPaste);
            _tm.Tools.Add(_btnUndo);
            _tm.Tools.Add(_btnRedo);
            _tm.Tools.Add(_stateBtnBold);
            _tm.Tools.Add(_stateBtnItalic);
            _tm.Tools.Add(_stateBtnUnderline);
            _tm.Tools.Add(_stateBtnStrikeout);
            _tm.Tools.Add(_stateBtnNumbering);
            _tm.Tools.Add(_stateBtnBullet);
            _tm.Tools.Add(_stateBtnLeftAlign);
            _tm.Tools.Add(_stateBtnCenterAlign);
            _tm.Tools.Add(_stateBtnRightAlign);
            _tm.Tools.Add(_fltFontName);
            _tm.Tools.Add(_cbFontSize);

            
            // -- Add the buttons to the edit toolbar
            _editToolbar.Tools.Add(_btnPrint);
            // The edit toolbar starts with _btnPrint and ends with _btnFind, both registered with
            // the manager earlier by CreateCorrectionToolbar.
            _editToolbar.Tools.Add(_btnPrintPreview);
            _editToolbar.Tools.Add(_btnCut);
            _editToolbar.Tools.Add(_btnCopy);
            _editToolbar.Tools.Add(_btnPaste);
            _editToolbar.Tools.Add(_btnUndo);
            _editToolbar.Tools.Add(_btnRedo);
            _editToolbar.Tools.Add(_btnFind);

            // IsFirstInGroup is set on the instance on this toolbar only. The separators come
            // before Cut and before Undo, so Find shares the last group with Undo and Redo.
            _editToolbar.Tools[_btnCut.Key].InstanceProps.IsFirstInGroup = true;
            _editToolbar.Tools[_btnUndo.Key].InstanceProps.IsFirstInGroup = true;

            // -- Add the buttons to the format toolbar
            _formatToolbar.Tools.Add(_fltFontName);
            _formatToolbar.Tools.Add(_cbFontSize);
            _formatToolbar.Tools.Add(_stateBtnBold);
            _formatToolbar.Tools.Add(_stateBtnItalic);
            _formatToolbar.Tools.Add(_stateBtnUnderline);
            _formatToolbar.Tools.Add(_stateBtnStrikeout);
            _formatToolbar.Tools.Add(_stateBtnNumbering);
            _formatToolbar.Tools.Add(_stateBtnBullet);
            _formatToolbar.Tools.Add(_stateBtnLeftAlign);
            _formatToolbar.Tools.Add(_stateBtnCenterAlign);
            _formatToolbar.Tools.Add(_stateBtnRightAlign);
            // _btnHelp, created with the recorder items, is reused as the last tool on the format
            // toolbar.
            _formatToolbar.Tools.Add(_btnHelp);

            // Separators come before Bold, before LeftAlign and before Help. Font name and size
            // thus form the first group, and numbering and bullets share a group with the
            // character styles.
            _formatToolbar.Tools[_stateBtnBold.Key].InstanceProps.IsFirstInGroup = true;
            _formatToolbar.Tools[_stateBtnLeftAlign.Key].InstanceProps.IsFirstInGroup = true;
            _formatToolbar.Tools[_btnHelp.Key].InstanceProps.IsFirstInGroup = true;
            
            // -- Add buttons to _menuFile, use the SAME toolitems as for the _editToolbar
            _menuFile.Tools.Add(_btnSave);
            // The File menu reuses tool objects already on other toolbars, so their SharedProps,
            // such as Enabled, Visible and Shortcut, apply in every place the tool appears.
            _menuFile.Tools.Add(_btnFinish);
            _menuFile.Tools.Add(_btnSuspend);
            _menuFile.Tools.Add(_btnPrint);
            _menuFile.Tools.Add(_btnPrintPreview);
            _menuFile.Tools.Add(_btnClose);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuFile);
            
            _menuEdit.Tools.Add(_btnUndo);
            _menuEdit.Tools.Add(_btnRedo);
            _menuEdit.Tools.Add(_btnCut);
            _menuEdit.Tools.Add(_btnCopy);
            _menuEdit.Tools.Add(_btnPaste);
            _menuEdit.Tools.Add(_btnFind);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuEdit);

            // In the File menu the separators come before Print and before Close; the Edit menu
            // splits before Cut and before Find. These lookups rely on the tool keys matching the
            // enum names.
            _menuFile.Tools[RTFToolbarItems.Print.ToString()].InstanceProps.IsFirstInGroup = true;
            _menuEdit.Tools[RTFToolbarItems.Cut.ToString()].InstanceProps.IsFirstInGroup = true;
            _menuEdit.Tools[RTFToolbarItems.Find.ToString()].InstanceProps.IsFirstInGroup = true;
            _menuFile.Tools[RecorderToolbarItems.Close.ToString()].InstanceProps.IsFirstInGroup = true;
            
        }
        #endregion

        /// <summary>
        /// Adds the tool base to dictionary.
        /// </summary>
        /// <param name="tool">The tool.</param>
        private void AddToolBaseToDictionary(ToolBase tool)
        {
            // Dictionary.Add throws ArgumentException if a tool with the same key is already
            // stored, so each tool can pass through here only once.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(AddToolBaseToDictionary));

            _dictToolbarItems.Add(tool.Key, tool);
        }



      

        #region Toolbar Creation
        /// <summary>
        /// Creates the correction toolbar.
        /// </summary>
        private void CreateCorrectionToolbar()
        {
            // Creates the menu bar, the recording and workflow toolbars, the eight popup menus and
            // all recorder tools plus Print and Find. It registers them, then fills the menus and
            // toolbars. The menu bar is docked in row 0 and the recording toolbar in row 1, while
            // the workflow toolbar gets no row here.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(CreateCorrectionToolbar));

            //Create new Toolbars
            _menuBar = new UltraToolbar(nameof(Toolbars.MenuTlBar))
            {
                Settings =
                {
                    CaptionPlacement = TextPlacement.BelowImage,
                    AllowFloating = DefaultableBoolean.False,
                    AllowCustomize = DefaultableBoolean.False,
                    AllowDockBottom = DefaultableBoolean.False,
                    AllowDockLeft = DefaultableBoolean.False,
                    AllowDockRight = DefaultableBoolean.False,
                    AllowHiding = DefaultableBoolean.False,
                    GrabHandleStyle = GrabHandleStyle.Standard,
                    FillEntireRow = DefaultableBoolean.True,
                    UseLargeImages = DefaultableBoolean.False
                },
                DockedColumn = 0,
                DockedRow = 0,
                //free this for own placement
                IsMainMenuBar = true
            };

            _recordingToolbar = new UltraToolbar(nameof(Toolbars.RecordingTlBar))
            {
                Settings =
                {
                    AllowCustomize = DefaultableBoolean.False,
                    AllowDockBottom = DefaultableBoolean.False,
                    AllowDockLeft = DefaultableBoolean.False,
                    AllowDockRight = DefaultableBoolean.False,
                    AllowFloating = DefaultableBoolean.False,
                    AllowHiding = DefaultableBoolean.False,
                    GrabHandleStyle = GrabHandleStyle.Standard,
                    FillEntireRow = DefaultableBoolean.True,
                    UseLargeImages = DefaultableBoolean.True
                },
                DockedColumn = 0,
                DockedRow = 1
            };

            _workflowToolbar = new UltraToolbar(nameof(Toolbars.WorkflowTlBar))
            {
                Settings =
                {
                    AllowCustomize = DefaultableBoolean.False,
                    AllowDockBottom = DefaultableBoolean.False,
                    AllowDockLeft = DefaultableBoolean.False,
                    AllowDockRight = DefaultableBoolean.False,
                    AllowFloating = DefaultableBoolean.False,
                    AllowHiding = DefaultableBoolean.False,
                    GrabHandleStyle = GrabHandleStyle.Standard
                }
            };

            // Popup menus are keyed by PopupMenus enum names; they are registered with the manager
            // but never with the dictionary.
            _menuFile = new PopupMenuTool(nameof(PopupMenus.File))
            {
                SharedProps = { Caption = ToolbarStrings.MENU_CAPTION_FILE }
            };

            _menuEdit = new PopupMenuTool(nameof(PopupMenus.Edit))
            {
                SharedProps = { Caption = ToolbarStrings.MENU_CAPTION_EDIT }
            };

            _menuDictation = new PopupMenuTool(nameof(PopupMenus.Dictation))
            {
                SharedProps = { Caption = ToolbarStrings.MENU_CAPTION_DICTATION }
            };

            _menuSettings = new PopupMenuTool(nameof(PopupMenus.Settings))
            {
                SharedProps = { Caption = ToolbarStrings.MENU_CAPTION_SETTINGS }
            };

            _menuHelp = new PopupMenuTool(nameof(PopupMenus.Help))
            {
                SharedProps = { Caption = ToolbarStrings.MENU_CAPTION_HELP }
            };

            // Volume, Speed and Tone are submenus with captions from ToolbarStrings and small
            // images from ToolbarImages; only Volume's InstanceProps sets IsFirstInGroup.
            _menuVolume = new PopupMenuTool(nameof(PopupMenus.Volume))
            {
                SharedProps =
                {
                    Caption              = ToolbarStrings.TOOL_CAPTION_VOLUME,
                    AppearancesSmall =
                    {
                        Appearance = {Image = ToolbarImages.Volume_s}
                    }
                },
                InstanceProps = { IsFirstInGroup = true }
            };

            _menuSpeed = new PopupMenuTool(nameof(PopupMenus.Speed))
            {
                SharedProps =
                {
                    Caption              = ToolbarStrings.TOOL_CAPTION_SPEED,
                    AppearancesSmall =
                    {
                        Appearance = {Image = ToolbarImages.Speed_s}
                    }
                }
            };

            _menuTone = new PopupMenuTool(nameof(PopupMenus.Tone))
            {
                SharedProps =
                {
                    Caption              = ToolbarStrings.TOOL_CAPTION_TONE,
                    AppearancesSmall =
                    {
                        Appearance = {Image = ToolbarImages.Tone_s}
                    }
                }
            };

            // Workflow buttons get no ButtonGroup; they go into the dictionary here and are
            // registered with the manager further below.
            _btnSave = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Save);
            AddToolBaseToDictionary(_btnSave);

            _btnFinish = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Finish);
            AddToolBaseToDictionary(_btnFinish);

            _btnSuspend = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Suspend);
            AddToolBaseToDictionary(_btnSuspend);

            _btnClose = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Close);
            AddToolBaseToDictionary(_btnClose);
            
            // RECORDING
            _stateBtnPlayPause = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RecorderToolbarItems.Play_Pause);
            AddToolBaseToDictionary(_stateBtnPlayPause);
            
            _btnStop = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Stop);
            AddToolBaseToDictionary(_btnStop);
            
            _btnHome = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Home);
            AddToolBaseToDictionary(_btnHome);
            
            // Fast rewind and fast forward are state buttons like play/pause, so their Checked
            // state can be set and read by key.
            _stateBtnFastRewind = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RecorderToolbarItems.FastRewind);
            AddToolBaseToDictionary(_stateBtnFastRewind);
            
            _stateBtnFastForward = ToolbarHelper.CreateStateButtonToolForInfraToolbar(RecorderToolbarItems.FastForward);
            AddToolBaseToDictionary(_stateBtnFastForward);
            
            _btnEnd = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.End);
            AddToolBaseToDictionary(_btnEnd);
            
            _btnVolume = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Volume);
            AddToolBaseToDictionary(_btnVolume);
            
            _btnVolumeIncrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.VolumeIncrease);
            AddToolBaseToDictionary(_btnVolumeIncrease);
            
            _btnVolumeDecrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.VolumeDecrease);
            AddToolBaseToDictionary(_btnVolumeDecrease);
            
            _btnSpeed = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Speed);
            AddToolBaseToDictionary(_btnSpeed);
            
            _btnSpeedIncrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.SpeedIncrease);
            AddToolBaseToDictionary(_btnSpeedIncrease);
            
            _btnSpeedDecrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.SpeedDecrease);
            AddToolBaseToDictionary(_btnSpeedDecrease);
            
            _btnTone = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Tone);
            AddToolBaseToDictionary(_btnTone);
            
            _btnToneIncrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.ToneIncrease);
            AddToolBaseToDictionary(_btnToneIncrease);
            
            _btnToneDecrease = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.ToneDecrease);
            AddToolBaseToDictionary(_btnToneDecrease);
            
            _btnDictationProperties =
                ToolbarHelper.CreateStateButtonToolForInfraToolbar(RecorderToolbarItems.DictationProperties);
            AddToolBaseToDictionary(_btnDictationProperties);

            _btnHelp = ToolbarHelper.CreateButtonToolForInfraToolbar(RecorderToolbarItems.Help);            
            AddToolBaseToDictionary(_btnHelp);

            // Created with no hosted control; AttachVolumeMeterControlToToolbar supplies one later
            // through the manager lookup.
            _contVolumeMeter = new ControlContainerTool(nameof(RecorderToolbarItems.VolumeMeter));
            AddToolBaseToDictionary(_contVolumeMeter);

            // CreateRtfToolbar relies on Find and Print already existing when it fills the edit
            // toolbar and the File and Edit menus.
            _btnFind = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Find);
            AddToolBaseToDictionary(_btnFind);

            _btnPrint = ToolbarHelper.CreateButtonToolForInfraToolbar(RTFToolbarItems.Print);
            _btnPrint.InstanceProps.ButtonGroup = ButtonGroup_Print;
            AddToolBaseToDictionary(_btnPrint);

            //combine toolbars
            _tm.Toolbars.Add(_menuBar);
            // The menu bar, recording and workflow toolbars are added to the manager here; the
            // edit and format toolbars follow in CreateRtfToolbar.
            _tm.Toolbars.Add(_recordingToolbar);
            _tm.Toolbars.Add(_workflowToolbar);

            // --- Add all toolitems to the toolmanager
            _tm.Tools.Add(_menuFile);
            // Root tools, the popup menus among them, are registered before the menu bar and the
            // menus receive instances of them.
            _tm.Tools.Add(_menuEdit);
            _tm.Tools.Add(_menuDictation);
            _tm.Tools.Add(_menuSettings);
            _tm.Tools.Add(_menuHelp);
            _tm.Tools.Add(_menuVolume);
            _tm.Tools.Add(_menuSpeed);
            _tm.Tools.Add(_menuTone);

            _tm.Tools.Add(_btnPrint);
            _tm.Tools.Add(_btnFind);

            _tm.Tools.Add(_btnSave);
            _tm.Tools.Add(_btnFinish);
            _tm.Tools.Add(_btnSuspend);
            _tm.Tools.Add(_btnClose);

            _tm.Tools.Add(_stateBtnPlayPause);
            _tm.Tools.Add(_btnStop);
            _tm.Tools.Add(_btnHome);
            _tm.Tools.Add(_stateBtnFastRewind);
            _tm.Tools.Add(_stateBtnFastForward);
            _tm.Tools.Add(_btnEnd);
            _tm.Tools.Add(_btnVolume);
            _tm.Tools.Add(_btnVolumeIncrease);
            _tm.Tools.Add(_btnVolumeDecrease);
            _tm.Tools.Add(_btnSpeed);
            _tm.Tools.Add(_btnSpeedIncrease);
            _tm.Tools.Add(_btnSpeedDecrease);
            _tm.Tools.Add(_btnTone);
            _tm.Tools.Add(_btnToneIncrease);
            _tm.Tools.Add(_btnToneDecrease);
            _tm.Tools.Add(_btnDictationProperties);
            _tm.Tools.Add(_btnHelp);
            _tm.Tools.Add(_contVolumeMeter);

            // -- Add menu tools to _menuBar toolbar, and add all toolitems
            _menuBar.NonInheritedTools.AddRange(new ToolBase[]
            {
                _menuFile, _menuEdit, _menuDictation, _menuSettings, _menuHelp
            });

            // Dictation --> 
            _menuDictation.Tools.Add(_stateBtnPlayPause);
            // The Dictation menu lists the six transport buttons in the order play/pause, stop,
            // home, rewind, forward, end, while the recording toolbar starts with Home.
            _menuDictation.Tools.Add(_btnStop);
            _menuDictation.Tools.Add(_btnHome);
            _menuDictation.Tools.Add(_stateBtnFastRewind);
            _menuDictation.Tools.Add(_stateBtnFastForward);
            _menuDictation.Tools.Add(_btnEnd);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuDictation);


            // Settings 
            _menuSettings.Tools.Add(_btnDictationProperties);
            // Volume, Speed and Tone are nested inside Settings, and each gets its own increase
            // and decrease buttons. Small images are then applied to Settings and to each submenu
            // separately.
            _menuSettings.Tools.Add(_menuVolume);
            _menuVolume.Tools.Add(_btnVolumeIncrease);
            _menuVolume.Tools.Add(_btnVolumeDecrease);

            _menuSettings.Tools.Add(_menuSpeed);
            _menuSpeed.Tools.Add(_btnSpeedIncrease);
            _menuSpeed.Tools.Add(_btnSpeedDecrease);

            _menuSettings.Tools.Add(_menuTone);
            _menuTone.Tools.Add(_btnToneIncrease);
            _menuTone.Tools.Add(_btnToneDecrease);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuSettings);

            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuVolume);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuSpeed);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuTone);

            // Help
            _menuHelp.Tools.Add(_btnHelp);
            ToolbarHelper.ApplySmallImagesForMenuAppearance(_menuHelp);

            _menuBar.IsMainMenuBar = true; //free this for own placement

            // ----- workflow toolbar
            _workflowToolbar.Tools.Add(_btnSave);
            // The workflow toolbar shows Save, Close and, after a separator, the dictation
            // properties button; Finish and Suspend are left to the File menu.
            _workflowToolbar.Tools.Add(_btnClose);
            _workflowToolbar.Tools.Add(_btnDictationProperties);
            _workflowToolbar.Tools[_btnDictationProperties.Key].InstanceProps.IsFirstInGroup = true;

            // ----- recording toolbar
            _recordingToolbar.Tools.Add(_btnHome);
            // The recording toolbar order is Home, rewind, play/pause, stop, forward, End, the
            // volume meter, and then the Volume, Speed and Tone buttons.
            _recordingToolbar.Tools.Add(_stateBtnFastRewind);
            _recordingToolbar.Tools.Add(_stateBtnPlayPause);
            _recordingToolbar.Tools.Add(_btnStop);
            _recordingToolbar.Tools.Add(_stateBtnFastForward);
            _recordingToolbar.Tools.Add(_btnEnd);
            _recordingToolbar.Tools.Add(_contVolumeMeter);
            _recordingToolbar.Tools.Add(_btnVolume);
            _recordingToolbar.Tools.Add(_btnSpeed);
            _recordingToolbar.Tools.Add(_btnTone);

            
}
        
        /// <summary>
        /// Gets the recording toolbar item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private RecorderToolbarItems GetRecordingToolbarItem(string name)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetRecordingToolbarItem), "{0}", name);

            // Enum.Parse throws ArgumentException for a name that is not in the enum, and the
            // catch turns that into Nothing. A null name throws ArgumentNullException, a subclass
            // of ArgumentException, which is caught the same way.
            try
            {
                return (RecorderToolbarItems) Enum.Parse(typeof (RecorderToolbarItems), name);
            }
            catch (ArgumentException)
            {
                return RecorderToolbarItems.Nothing;
            }
        }

        /// <summary>
        /// Gets the RTF toolbar item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private RTFToolbarItems GetRTFToolbarItem(string name)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetRTFToolbarItem), "{0}", name);

            RTFToolbarItems item;
            // The TryParse result is ignored. On failure, item is set to the enum's default (zero)
            // value, which callers then compare against Nothing.
            Enum.TryParse(name, out item);
            return item;
        }
        #endregion

        #region Public methods
   
        /// <summary>
        /// Return the state of the tool button: 
        /// Ckecked/not Checked for StateButtonTool
        /// </summary>
        /// <param name="key">the tool`s key in the toolbar collection </param>
        /// <returns></returns>
        private bool GetCheckedStateByKey(string key)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetCheckedStateByKey), "{0}", key);

            // Returns false both for an unknown key and for a tool that is not a StateButtonTool,
            // so false cannot tell an unchecked button from an absent one.
            if (_dictToolbarItems.ContainsKey(key))
            {
                var tool = _dictToolbarItems[key] as StateButtonTool;
                if (tool != null)
                {
                    return tool.Checked;
                }
            }

            return false;
        }

        private bool GetEnabledByKey(string key)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetEnabledByKey), "{0}", key);

            // Returns false for keys missing from the dictionary, so popup menu keys always read
            // as disabled here.
            if (_dictToolbarItems.ContainsKey(key))
            {
                var tool = _dictToolbarItems[key];
                if (tool != null)
                {
                    return tool.SharedProps.Enabled;
                }
            }

            return false;
        }

        /// <summary>
        /// gets the visibility of a toolbaritem
        /// </summary>
        /// <param name="key">the item's key in the toolbar collection </param>
        /// <returns></returns>
        public bool GetVisible(string key)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetVisible), "{0}", key);

            // As with GetEnabledByKey, an unknown key reads as not visible.
            if (_dictToolbarItems.ContainsKey(key))
            {
                var tool = _dictToolbarItems[key];
                if (tool != null)
                {
                    return tool.SharedProps.Visible;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Initialize all Shortcuts of Toolbaritems with user's hotkeys
        /// </summary>
        internal void ApplyHotkeys(HotkeyItem[] hotkeys)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(ApplyHotkeys));

            // Items are applied in order. When two items map to the same tool, the later shortcut
            // wins, because each assignment replaces SharedProps.Shortcut.
            foreach (var hkItem in hotkeys)
            {
                ApplyHotkey(hkItem);
            }

            // Print and Find get Ctrl plus a hard-coded key after the loop, so these two are set
            // last. Example: if the manager returned Keys.P (0x50), the shortcut would be 0x20000
            // | 0x50 = 0x20050, which is Shortcut.CtrlP.
            _menuFile.Tools[RTFToolbarItems.Print.ToString()].SharedProps.Shortcut = (Shortcut)((int)Keys.Control | ((int)RtfHotkeyManager.GetHardCodedShortCut(RTFToolbarItems.Print.ToString())));
            _menuEdit.Tools[RTFToolbarItems.Find.ToString()].SharedProps.Shortcut = (Shortcut)((int)Keys.Control | ((int)RtfHotkeyManager.GetHardCodedShortCut(RTFToolbarItems.Find.ToString())));
        }

        /// <summary>
        /// Apply hotkey to corresponding toolbar item
        /// </summary>
        /// <param name="hi">HotkeyItem to apply</param>
        private void ApplyHotkey(HotkeyItem hi)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(ApplyHotkey));

            // All bits of HkGALNENIASpeex must be present in HotkeyTab. Hotkeys that belong only
            // to other tabs are skipped.
            if ((hi.HotkeyTab & (int)enHotkeyTabs.HkGALNENIASpeex) != (int)enHotkeyTabs.HkGALNENIASpeex)
            {
                // Example with a hypothetical flag value of 4: a HotkeyTab of 6 passes (6 & 4 ==
                // 4), while 2 is skipped (2 & 4 == 0).
                return;
            }

            RecorderToolbarItems? recorderToolbarItem;
            RTFToolbarItems? rtfToolbarItem;
            // Only the function ID picks the target tool, and an ID with no case in GetToolbarItem
            // throws out of this method.
            GetToolbarItem(hi.Function.FuncID, out recorderToolbarItem, out rtfToolbarItem);
            // When set, the nullable's ToString gives the enum member name, which is used as the
            // tool key. If both outputs are null, as with ffunNone, the key stays empty and
            // nothing is assigned.
            var key = "";
            if (recorderToolbarItem.HasValue)
            {
                key = recorderToolbarItem.ToString();
            }
            else if (rtfToolbarItem.HasValue)
            {
                key = rtfToolbarItem.ToString();
            }

            if (string.IsNullOrEmpty(key))
            {
                return;
            }


            // Exists guards the indexer, so an item that maps to a key with no tool in the manager
            // is ignored.
            if (_tm.Tools.Exists(key))
            {
                var infraTool = _tm.Tools[key];
                // ScanCode is treated as a Keys code and the modifier bits are OR-ed in. Example:
                // ScanCode 66 (Keys.B) with Ctrl and Shift gives 0x42 | 0x20000 | 0x10000 =
                // 0x30042, which is Shortcut.CtrlShiftB.
                Shortcut sc = (Shortcut)hi.ScanCode;
                if (hi.Alt)
                {
                    sc |= (Shortcut)Keys.Alt;
                }

                if (hi.Ctrl)
                {
                    sc |= (Shortcut)Keys.Control;
                }

                if (hi.Shift)
                {
                    sc |= (Shortcut)Keys.Shift;
                }

                // Set through SharedProps, so the shortcut applies to the tool on every toolbar
                // and menu it appears in.
                infraTool.SharedProps.Shortcut = sc;
            }
        }

        /// <summary>
        /// Sets the visibility of item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetVisible(object item, bool value)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetVisible), "{0}", value);
            // _fromModel is raised for the whole change, so any ToolClick it causes is ignored.
            // The key is item.ToString(), so passing RecorderToolbarItems.Stop addresses the tool
            // keyed "Stop"; a null item or an unknown key changes nothing.
            _fromModel = true;
            if (item != null)
            {                
                var key = item.ToString();
                if (_dictToolbarItems.ContainsKey(key))
                {
                    var infraTool = _dictToolbarItems[item.ToString()];
                    if (infraTool != null)
                        infraTool.SharedProps.Visible = value;
                }                
            }
            _fromModel = false;
        }

        

        /// <summary>
        /// item must not be null, since its ToString is the lookup key; an unknown key returns
        /// false.
        /// </summary>
        internal bool GetEnabled(object item)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetEnabled));

            return GetEnabledByKey(item.ToString());
        }

        /// <summary>
        /// toggles the Enable state of an item
        /// </summary>
        public void SetEnable(object item, bool value)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetEnable), "{0}", value);
            try
            {
                // item must not be null, because ToString is called on it directly. The flag is
                // cleared in the finally block, so it is reset even if the assignment throws.
                _fromModel = true;
                var key = item.ToString();
                if (_dictToolbarItems.ContainsKey(key))
                {
                    var infraTool = _dictToolbarItems[item.ToString()];
                    infraTool.SharedProps.Enabled = value;
                }
            }
            finally
            {
                _fromModel = false;
            }

        }

        /// <summary>
        ///     toggles the Checked state of an item
        /// </summary>
        public void SetChecked(object item, bool value)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetChecked), "{0}", value);
            // Only StateButtonTools are affected; for other tool types or unknown keys the call
            // changes nothing.
            _fromModel = true;
            if (item != null)
            {                
                var key = item.ToString();
                if (_dictToolbarItems.ContainsKey(key))
                {
                    var tool = _dictToolbarItems[key] as StateButtonTool;
                    if (tool != null)
                    {
                        tool.Checked = value;
                    }
                }
                
            }
            _fromModel = false;
        }


        /// <summary>
        /// item must not be null; returns false for unknown keys and for tools without a Checked
        /// state.
        /// </summary>
        internal bool GetChecked(object item)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetChecked));

            return GetCheckedStateByKey(item.ToString());
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">The value.</param>
        internal void SetFont(RTFToolbarItems item, string value)
        {
            // Writes the value into the font name or size box, then raises FontChanged with the
            // box's current value; other items are ignored. Only the toolbar's own handlers raise
            // FontChangedFromToolbar, never this method. Example: SetFont(FontSize, "12") sets the
            // size box to "12" and then raises FontChanged(FontSize, "12").
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetFont), "{0}", value);

            if (item == RTFToolbarItems.FontName || item == RTFToolbarItems.FontSize)
            {
                var key = item.ToString();
                if (_dictToolbarItems.ContainsKey(key))
                {
                    // If the stored tool is not a ComboBoxTool, the value is not written, but the
                    // event below is still raised with whatever the box currently holds.
                    var tool = _dictToolbarItems[key] as ComboBoxTool;
                    if (tool != null)
                    {
                        tool.Value = value;
                    }
                }
            }
            
            switch (item)
            {
                case RTFToolbarItems.FontName:
                    if (FontChanged != null)
                    {
                        FontChanged(RTFToolbarItems.FontName, _fltFontName.Value.ToString());
                    }

                    break;
                case RTFToolbarItems.FontSize:
                    if (FontChanged != null)
                    {
                        FontChanged(RTFToolbarItems.FontSize, _cbFontSize.Value.ToString());
                    }

                    break;
            }
        }


        /// <summary>
        /// set button text
        /// </summary>
        /// <param name="item"></param>
        /// <param name="newValue"></param>
        internal void SetButtonText(RecorderToolbarItems item, string newValue)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetButtonText), "{0}", newValue);

            // Looks the tool up in the manager rather than the dictionary. The caption lives in
            // SharedProps, so it changes wherever the tool appears.
            var tool = _tm.Tools[item.ToString()];
            if (tool != null)
            {
                tool.SharedProps.Caption = newValue;
            }
        }

        /// <summary>
        /// sets the icon of a button
        /// </summary>
        /// <param name="item"></param>
        /// <param name="icon"></param>
        internal void SetButtonIcon(RecorderToolbarItems item, Bitmap icon)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(SetButtonIcon));

            // Only the small-image appearance is set; the recording toolbar is built with
            // UseLargeImages set to true.
            var tool = _tm.Tools[item.ToString()];
            if (tool != null)
            {
                tool.SharedProps.AppearancesSmall.Appearance.Image = icon;
            }
        }

        /// <summary>
        /// gets the text of a button
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal string GetButtonText(RecorderToolbarItems item)
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(GetButtonText));

            // Returns an empty string when the manager has no tool under the item's name.
            var tool = _tm.Tools[item.ToString()];
            if (tool != null)
            {
                return tool.SharedProps.Caption;
            }
            return "";
        }

        #endregion

        #region Cleanup
        private void DeInitToolbar()
        {
            // Detaches the handlers, then empties the dictionary and the manager's tool and
            // toolbar collections. After that it clears the tool lists of the toolbars and menus
            // still held by the fields. The fields keep their objects, so InitializeEvents can
            // reattach to the font tools afterwards, but nothing rebuilds the toolbars.
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(DeInitToolbar));

            DeinitializeEvents();

            // Once the dictionary is cleared, every Set and Get method that uses it finds no key
            // and does nothing or returns false.
            _dictToolbarItems.Clear();
            _tm.Tools.Clear();
            _tm.Toolbars.Clear();

            _workflowToolbar.Tools.Clear();
            _formatToolbar.Tools.Clear();
            _menuBar.Tools.Clear();
            _editToolbar.Tools.Clear();
            _recordingToolbar.Tools.Clear();

            _menuDictation.Tools.Clear();
            _menuFile.Tools.Clear();
            _menuHelp.Tools.Clear();
            _menuSettings.Tools.Clear();
            _menuVolume.Tools.Clear();
            _menuSpeed.Tools.Clear();
            _menuTone.Tools.Clear();
        }

       
        #endregion

    
        #region Private Members
        /// <summary>
        /// to test, if DictationProperties button has actually been clicked
        /// </summary>
        internal bool IsDictationPropertiesButtonChecked
        {
            set
            {
                // The click handler is detached while Checked changes, so the change raises no
                // RecordingToolClick, and it is reattached afterwards. This guards by detaching
                // rather than through _fromModel.
                try
                {
                    _tm.ToolClick -= _tm_ToolClick;
                }
                catch
                {
                    /* Notifier list for this object is empty - ignore exception */
                }

                _btnDictationProperties.Checked = value;

                _tm.ToolClick += _tm_ToolClick;
                
            }
        }

        internal void UncheckDictPropToolbarButton()
        {
            Trace.LogEnter(nameof(CorrectionToolbar), nameof(UncheckDictPropToolbarButton));

            // Same detach, set and reattach sequence as the IsDictationPropertiesButtonChecked
            // setter, with the value fixed to false.
            try
            {
                _tm.ToolClick -= _tm_ToolClick;
            }
            catch
            {
                /* Notifier list for this object is empty - ignore exception */
            }

            _btnDictationProperties.Checked = false;
            _tm.ToolClick += _tm_ToolClick;
        }

        internal bool UseRibbon
        {
            set
            {
                // Setting true tears the toolbars down through DeInitToolbar and then reattaches
                // the event handlers; setting false does nothing. The property has no getter.
                if (value)
                {
                    DeInitToolbar();
                    InitializeEvents();
                }
            }

        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns _tm, so disposing the container also releases the toolbars manager.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the manager inside the components container, plus a fill panel and four dock
        /// areas bound to the manager, with DockWithinContainer set to this control.
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup. The ribbon is made
        /// visible here and hidden again by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tm = new UltraToolbarsManager(this.components);
            this.CorrectionToolbar_Fill_Panel = new Panel();
            this._CorrectionToolbar_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this._CorrectionToolbar_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._CorrectionToolbar_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((ISupportInitialize)(this._tm)).BeginInit();
            this.SuspendLayout();
            // 
            // _tm
            // 
            this._tm.DesignerFlags = 1;
            this._tm.DockWithinContainer = this;
            this._tm.Office2007UICompatibility = false;
            this._tm.Ribbon.ApplicationMenu.Visible = false;
            this._tm.Ribbon.Visible = true;
            // 
            // CorrectionToolbar_Fill_Panel
            // 
            this.CorrectionToolbar_Fill_Panel.Cursor = Cursors.Default;
            this.CorrectionToolbar_Fill_Panel.Dock = DockStyle.Fill;
            this.CorrectionToolbar_Fill_Panel.Location = new Point(0, 0);
            this.CorrectionToolbar_Fill_Panel.Name = "CorrectionToolbar_Fill_Panel";
            this.CorrectionToolbar_Fill_Panel.Size = new Size(150, 150);
            this.CorrectionToolbar_Fill_Panel.TabIndex = 0;
            // 
            // _CorrectionToolbar_Toolbars_Dock_Area_Left
            // 
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.Location = new Point(0, 0);
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.Name = "_CorrectionToolbar_Toolbars_Dock_Area_Left";
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.Size = new Size(0, 150);
            this._CorrectionToolbar_Toolbars_Dock_Area_Left.ToolbarsManager = this._tm;
            // 
            // _CorrectionToolbar_Toolbars_Dock_Area_Right
            // 
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.Location = new Point(150, 0);
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.Name = "_CorrectionToolbar_Toolbars_Dock_Area_Right";
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.Size = new Size(0, 150);
            this._CorrectionToolbar_Toolbars_Dock_Area_Right.ToolbarsManager = this._tm;
            // 
            // _CorrectionToolbar_Toolbars_Dock_Area_Top
            // 
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.Name = "_CorrectionToolbar_Toolbars_Dock_Area_Top";
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.Size = new Size(150, 0);
            this._CorrectionToolbar_Toolbars_Dock_Area_Top.ToolbarsManager = this._tm;
            // 
            // _CorrectionToolbar_Toolbars_Dock_Area_Bottom
            // 
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.Location = new Point(0, 150);
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.Name = "_CorrectionToolbar_Toolbars_Dock_Area_Bottom";
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.Size = new Size(150, 0);
            this._CorrectionToolbar_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._tm;
            // 
            // CorrectionToolbar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.CorrectionToolbar_Fill_Panel);
            this.Controls.Add(this._CorrectionToolbar_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CorrectionToolbar_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CorrectionToolbar_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CorrectionToolbar_Toolbars_Dock_Area_Bottom);
            this.Name = "CorrectionToolbar";
            ((ISupportInitialize)(this._tm)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
