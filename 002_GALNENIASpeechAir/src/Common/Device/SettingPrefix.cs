namespace GALNENIA.SpeechAir.Common.Device
{
    /// <summary>
    /// The prefixes of the two groups of device settings in the resource keys
    /// ("Settings_&lt;prefix&gt;_&lt;property&gt;"); a cell editor is created with one of them.
    /// </summary>
    internal static class SettingPrefix
    {
        /// <summary>
        /// The system settings of the device (camera, NTP server, firmware).
        /// </summary>
        public const string OS = "OS";

        /// <summary>
        /// The settings of the recorder on the device (authors, worktypes, audio, forwarding, security).
        /// </summary>
        public const string PDR = "PDR";
    }
}
