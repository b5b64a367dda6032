namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>
    /// Where a configuration is read from and written to (a device, or a service that holds it):
    /// values by key, as invariant text.
    /// </summary>
    public interface IConfigurationRepository
    {
        /// <summary>
        /// Reads the configured value of a key; false if the key holds none.
        /// </summary>
        bool TryGetValue(string key, out string value);

        /// <summary>
        /// Writes the configured value of a key.
        /// </summary>
        void SetValue(string key, string value);

        /// <summary>
        /// Reads the value the device reported last for a key; false if it is unavailable (the device
        /// or the service is not online, or never reported it).
        /// </summary>
        bool TryGetLastKnownValue(string key, out string value);
    }
}
