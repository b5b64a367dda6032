/*
 * Maps a recorder enum value to the image shown for it. Every branch builds a pack URI by
 * appending a PNG file name to one shared folder path in the SpeechExec.Recorder.Resources
 * assembly. The value's runtime type picks the branch, tested in the order RecordMode,
 * RecorderFunctionalities, RecorderAudioFunctionalityImages, RecorderMenuItem. The first three
 * branches return the URI as a string, while the RecorderMenuItem branch wraps the image in a 16
 * by 16 Image control for use as a menu icon. Values of any other type, or null, give
 * DependencyProperty.UnsetValue, and an enum member with no case throws.
 */
#region Used namespaces

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Zentevik.GALNENIA.SpeechExec.Shared.Utility;
using SpExec.Core.UI.Wpf.Controls;
using SpExec.Recorder.Functionality;
using SpExec.Recorder.Resources;
using SpExec.Recorder.Types;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using RecorderFunctionalities = SpExec.Recorder.Functionality.RecorderFunctionalities;

#endregion

namespace SpExec.Recorder.UI.Wpf.Converters
{
    /// <summary>
    /// converter to generate image source for GUI Menu items.
    /// The value of a GUI Menu item is either a RecorderFunctionalities element or RecordMode
    /// </summary>
    public class IDToImageConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Each branch ends in its own return, so at most one branch runs and image gets exactly
        /// one file name appended. Because the checks use the is operator on enum types, a null
        /// value matches none of them and reaches the final UnsetValue return.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is an absolute WPF pack URI into the Images/Audio folder of the referenced
            // resources assembly, and the branches only append a file name to it. For example,
            // RecordMode.Append yields a string ending in Images/Audio/Append.png.
            string image = "pack://application:,,,/SpeechExec.Recorder.Resources;Component/Images/Audio/";

            // Record modes map one to one onto same-named PNG files, and the result is the path
            // string itself, not a loaded image.
            if (value is RecordMode)
            {
                switch ((RecordMode) value)
                {
                    case RecordMode.Insert:
                        image += "Insert.png";
                        break;
                    case RecordMode.Overwrite:
                        image += "Overwrite.png";
                        break;
                    case RecordMode.Append:
                        image += "Append.png";
                        break;
                    // A value with no case, such as an integer cast to RecordMode or an enum
                    // member not listed here, throws NotImplementedException with the value in its
                    // message instead of letting the binding fall back.
                    default:
                        throw (new NotImplementedException(value + " not implemented."));
                }
                // The path string is returned as is, with no Uri or bitmap created in this branch.
                return image;
            }

            // Functionalities share file names with the menu items further down (for example
            // MarkBeginning.png), so both show the same picture for the same action, but this
            // branch returns only the path string.
            if (value is RecorderFunctionalities)
            {
                switch ((RecorderFunctionalities) value)
                {
                    case RecorderFunctionalities.MarkBeginning:
                        image += "MarkBeginning.png";
                        break;
                    case RecorderFunctionalities.MarkEnd:
                        image += "MarkEnd.png";
                        break;
                    case RecorderFunctionalities.Unmark:
                        image += "Unmark.png";
                        break;
                    case RecorderFunctionalities.DeleteSelection:
                        image += "DeleteSelection.png";
                        break;
                    case RecorderFunctionalities.UndoDeleteSelection:
                        image += "UndoDeleteSelection.png";
                        break;
                    case RecorderFunctionalities.RecordSpecialInstruction:
                        image += "RecordSpecialInstruction.png";
                        break;
                    case RecorderFunctionalities.PlaySpecialInstruction:
                        image += "PlaySpecialInstruction.png";
                        break;
                    case RecorderFunctionalities.DeleteSpecialInstruction:
                        image += "DeleteSpecialInstruction.png";
                        break;
                    case RecorderFunctionalities.RecordSpokenInstruction:
                        image += "RecordSpokenInstruction.png";
                        break;
                    case RecorderFunctionalities.NextSpokenInstruction:
                        image += "NextSpokenInstruction.png";
                        break;
                    case RecorderFunctionalities.PreviousSpokenInstruction:
                        image += "PreviousSpokenInstruction.png";
                        break;
                    case RecorderFunctionalities.RecordIndexMarker:
                        image += "RecordIndexMarker.png";
                        break;
                    case RecorderFunctionalities.AudioSettings:
                        image += "AudioSettings.png";
						break;
                    case RecorderFunctionalities.DictationProperties:
                        image += "DictationProperties.png";
                        break;
                    case RecorderFunctionalities.Finish:
                        image += "Finish.png";
                        break;
                    case RecorderFunctionalities.Suspend:
                        image += "Suspend.png";
                        break;
					case RecorderFunctionalities.Close:
                        image += "Close.png";
                        break;
					case RecorderFunctionalities.CompactMode:
                        image += "CompactMode.png";
                        break;
					case RecorderFunctionalities.ExpandedMode:
                        image += "ExpandedMode.png";
                        break;
                    case RecorderFunctionalities.Help:
                        image += "Help.png";
                        break;
                    // An unmatched functionality throws, just as in the RecordMode branch.
                    default:
                        throw (new NotImplementedException(value + " not implemented."));
                }
                return image;
            }

