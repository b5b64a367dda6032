using NLog;

namespace GALNENIA.SpeechAir.Common.Configuration.Validation
{
    /// <summary>
    /// Checks a setting value against the rules of the device configuration, by the setting's name.
    /// </summary>
    internal class ConfigurationSettingValidator
    {
        private static NLog.ILogger logger = SDKLog.Factory.GetCurrentClassLogger();

        /// <summary>The setting that holds the encryption key.</summary>
        public const string EncryptionKeyPropertyName = "EncryptionKey";

        /// <summary>The least number of characters of an encryption key.</summary>
        public const int MinimumEncryptionKeyLength = 8;

        /// <summary>The one instance.</summary>
        public static readonly ConfigurationSettingValidator I = new ConfigurationSettingValidator();

        private ConfigurationSettingValidator()
        {
        }

        /// <summary>
        /// Checks one value. An encryption key that is set must have at least 8 characters (an empty
        /// key means none is set); every other value is OK.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="propertyName">The setting's name as the SDK knows it.</param>
        /// <param name="value">The value to check.</param>
        public ValidationResult Validate<T>(string propertyName, T value)
        {
            SDKLog.Enter(logger, "Validate", null, propertyName);
            if (propertyName == EncryptionKeyPropertyName)
            {
                var key = value as string;
                if (!string.IsNullOrEmpty(key) && key.Length < MinimumEncryptionKeyLength)
                {
                    return ValidationResult.EncryptionKeyLength;
                }
            }
            return ValidationResult.OK;
        }
    }
}
