using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>
    /// required to have a common display for SpeechMikeControlDeviceEvent enumeration items.
    /// </summary>
    public class FootControlPedalItem
    {
        /// <summary>
        /// Key of the selected item.
        /// </summary>
        public SpeechMikeControlDeviceEvent Key { get; private set; }

        /// <summary>
        /// Displayed text of the selected item.
        /// </summary>
        public string DisplayedName { get; private set; }

        /// <summary>
        /// Constructs a new instance of the FootControlPedalItem class
        /// </summary>
        /// <param name="key">Key of the item</param>
        /// <param name="displayedName">Displayed text of the item</param>
        public FootControlPedalItem(SpeechMikeControlDeviceEvent key, string displayedName)
        {
            // The setters are private, so both values are fixed once the item is constructed.
            Key = key;
            DisplayedName = displayedName;
        }

        /// <summary>
        /// Gets the string representation of the item.
        /// </summary>
        /// <returns>Displayed name</returns>
        public override string ToString()
        {
            // Windows Forms list controls without a DisplayMember show each item's ToString(), so
            // the localized name is displayed while Key keeps the enum value.
            return DisplayedName;
        }
    }
}
