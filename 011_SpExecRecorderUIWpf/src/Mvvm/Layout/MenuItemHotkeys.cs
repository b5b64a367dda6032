/*
 * Looks up the shortcut text shown beside a recorder menu entry. Only entries in
 * MenuItemsWithHotkey get one: the entry is mapped by a switch to a hotkeyable function ID, and
 * that ID is searched in the hotkey array handed to the single shared instance through
 * SetHotkeyList. SetHotkeyList has to run before the menu items that display shortcuts are built,
 * because MenuItemTool copies the string once in its constructor. When no list is set or no hotkey
 * matches, the text is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    /// <summary>
    /// This class determines if a given menu item (from enum RecorderMenuItem) has a hotkey.
    /// If yes the normal functionality of the hotkey cannot work because of a focus method change: the recorder window has the focus and the recorde kernel will never see the hotkeys.
    /// Therefore the core listens to all hotkeys and sets a Boolean in System.Application.Current.Properties, where the recorder can determine what has been fired and if 
    /// it belongs to a given menu entry.
    /// </summary>
    public class MenuItemHotkeys
    {
        /// <summary>
        /// Gate for GetHotkeyString: each entry here has a case in
        /// MapRecorderMenuItemToHotkeyHotkeyableFunctionID, so the lookup never reaches that
        /// switch's throwing default. Adding an entry without a matching case would make
        /// GetHotkeyString throw for it.
        /// </summary>
        internal static readonly List<RecorderMenuItem> MenuItemsWithHotkey = new List<RecorderMenuItem>() 
        {
            RecorderMenuItem.Recording_Start,
            RecorderMenuItem.Recording_StartStop,
            RecorderMenuItem.Recording_Stop,
            RecorderMenuItem.Recording_AfterStop_StartNextRecording,
            RecorderMenuItem.Recording_AfterStop_SaveCurrentRecording,
            RecorderMenuItem.Recording_AfterStop_RedoCurrentRecording,
            RecorderMenuItem.Recording_AfterStop_DeleteCurrentRecording,
            RecorderMenuItem.Recording_PrepareStop,
            RecorderMenuItem.Recording_StopIfPrepareStop,
            RecorderMenuItem.Recording_Mode_Editor,
            RecorderMenuItem.Recording_Mode_Continued,
            RecorderMenuItem.Recording_Mode_InsertFromCursor,
            RecorderMenuItem.Recording_Mode_InsertByCueing,
            RecorderMenuItem.Recording_PlayPause,
            RecorderMenuItem.Recording_Cue_ToStart,
            RecorderMenuItem.Recording_Cue_ToEnd,
            RecorderMenuItem.Recording_Cue_ToCursor,
            RecorderMenuItem.Recording_Cue_ToLastMarkReturnPoint,
            RecorderMenuItem.Recording_Play_PreviousSentence,
            RecorderMenuItem.Recording_Play_NextSentence,
            RecorderMenuItem.Recording_Play_PreviousPage,
            RecorderMenuItem.Recording_Play_NextPage,
            RecorderMenuItem.Recording_SaveRecord,
            RecorderMenuItem.Record_SaveRecordWithoutAnalyzing,
            RecorderMenuItem.Record_CreateBookmark,
            RecorderMenuItem.Record_OpenRecord,
            RecorderMenuItem.Record_CloseRecord,
            RecorderMenuItem.Record_ToggleRepairMode,
            RecorderMenuItem.Record_OpenTextFileToRecord,
            RecorderMenuItem.Record_LogOnAllRecords, //this is enough for file and assigned jobs tab visibility
            RecorderMenuItem.MarkUnmarkCurrentRecord,
            RecorderMenuItem.Record_CallPrioritization
        };

        /// <summary>
        /// Null until SetHotkeyList is called; GetHotkeyString treats null as no hotkeys and
        /// returns empty text.
        /// </summary>
        private HotkeyItem[] _hotkeys;
        private static MenuItemHotkeys _inst;

        /// <summary>
        /// Created on first read and reused afterwards, so every caller shares the same hotkey list
        /// through this instance.
        /// </summary>
        public static MenuItemHotkeys I
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new MenuItemHotkeys();
                }
                return _inst;
            }
        }

        public void SetHotkeyList(HotkeyItem[] hotkeys)
        {
            Trace.LogEnter("MenuItemHotkeys", "SetHotkeyList");
            // Keeps the caller's array reference, so later changes to its elements are seen by
            // lookups; a new list replaces the old one, but text already copied into GestureText
            // stays as it was.
            _hotkeys = hotkeys;
        }

        public string GetHotkeyString(RecorderMenuItem menuItem)
        {
            Trace.LogEnter("MenuItemHotkeys", "GetHotkeyString");
            // Items outside the list return empty text here instead of reaching the switch, whose
            // default case throws.
            if (!MenuItemsWithHotkey.Contains(menuItem))
            {
                //this is not the entirely correct way, if no hotkey was assigned in the Common Setting Database. 
                //Anyway, this is a really rare case and we need to evolve the hotkey handling anyway - the entire approach is a hack...
                //...but the hotkey shown in the menu must not crash..
                return string.Empty;
            }

            var hotkeyableFunctionID = MapRecorderMenuItemToHotkeyHotkeyableFunctionID(menuItem);
            // If several hotkeys carry the same function ID, the first one in the array wins.
            // Example: Recording_Stop maps to enuHFIDRecorderStop, and the first HotkeyItem whose
            // Function.FuncID equals that value supplies ShortcutString.
            var hotkey = _hotkeys == null ? null : _hotkeys.FirstOrDefault(x => x.Function.FuncID == hotkeyableFunctionID);
            if (hotkey != null)
            {
                return hotkey.ShortcutString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps a menu entry to the function ID its hotkey is stored under. Any item without a case
        /// throws, so callers other than GetHotkeyString must pass only items that have a case.
        /// </summary>
        internal enHotkeyableFunctionIDs MapRecorderMenuItemToHotkeyHotkeyableFunctionID(RecorderMenuItem menuItem)
        {
            Trace.LogEnter("MenuItemHotkeys", "MapRecorderMenuItemToHotkeyHotkeyableFunctionID");
            switch (menuItem)
            {
                // Cases follow the order of MenuItemsWithHotkey; keep both in step when adding an
                // entry.
                case RecorderMenuItem.Recording_Start:
                    return enHotkeyableFunctionIDs.enuHFIDRecorderStart;
                case RecorderMenuItem.Recording_StartStop:
                    return enHotkeyableFunctionIDs.enuHFIDToggleRecord;
                case RecorderMenuItem.Recording_Stop:
                    return enHotkeyableFunctionIDs.enuHFIDRecorderStop;
                case RecorderMenuItem.Recording_AfterStop_StartNextRecording:
                    return enHotkeyableFunctionIDs.enuHFIDRecordNext;
                case RecorderMenuItem.Recording_AfterStop_SaveCurrentRecording:
                    return enHotkeyableFunctionIDs.enuHFIDRecordKeep;
                case RecorderMenuItem.Recording_AfterStop_RedoCurrentRecording:
                    return enHotkeyableFunctionIDs.enuHFIDRecordRedo;
                case RecorderMenuItem.Recording_AfterStop_DeleteCurrentRecording:
                    return enHotkeyableFunctionIDs.enuHFIDRecordDelete;
                case RecorderMenuItem.Recording_PrepareStop:
                    return enHotkeyableFunctionIDs.enuHFIDPrepareStop;
                case RecorderMenuItem.Recording_StopIfPrepareStop:
                    //Be careful, hotkey for RECORDER_RECORDING_STOP_IF_PREPARE_STOP is not in the list and so only a kind of a workaround is done here.
                    return enHotkeyableFunctionIDs.enuHFIDTogglePrepareStop;
                case RecorderMenuItem.Recording_Mode_Editor:
                    return enHotkeyableFunctionIDs.enuHFIDToggleEditorMode;
                case RecorderMenuItem.Recording_Mode_Continued:
                    return enHotkeyableFunctionIDs.enuHFIDToggleContinueMode;
                case RecorderMenuItem.Recording_Mode_InsertFromCursor:
                    return enHotkeyableFunctionIDs.enuHFIDModeInsertFromCursor;
                case RecorderMenuItem.Recording_Mode_InsertByCueing:
                    return enHotkeyableFunctionIDs.enuHFIDModeInsertModeByCueing;
                case RecorderMenuItem.Recording_PlayPause:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackPause;
                case RecorderMenuItem.Recording_Cue_ToStart:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackCueToStart;
                case RecorderMenuItem.Recording_Cue_ToEnd:
                    return enHotkeyableFunctionIDs.enuHFIDCueToEnd;
                case RecorderMenuItem.Recording_Cue_ToCursor:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackCueToCursor;
                case RecorderMenuItem.Recording_Cue_ToLastMarkReturnPoint:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackCueToLastMarkReturnPoint;
                case RecorderMenuItem.Recording_Play_PreviousSentence:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackPreviousSentence;
                case RecorderMenuItem.Recording_Play_NextSentence:
                    return enHotkeyableFunctionIDs.enuHFIDPlaybackNextSentence;
                case RecorderMenuItem.Recording_Play_PreviousPage:
                    return enHotkeyableFunctionIDs.enuHFIDCuePrevPageOrPara;
                case RecorderMenuItem.Recording_Play_NextPage:
                    return enHotkeyableFunctionIDs.enuHFIDCueNextPageOrPara;
                case RecorderMenuItem.Recording_SaveRecord:
                    return enHotkeyableFunctionIDs.enuHFIDSaveRecord;
                // Shares its function ID with Recording_SaveRecord, so both entries show the same
                // shortcut.
                case RecorderMenuItem.Record_SaveRecordWithoutAnalyzing:
                    return enHotkeyableFunctionIDs.enuHFIDSaveRecord;
                case RecorderMenuItem.Record_CreateBookmark:
                    return enHotkeyableFunctionIDs.enuHFIDCreateBookmark;
                case RecorderMenuItem.Record_OpenRecord:
                    return enHotkeyableFunctionIDs.enuHFIDOpenRecord;
                case RecorderMenuItem.Record_CloseRecord:
                    return enHotkeyableFunctionIDs.enuHFIDCloseRecord;
                case RecorderMenuItem.Record_ToggleRepairMode:
                    return enHotkeyableFunctionIDs.enuHFIDToggleRepairMode;
                case RecorderMenuItem.Record_OpenTextFileToRecord:
                    return enHotkeyableFunctionIDs.enuHFIDOpenTextFileToRecord;
                case RecorderMenuItem.Record_LogOnAllRecords:
                    return enHotkeyableFunctionIDs.enuHFIDOpenRemoteRecord;
                case RecorderMenuItem.MarkUnmarkCurrentRecord:
                    return enHotkeyableFunctionIDs.enuHFIDMarkRecord;
                case RecorderMenuItem.Record_CallPrioritization:
                    return enHotkeyableFunctionIDs.enuHFIDCallPrioritization;
                default:
                    // The message includes the menu item value, so the unmapped entry can be
                    // identified from a log.
                    throw new Exception("SpExec.Recorder.UI.Wpf.Mvvm.Layout.MenuItemHotkeys.MapRecorderMenuItemToHotkeyHotkeyableFunctionID(): cannot find hotkeyable function id for menuItem: " + menuItem);
            }
        }
    }
}