            // Transport-button images come in up to three states per button: plain, _mouseover and
            // _pressed. Each enum member names its PNG exactly, so Play_pressed gives
            // Play_pressed.png, and as above the path string is returned.
            if (value is RecorderAudioFunctionalityImages)
            {
                switch (((RecorderAudioFunctionalityImages)value))
                    {
                    case RecorderAudioFunctionalityImages.Record:
                        image += "Record.png";
                        break;
                    case RecorderAudioFunctionalityImages.Record_mouseover:
                        image += "Record_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.Record_pressed:
                        image += "Record_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.Play:
                        image += "Play.png";
                        break;
                    case RecorderAudioFunctionalityImages.Play_mouseover:
                        image += "Play_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.Play_pressed:
                        image += "Play_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.Pause:
                        image += "Pause.png";
                        break;
                    case RecorderAudioFunctionalityImages.Pause_mouseover:
                        image += "Pause_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.Pause_pressed:
                        image += "Pause_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.Stop:
                        image += "Stop.png";
                        break;
                    case RecorderAudioFunctionalityImages.Stop_mouseover:
                        image += "Stop_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.Stop_pressed:
                        image += "Stop_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastRewind:
                        image += "FastRewind.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastRewind_mouseover:
                        image += "FastRewind_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastRewind_pressed:
                        image += "FastRewind_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastForward:
                        image += "FastForward.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastForward_mouseover:
                        image += "FastForward_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.FastForward_pressed:
                        image += "FastForward_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.Home:
                        image += "Home.png";
                        break;
                    case RecorderAudioFunctionalityImages.Home_mouseover:
                        image += "Home_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.Home_pressed:
                        image += "Home_pressed.png";
                        break;
                    case RecorderAudioFunctionalityImages.End:
                        image += "End.png";
                        break;
                    case RecorderAudioFunctionalityImages.End_mouseover:
                        image += "End_mouseover.png";
                        break;
                    case RecorderAudioFunctionalityImages.End_pressed:
                        image += "End_pressed.png";
                        break;
                    // Any audio image member without a case throws here.
                    default:
                        throw (new NotImplementedException(value + " not implemented."));
                }
                return image;
            }

