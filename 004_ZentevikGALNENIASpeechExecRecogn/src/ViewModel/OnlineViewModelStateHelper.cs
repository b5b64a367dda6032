/*
 * Decides how the online recognition view model moves between RecognitionState values.
 * GetNextState sends a RecorderToolbarItems command to one of two transition tables: the toolbar
 * table or the isSpeechMikeEvent (device) table. Each table reads the view model's CurrentState,
 * NextState and IsReadOnly, and the device table also reads dragonState and the record-standby
 * setting. Both tables return NoState when a command leads nowhere from the current state. The
 * remaining methods judge a proposed change from a current to a new state: whether a stop is
 * needed, which cursor or EnableSpeechMikeSupport flags to apply first, whether only the UI
 * changes, and whether a UI update follows.
 */
using System;
using System.Linq;
using SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// Flag values are distinct powers of two, so they can be combined with |;
    /// GetActionsBeforeViewModelStateChange builds its result from them.
    /// </summary>
    [Flags]
    public enum ActionsBeforeViewModelStateChange
    {
        None = 0,
        MoveCursorAfterSelectionAndDeselect = 1,
        MoveCursorBeforeSelectionAndDeselect = 2,
        EnableSpeechMikeSupport = 4
    }

    /// <summary>
    /// Has no fields: apart from logging, every method reads only its arguments, so one instance
    /// can serve any number of calls in any order.
    /// </summary>
    public class OnlineViewModelStateHelper
    {
        /// <summary>
        /// To get the next state for view model
        /// </summary>
        /// <param name="incomingAction">RecorderToolbar item</param>
        /// <param name="viewModel">Online View Model</param>
        /// <param name="dragonState">State of Dragon</param>
        /// <param name="isSpeechMikeEvent"></param>
        /// <returns>next state</returns>
        public RecognitionState GetNextState(RecorderToolbarItems incomingAction, OnlineViewModel viewModel, RecognitionState dragonState, bool isSpeechMikeEvent, bool isRecordStandbyEnabled)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "GetNextState", "{0}, {1}", isSpeechMikeEvent, isRecordStandbyEnabled);
            // The flag alone picks the table, and the same command can map differently. For
            // example, CMD_TOGGLE_RECORDING from Correction always gives Recording in the toolbar
            // table. With standby enabled, the device table gives RecordWithStandBy or Dictation
            // instead.
            if (isSpeechMikeEvent)
            {
                return GetNextStateForSpeechMikeEvent(incomingAction, viewModel, dragonState, isRecordStandbyEnabled);
            }
            else
            {
                return GetNextStateForToolbarEvent(incomingAction, viewModel, dragonState);
            }

        }
        /// <summary>
        /// This method is used to determine next state of the Online view model based on toolbar(UI) events
        /// </summary>
        /// <param name="incomingAction"></param>
        /// <param name="viewModel"></param>
        /// <param name="dragonState"></param>
        /// <returns>Recognition state for online view model</returns>
        public RecognitionState GetNextStateForToolbarEvent(RecorderToolbarItems incomingAction, OnlineViewModel viewModel, RecognitionState dragonState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "GetNextStateForToolbarEvent");
            // Each case either returns a state or breaks out to the NoState return at the end.
            switch (incomingAction)
            {
                case RecorderToolbarItems.CMD_TOGGLE_RECORDING:
                    {
                        // Correction is tested before the read-only check, so leaving Correction
                        // for Recording works even on a read-only dictation.
                        if (viewModel.CurrentState == RecognitionState.Correction)
                        {
                            return RecognitionState.Recording;
                        }
                        if (viewModel.IsReadOnly)
                        {
                            break;
                        }
                        // Plain toggle: Recording gives Dictation, and any other current state
                        // (for example Dictation or SpellBack) gives Recording.
                        return viewModel.CurrentState == RecognitionState.Recording ? RecognitionState.Dictation : RecognitionState.Recording;
                    }
                // Not gated by IsReadOnly; from Dictation the result is NoState, and from any
                // other state it is Dictation.
                case RecorderToolbarItems.CMD_TOGGLE_DICTATION:
                    {
                        if (viewModel.CurrentState == RecognitionState.Dictation)
                        {
                            break;
                        }
                        return RecognitionState.Dictation;
                    }
                // This command and the next two each enter a correction or spelling mode, and each
                // is refused with NoState on a read-only dictation.
                case RecorderToolbarItems.CMD_CORRECT_VORIGETEKST:
                    {
                        if (viewModel.IsReadOnly)
                        {
                            break;
                        }
                        return RecognitionState.MultipleWordCorrection;
                    }
                case RecorderToolbarItems.CMD_DICTATE_VERVOLG:
                    {
                        if (viewModel.IsReadOnly)
                        {
                            break;
                        }
                        return RecognitionState.LetterToLetter;
                    }
                case RecorderToolbarItems.CMD_DICTATE_SPELL:
                    {
                        if (viewModel.IsReadOnly)
                        {
                            break;
                        }
                        return RecognitionState.UsingSpelling;
                    }
                // The three spelling-back commands toggle: outside their mode they enter it,
                // inside it they return to Dictation. For example, CMD_CORRECT_SPELLBACK from
                // Dictation gives SpellBack, and from SpellBack gives Dictation. None of them
                // checks IsReadOnly.
                case RecorderToolbarItems.CMD_CORRECT_SPELLING:
                    {
                        return viewModel.CurrentState != RecognitionState.SpellBackCharacterCount ? RecognitionState.SpellBackCharacterCount : RecognitionState.Dictation;
                    }
                case RecorderToolbarItems.CMD_CORRECT_SPELLBACK:
                    {
                        return viewModel.CurrentState != RecognitionState.SpellBack ? RecognitionState.SpellBack : RecognitionState.Dictation;
                    }
                case RecorderToolbarItems.CMD_CORRECT_NONEXTORIA:
                    {
                        return viewModel.CurrentState != RecognitionState.SpellBackWithMarkedText ? RecognitionState.SpellBackWithMarkedText : RecognitionState.Dictation;
                    }
                default:
                    {
                        break;
                    }
            }
            // Reached by commands not listed above and by the refused read-only and
            // already-in-Dictation cases.
            return RecognitionState.NoState;
        }
        /// <summary>
        /// This method is used to determine next state of the Online view model based on SpeechMike events
        /// </summary>
        /// <param name="incomingAction"></param>
        /// <param name="viewModel"></param>
        /// <param name="dragonState"></param>
        /// <param name="isRecordStandbyEnabled"></param>
        /// <returns>Recognition state for online view model</returns>
        public RecognitionState GetNextStateForSpeechMikeEvent(RecorderToolbarItems incomingAction, OnlineViewModel viewModel, RecognitionState dragonState, bool isRecordStandbyEnabled)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "GetNextStateForSpeechMikeEvent", "{0}", isRecordStandbyEnabled);
            // The three mode commands get the same read-only checks as in the toolbar table. The
            // device-specific commands below also use the standby setting, NextState and
            // dragonState.
            switch (incomingAction)
            {
                case RecorderToolbarItems.CMD_CORRECT_VORIGETEKST:
                    {
                        if (!viewModel.IsReadOnly)
                        {
                            return RecognitionState.MultipleWordCorrection;
                        }
                        break;
                    }
                case RecorderToolbarItems.CMD_DICTATE_VERVOLG:
                    {
                        if (!viewModel.IsReadOnly)
                        {
                            return RecognitionState.LetterToLetter;
                        }
                        break;
                    }
                case RecorderToolbarItems.CMD_DICTATE_SPELL:
                    {
                        if (!viewModel.IsReadOnly)
                        {
                            return RecognitionState.UsingSpelling;
                        }
                        break;
                    }
                // A newly connected device starts Recording, unless recording already runs, in
                // which case the result is NoState.
                case RecorderToolbarItems.CMD_SM_CONNECTED:
                    {
                        if (viewModel.CurrentState != RecognitionState.Recording)
                        {
                            return RecognitionState.Recording;
                        }
                        break;
                    }
                case RecorderToolbarItems.CMD_TOGGLE_RECORDING:
                    {
                        // With standby enabled the result depends on the current state; states not
                        // listed in the inner switch, such as LetterToLetter, fall through to
                        // NoState.
                        if (isRecordStandbyEnabled)
                        {
                            switch (viewModel.CurrentState)
                            {
                                // From Correction the result is Dictation only when dragonState is
                                // Recording and NextState is already RecordWithStandBy; otherwise
                                // it is RecordWithStandBy.
                                case RecognitionState.Correction:
                                    return dragonState == RecognitionState.Recording && viewModel.NextState == RecognitionState.RecordWithStandBy
                                        ? RecognitionState.Dictation
                                        : RecognitionState.RecordWithStandBy;
                                case RecognitionState.Dictation:
                                case RecognitionState.SpellBackWithMarkedText:
                                case RecognitionState.SpellBack:
                                case RecognitionState.SpellBackCharacterCount:
                                    return RecognitionState.RecordWithStandBy;
                                // Pressing record again while recording or on standby ends in
                                // Dictation.
                                case RecognitionState.Recording:
                                case RecognitionState.RecordWithStandBy:
                                    return RecognitionState.Dictation;
                            }

                        }
                        else
                        {
                            // Without standby the command is a two-way toggle between Recording
                            // and Dictation, as in the toolbar table.
                            if (viewModel.CurrentState != RecognitionState.Recording)
                            {
                                return RecognitionState.Recording;
                            }
                            else
                            {
                                return RecognitionState.Dictation;
                            }
                        }
                        // Only reached with standby enabled and a current state the inner switch
                        // does not list.
                        break;
                    }
                // In the Recording, Correction and Dictation cases, a standby result also requires
                // the command not to be the device stop. For example, while Recording with standby
                // enabled, CMD_SM_DEVICE_STOP gives Dictation but CMD_TOGGLE_DICTATION gives
                // RecordWithStandBy.
                case RecorderToolbarItems.CMD_TOGGLE_DICTATION:
                case RecorderToolbarItems.CMD_SM_DEVICE_STOP:
                    {
                        switch (viewModel.CurrentState)
                        {
                            case RecognitionState.Recording:
                            case RecognitionState.Correction:
                                return (isRecordStandbyEnabled && incomingAction != RecorderToolbarItems.CMD_SM_DEVICE_STOP) ? RecognitionState.RecordWithStandBy : RecognitionState.Dictation;
                            case RecognitionState.Dictation:
                                {
                                    // From Dictation, standby is chosen only when NextState is
                                    // Recording; otherwise the state stays Dictation.
                                    return (isRecordStandbyEnabled && incomingAction != RecorderToolbarItems.CMD_SM_DEVICE_STOP && viewModel.NextState == RecognitionState.Recording)
                                        ? RecognitionState.RecordWithStandBy : RecognitionState.Dictation;
                                }
                            case RecognitionState.SpellBackWithMarkedText:
                            case RecognitionState.SpellBack:
                            case RecognitionState.SpellBackCharacterCount:
                                {
                                    return RecognitionState.Dictation;
                                }
                            case RecognitionState.RecordWithStandBy:
                                {
                                    // On standby, NextState decides the result: NoState or
                                    // Recording keeps standby, a pending RecordWithStandBy gives
                                    // NoState, and anything else gives Dictation.
                                    switch (viewModel.NextState)
                                    {
                                        case RecognitionState.NoState:
                                        case RecognitionState.Recording:
                                            return RecognitionState.RecordWithStandBy;
                                        case RecognitionState.RecordWithStandBy:
                                            return RecognitionState.NoState;
                                        default:
                                            return RecognitionState.Dictation;
                                    }
                                }
                        }
                        // Current states not listed, such as LetterToLetter or
                        // MultipleWordCorrection, end here with NoState.
                        break;
                    }
                // Three commands share one branch. CMD_SM_BUTTON_1 first gets its own rules below,
                // and it reaches the shared switch only when those rules return nothing.
                case RecorderToolbarItems.CMD_CORRECT_NONEXTORIA:
                case RecorderToolbarItems.CMD_SM_BUTTON_1:
                case RecorderToolbarItems.CMD_SM_BUTTON_2:
                    {
                        if (incomingAction == RecorderToolbarItems.CMD_SM_BUTTON_1)
                        {
                            // While Recording, BUTTON_1 always returns here:
                            // SpellBackWithMarkedText if NextState is Dictation, else NoState. So
                            // the Recording case of the shared switch only sees
                            // CMD_CORRECT_NONEXTORIA and CMD_SM_BUTTON_2.
                            if (viewModel.CurrentState == RecognitionState.Recording)
                            {
                                return viewModel.NextState == RecognitionState.Dictation ? RecognitionState.SpellBackWithMarkedText : RecognitionState.NoState;
                            }
                            else if ((viewModel.CurrentState == RecognitionState.SpellBackWithMarkedText ||
                                viewModel.CurrentState == RecognitionState.Dictation) &&
                                (viewModel.NextState == RecognitionState.Recording ||
                                 viewModel.NextState == RecognitionState.RecordWithStandBy))
                            {
                                // From Dictation or SpellBackWithMarkedText, with a pending
                                // NextState of Recording or RecordWithStandBy, BUTTON_1 resumes
                                // Recording.
                                return RecognitionState.Recording;
                            }
                        }

                        switch (viewModel.CurrentState)
                        {
                            case RecognitionState.Recording:
                                {
                                    // With standby enabled, CMD_CORRECT_NONEXTORIA gives
                                    // RecordWithStandBy. CMD_SM_BUTTON_2, or either command with
                                    // standby off, gives SpellBackWithMarkedText.
                                    if (isRecordStandbyEnabled && incomingAction != RecorderToolbarItems.CMD_SM_BUTTON_2)
                                    {
                                        if (incomingAction == RecorderToolbarItems.CMD_CORRECT_NONEXTORIA)
                                            return RecognitionState.RecordWithStandBy;
                                    }
                                    else
                                    {
                                        return RecognitionState.SpellBackWithMarkedText;
                                    }
                                    break;
                                }
                            // Any of the three commands wakes standby into Recording, including
                            // BUTTON_1, whose own rules above do not cover RecordWithStandBy.
                            case RecognitionState.RecordWithStandBy:
                                return RecognitionState.Recording;
                            // These states start marked-text spelling back, except where BUTTON_1
                            // already returned Recording above for Dictation with a pending
                            // recording.
                            case RecognitionState.Dictation:
                            case RecognitionState.SpellBack:
                            case RecognitionState.SpellBackCharacterCount:
                                return RecognitionState.SpellBackWithMarkedText;
                            // A second CMD_CORRECT_NONEXTORIA leaves the mode for Dictation, while
                            // the two buttons give NoState.
                            case RecognitionState.SpellBackWithMarkedText:
                                return incomingAction == RecorderToolbarItems.CMD_CORRECT_NONEXTORIA ? RecognitionState.Dictation : RecognitionState.NoState;
                            // From Correction, BUTTON_2 always gives SpellBackWithMarkedText. The
                            // other two commands give RecordWithStandBy when standby is enabled
                            // and NextState is Recording. They give Recording when NextState is
                            // RecordWithStandBy, and SpellBackWithMarkedText otherwise.
                            case RecognitionState.Correction:
                                {
                                    switch (incomingAction)
                                    {
                                        case RecorderToolbarItems.CMD_SM_BUTTON_2:
                                            return RecognitionState.SpellBackWithMarkedText;
                                        default:
                                            // For example, with standby off and NextState
                                            // Recording, the outer test holds and NextState is not
                                            // RecordWithStandBy, so the result is
                                            // SpellBackWithMarkedText.
                                            if (!isRecordStandbyEnabled || viewModel.NextState != RecognitionState.Recording)
                                            {

                                                if (viewModel.NextState != RecognitionState.RecordWithStandBy)
                                                {
                                                    return RecognitionState.SpellBackWithMarkedText;
                                                }
                                                else
                                                {
                                                    return RecognitionState.Recording;
                                                }
                                            }
                                            else
                                            {
                                                return RecognitionState.RecordWithStandBy;
                                            }
                                    }
                                }

                        }
                        // Current states not listed, such as LetterToLetter or UsingSpelling, end
                        // with NoState.
                        break;
                    }
                // Same toggles as in the toolbar table: enter the mode, or go back to Dictation
                // when already in it.
                case RecorderToolbarItems.CMD_CORRECT_SPELLING:
                    {
                        if (viewModel.CurrentState != RecognitionState.SpellBackCharacterCount)
                        {
                            return RecognitionState.SpellBackCharacterCount;
                        }
                        else
                        {
                            return RecognitionState.Dictation;
                        }
                    }
                case RecorderToolbarItems.CMD_CORRECT_SPELLBACK:
                    {
                        if (viewModel.CurrentState != RecognitionState.SpellBack)
                        {
                            return RecognitionState.SpellBack;
                        }
                        else
                        {
                            return RecognitionState.Dictation;
                        }
                    }
                // Starting playback leaves SpellBack, whether current or pending as NextState, for
                // Dictation. If the view model is already in Dictation with SpellBack only
                // pending, the result is NoState, as it is in every other situation.
                case RecorderToolbarItems.CMD_START_PLAYBACK:
                    {
                        if ((viewModel.CurrentState == RecognitionState.SpellBack) || (viewModel.NextState == RecognitionState.SpellBack))
                        {
                            if (viewModel.CurrentState != RecognitionState.Dictation)
                            {
                                return RecognitionState.Dictation;
                            }
                            else
                            {
                                return RecognitionState.NoState;
                            }
                        }
                        break;
                    }
                // Same pattern for stopping playback, keyed to SpellBackCharacterCount instead of
                // SpellBack.
                case RecorderToolbarItems.CMD_STOP_PLAYBACK:
                    {
                        if ((viewModel.CurrentState == RecognitionState.SpellBackCharacterCount) || (viewModel.NextState == RecognitionState.SpellBackCharacterCount))
                        {
                            if (viewModel.CurrentState != RecognitionState.Dictation)
                            {
                                return RecognitionState.Dictation;
                            }
                            else
                            {
                                return RecognitionState.NoState;
                            }
                        }
                        break;
                    }
            }
            // Default for every command and state combination that returned nothing above.
            return RecognitionState.NoState;
        }
        /// <summary>
        /// Determines the new continuous state from Dragon State
        /// </summary>
        /// <param name="newDragonState">New state of Dragon</param>
        /// <returns>Online RecognitionState</returns>
        public RecognitionState GetNextStateForDragonEvent(RecognitionState newDragonState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "GetNextStateForDragonEvent");
            // Passes the listed states straight through; any other value, such as Correction,
            // RecordWithStandBy or NoState, maps to NoState.
            switch (newDragonState)
            {
                case RecognitionState.Recording:
                case RecognitionState.Dictation:
                case RecognitionState.LetterToLetter:
                case RecognitionState.UsingSpelling:
                case RecognitionState.SpellBackWithMarkedText:
                case RecognitionState.SpellBack:
                case RecognitionState.SpellBackCharacterCount:
                case RecognitionState.SingleWordCorrection:
                case RecognitionState.DictationFinished:
                case RecognitionState.MultipleWordCorrection:
                    return newDragonState;
            }
            return RecognitionState.NoState;
        }

        /// <summary>
        /// This method is used to determine whether a stop is needed or not when turning from correction (or recordstandby) to state
        /// </summary>
        /// <param name="currentState"></param>
        /// <param name="newState"></param>
        /// <param name="dragonState"></param>
        /// <returns>whether the state change is a state change only or also requires to call Dragon Stop</returns>
        public bool IsStopNeeded(RecognitionState currentState, RecognitionState newState, RecognitionState dragonState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "IsStopNeeded");

            // First rule: leaving Correction while dragonState is still Recording needs a stop,
            // unless the new state is Recording.
            if (currentState == RecognitionState.Correction && dragonState == RecognitionState.Recording && newState != RecognitionState.Recording)
            {
                return true;
            }
            else if (currentState == RecognitionState.RecordWithStandBy || currentState == RecognitionState.Recording)
            {
                // Second rule: going to RecordWithStandBy from Recording or from standby needs a
                // stop when dragonState is Recording.
                if (dragonState == RecognitionState.Recording && newState == RecognitionState.RecordWithStandBy)
                {
                    return true;
                }
            }

            // Otherwise a stop is needed for any real change out of a state other than Dictation,
            // Correction and RecordWithStandBy, unless dragonState is Dictation. For example,
            // current SpellBack, new Dictation and dragonState SpellBack give true; the same with
            // dragonState Dictation gives false.
            bool ret = dragonState != RecognitionState.Dictation &&
                 currentState != RecognitionState.Dictation &&
                 currentState != RecognitionState.Correction &&
                 currentState != RecognitionState.RecordWithStandBy &&
                 currentState != newState;

            return ret;
        }

        /// <summary>
        /// This is an getter method to determines if incoming action needs to be woken up from RecordStandBy. This method determines whether need to do any action prior to state change in viewmodel.
        /// </summary>
        /// <param name="currentState"></param>
        /// <param name="newState"></param>
        /// <returns></returns>
        public ActionsBeforeViewModelStateChange GetActionsBeforeViewModelStateChange(RecognitionState currentState, RecognitionState newState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "GetActionsBeforeViewModelStateChange");

            ActionsBeforeViewModelStateChange actionsBeforeViewModelStateChangeFlag = ActionsBeforeViewModelStateChange.None;
            // Leaving a spelling-back state or Recording for Dictation or standby first clears the
            // selection. SpellBackCharacterCount puts the caret before the selection, and the
            // others put it after.
            if (((currentState == RecognitionState.SpellBack) || (currentState == RecognitionState.SpellBackCharacterCount) || (currentState == RecognitionState.SpellBackWithMarkedText) || (currentState == RecognitionState.Recording)) &&
                ((newState == RecognitionState.Dictation) || (newState == RecognitionState.RecordWithStandBy)))
            {
                actionsBeforeViewModelStateChangeFlag = (currentState == RecognitionState.SpellBackCharacterCount) ?
                     ActionsBeforeViewModelStateChange.MoveCursorBeforeSelectionAndDeselect : ActionsBeforeViewModelStateChange.MoveCursorAfterSelectionAndDeselect;
            }
            // Ending LetterToLetter, UsingSpelling or MultipleWordCorrection in Dictation adds
            // EnableSpeechMikeSupport. The two tests need disjoint current states, so the result
            // is None or exactly one flag.
            if (newState == RecognitionState.Dictation &&
                 (currentState == RecognitionState.LetterToLetter || currentState == RecognitionState.UsingSpelling || currentState == RecognitionState.MultipleWordCorrection))
            {
                actionsBeforeViewModelStateChangeFlag |= ActionsBeforeViewModelStateChange.EnableSpeechMikeSupport;
            }
            return actionsBeforeViewModelStateChangeFlag;
        }
        /// <summary>
        /// This is an getter method.
        /// This returns true if the type of state change expected is only state change and not accompanied by dragon or any other state change.
        /// </summary>
        /// <param name="currentState"></param>
        /// <param name="newState"></param>
        /// <returns></returns>
        public bool IsOnlyUIStateChange(RecognitionState currentState, RecognitionState newState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "IsOnlyUIStateChange");

            // True only for the two standby switches, Dictation to RecordWithStandBy and back;
            // every other pair, including an unchanged state, gives false.
            if (currentState == RecognitionState.Dictation)
            {
                return newState == RecognitionState.RecordWithStandBy;
            }
            return (currentState == RecognitionState.RecordWithStandBy && newState == RecognitionState.Dictation);
        }

        /// <summary>
        /// To determine if UI Update for the corresponding RecognitionState is to be triggered or not
        /// </summary>
        /// <param name="currentState"></param>
        /// <param name="newState"></param>
        /// <param name="dragonState"></param>
        /// <returns></returns>
        public bool IsUIUpdateNeededAfterOnlineModelStateChange(RecognitionState currentState, RecognitionState newState, RecognitionState dragonState)
        {
            TraceFactory.Logger.LogEnter("OnlineViewModelStateHelper", "IsUIUpdateNeededAfterOnlineModelStateChange");

            // An update is skipped only when dragonState is Dictation and newState is neither
            // Dictation nor NoState. For example, new RecordWithStandBy with dragonState Dictation
            // gives false, and the same with dragonState Recording gives true.
            if (newState == dragonState || newState == RecognitionState.NoState)
            {
                return true;
            }
            else if (dragonState != RecognitionState.Dictation)
            {
                return true;
            }
            return false;
        }
    }
}
