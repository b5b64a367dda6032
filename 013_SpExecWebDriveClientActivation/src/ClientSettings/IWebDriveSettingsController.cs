using System;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.Enums;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Only exposes the settings-changed event to listeners.
    /// </summary>
    public interface IWebDriveSettingsController
    {
        /// <summary>
        /// The event is raised when SpeechExec client setting is changed
        /// </summary>
        event Action<SELiveClientSettingsChangedEventArgs> SELiveClientSettingsChanged;
    }

    /// <summary>
    /// Values on these enumerations are used in (configuration) data bound to the controls in WebDrive and must remain 
    /// unchanged.
    /// Eg. These values might be used in Xaml:   /// Eg. <code>selectedValue="{Binding Path=WebDriveFolderType, 
    ///     Mode=TwoWay, Converter={StaticResource EnumMemberValueToIntegerConverter}}"</code> where bound WebDriveFolderType type is 
    ///     WebDriveFolderTypes.
    /// </summary>
    /// <remarks>
    /// This way is more robust than if just using enumeration members - numbers won't change even if somebody rearrange enumeration members.
    /// </remarks>

    public enum WebDriveFolderTypes
    {
        /// <summary>
        /// Values start at 1, so 0 is not a member. Stored configuration and bindings depend on
        /// these numbers, so they must not change.
        /// </summary>
        Suspended = 1,

        Finished = 2,

        Pending = 3,

        General = 4,

        Archive = 5,

        Todo = 6,

        /// <summary>
        /// Server folder of recordings made; shown to a standard transcriber as Pending.
        /// </summary>
        RecMade = 7
    }
}