            // Menu items are the only branch that returns a control rather than a path. Items with
            // an icon leave the switch with image set, while items without one return UnsetValue
            // from inside it and never reach the Image construction below.
            if (value is RecorderMenuItem)
            {
                switch ((RecorderMenuItem) value)
                {
                    case RecorderMenuItem.MarkBeginning:
                        image += "MarkBeginning.png";
                        break;
                    case RecorderMenuItem.MarkEnd:
                        image += "MarkEnd.png";
                        break;
                    case RecorderMenuItem.DeleteSelection:
                        image += "DeleteSelection.png";
                        break;
                    case RecorderMenuItem.Unmark:
                        image += "Unmark.png";
                        break;
                    case RecorderMenuItem.UndoDeleteSelection:
                        image += "UndoDeleteSelection.png";
                        break;
                    // Transport entries use the _mini variants of the button images, not the
                    // full-size Record.png and similar files used by the audio-functionality
                    // branch.
                    case RecorderMenuItem.Record:
                        image += "Record_mini.png";
                        break;
                    case RecorderMenuItem.Play:
                        image += "Play_mini.png";
                        break;
                    case RecorderMenuItem.Stop:
                        image += "Stop_mini.png";
                        break;
                    case RecorderMenuItem.Home:
                        image += "Home_mini.png";
                        break;
                    case RecorderMenuItem.FastRewind:
                        image += "FastRewind_mini.png";
                        break;
                    case RecorderMenuItem.FastForward:
                        image += "FastForward_mini.png";
                        break;
                    case RecorderMenuItem.End:
                        image += "End_mini.png";
                        break;
                    case RecorderMenuItem.RecordSpecialInstruction:
                        image += "RecordSpecialInstruction.png";
                        break;
                    case RecorderMenuItem.PlaySpecialInstruction:
                        image += "PlaySpecialInstruction.png";
                        break;
                    case RecorderMenuItem.DeleteSpecialInstruction:
                        image += "DeleteSpecialInstruction.png";
                        break;
                    case RecorderMenuItem.RecordSpokenInstruction:
                        image += "RecordSpokenInstruction.png";
                        break;
                    case RecorderMenuItem.RecordIndexMarker:
                        image += "RecordIndexMarker.png";
                        break;
                    case RecorderMenuItem.PreviousSpokenInstruction:
                        image += "PreviousSpokenInstruction.png";
                        break;
                    case RecorderMenuItem.NextSpokenInstruction:
                        image += "NextSpokenInstruction.png";
                        break;
                    case RecorderMenuItem.DictationProperties:
                        image += "DictationProperties.png";
                        break;
                    case RecorderMenuItem.AudioSettings:
                        image += "AudioSettings.png";
                        break;
                    case RecorderMenuItem.Volume:
                        image += "Volume.png";
                        break;
                    case RecorderMenuItem.Speed:
                        image += "Speed.png";
                        break;
                    case RecorderMenuItem.Tone:
                        image += "Tone.png";
                        break;
                    case RecorderMenuItem.RecordingVolume:
						image += "RecordingVolume.png";
                        break;
                    // Record-mode entries reuse the same files as the RecordMode branch, so a mode
                    // shows the same picture through either kind of value.
                    case RecorderMenuItem.Insert:
                        image += "Insert.png";
                        break;
                    case RecorderMenuItem.Overwrite:
                        image += "Overwrite.png";
                        break;
                    case RecorderMenuItem.Append:
                        image += "Append.png";
                        break;
                    case RecorderMenuItem.Finish:
                        image += "Finish.png";
                        break;
                    case RecorderMenuItem.Suspend:
                        image += "Suspend.png";
                        break;
                    case RecorderMenuItem.Close:
                        image += "Close.png";
                        break;
                    case RecorderMenuItem.CompactMode:
                        image += "CompactMode.png";
                        break;
                    case RecorderMenuItem.ExpandedMode:
                        image += "ExpandedMode.png";
                        break;
                    case RecorderMenuItem.Help:
                        image += "Help.png";
                        break;
                    case RecorderMenuItem.ChannelModeMono:
                        image += "ChannelModeMono.png";
                        break;
                    case RecorderMenuItem.ChannelModeStereo:
                        image += "ChannelModeStereo.png";
                        break;
                    case RecorderMenuItem.ChannelModeLeft:
                        image += "ChannelModeLeft.png";
                        break;
                    case RecorderMenuItem.ChannelModeRight:
                        image += "ChannelModeRight.png";
						break;
                    // These items get no icon. The grouped labels fall through to one shared
                    // return of UnsetValue, so the binding uses its fallback or default value
                    // instead.
                    case RecorderMenuItem.None:
                    case RecorderMenuItem.EditMenu:
                    case RecorderMenuItem.PlayerMenu:
                    case RecorderMenuItem.PlayerSeparator:
                    case RecorderMenuItem.InstructionMenu:
                    case RecorderMenuItem.SpecialInstructionMenu:
                    case RecorderMenuItem.SpokenInstructionMenu:
                    case RecorderMenuItem.SettingsMenu:
                    case RecorderMenuItem.VolumeMenu:
                    case RecorderMenuItem.SpeedMenu:
                    case RecorderMenuItem.ToneMenu:
                    case RecorderMenuItem.ViewMenu:
                    case RecorderMenuItem.HelpMenu:
                    case RecorderMenuItem.RecordModeMenu:
                    case RecorderMenuItem.MicrophoneMenu:
                    case RecorderMenuItem.MicrophoneSensitivityMenu:
                    case RecorderMenuItem.SensitivityHigh:
                    case RecorderMenuItem.SensitivityMedium:
                    case RecorderMenuItem.SensitivityLow:
                    case RecorderMenuItem.VoiceActivation:
                    case RecorderMenuItem.NoiseReduction:
                    case RecorderMenuItem.AutoGainControl:
                    case RecorderMenuItem.ChannelModeMenu:
                        return DependencyProperty.UnsetValue;
                    // Any RecorderMenuItem member not listed above throws, so a new member of that
                    // enum needs a case here, either with a file name or in the no-icon group.
                    default:
                        throw (new NotImplementedException(value + " not implemented."));
                }

                // This Image is the one from SpExec.Core.UI.Wpf.Controls, named in full. A new
                // instance is built on every conversion, which each menu item needs because a WPF
                // element can have only one parent.
                Core.UI.Wpf.Controls.Image result = new Core.UI.Wpf.Controls.Image();
                // A fixed 16 by 16 layout size is set for every menu icon, independent of the
                // bitmap's own dimensions.
                result.Width = 16;
                result.Height = 16;
                // The string is an absolute pack URI, so RelativeOrAbsolute parses it as absolute,
                // and BitmapImage resolves it from the resources assembly.
                var uriSource = new Uri(image, UriKind.RelativeOrAbsolute);
                var source = new BitmapImage(uriSource);
                result.Source = source;
                // The control itself is returned, not an ImageSource, so this branch fits a target
                // of type object, such as a menu item's Icon, rather than an Image.Source.
                return result;
            }

            // This is reached for null and for any type other than the four enums, such as a
            // string or an int. Unlike an unmatched enum member, this case throws no exception.
            return DependencyProperty.UnsetValue;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only, so a binding that writes back to its source through this
            // converter throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
