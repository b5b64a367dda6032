/*
 * Translates an audio control device event into the command key that handles it. Each button's
 * start and stop events, and variants such as shortcut, insert or stronger ones, collapse onto one
 * key. Events not listed yield null, so callers must treat a null result as no mapped command.
 */
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    public static class EnumExtensions
    {
        #region DragonCommandBindingKeys Enum extensions
        public static DragonCommandBindingKeys? ToDragonCommandBindingKeys(this enAudioControlDeviceEvent deviceEvent)
        {
            // Stays null for any enum value that has no case below.
            DragonCommandBindingKeys? dragonCommandKey = null;
            switch (deviceEvent)
            {
                case enAudioControlDeviceEvent.PLAY_START:
                case enAudioControlDeviceEvent.PLAY_STOP:
                    // Start and stop of the same button map to the same key, so the key alone does
                    // not tell press from release; callers need the original event for that.
                    dragonCommandKey = DragonCommandBindingKeys.Play;
                    break;
                case enAudioControlDeviceEvent.NEXT_START:
                case enAudioControlDeviceEvent.NEXT_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Next;
                    break;
                case enAudioControlDeviceEvent.PREVIOUS_START:
                case enAudioControlDeviceEvent.PREVIOUS_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Previous;
                    break;
                case enAudioControlDeviceEvent.PROMPT_START:
                case enAudioControlDeviceEvent.PROMPT_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Prompt;
                    break;
                case enAudioControlDeviceEvent.FORWARD_START:
                case enAudioControlDeviceEvent.FORWARD_STOP:
                // Shortcut variants are not distinguished from the plain forward events.
                case enAudioControlDeviceEvent.FORWARD_START_SHORTCUT:
                case enAudioControlDeviceEvent.FORWARD_STOP_SHORTCUT:
                    dragonCommandKey = DragonCommandBindingKeys.Forward;
                    break;
                case enAudioControlDeviceEvent.RECORD_START:
                case enAudioControlDeviceEvent.RECORD_STOP:
                // Record-insert events map to Record, not to Insert; only INSERT_START and
                // INSERT_STOP give Insert.
                case enAudioControlDeviceEvent.RECORD_INSERT_START:
                case enAudioControlDeviceEvent.RECORD_INSERT_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Record;
                    break;
                case enAudioControlDeviceEvent.INSERT_START:
                case enAudioControlDeviceEvent.INSERT_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Insert;
                    break;
                case enAudioControlDeviceEvent.REWIND_START:
                case enAudioControlDeviceEvent.REWIND_STOP:
                // The stronger rewind events fold into the same Rewind key as the plain ones.
                case enAudioControlDeviceEvent.REWIND_STRONGER_START:
                case enAudioControlDeviceEvent.REWIND_STRONGER_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Rewind;
                    break;
                case enAudioControlDeviceEvent.STOP_START:
                case enAudioControlDeviceEvent.STOP_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Stop;
                    break;
                case enAudioControlDeviceEvent.PAUSE_START:
                case enAudioControlDeviceEvent.PAUSE_STOP:
                    dragonCommandKey = DragonCommandBindingKeys.Pause;
                    break;
            }
            return dragonCommandKey;
        }

        #endregion

    }
}
