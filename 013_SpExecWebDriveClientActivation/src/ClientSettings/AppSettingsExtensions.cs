using System;
using System.Collections.Generic;
using System.Globalization;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Typed access to the APPSETTINGS rows. Values are stored as invariant text (bools as
    /// "True"/"False"); a row is added when a value is first set, and a changed value gets a new
    /// SettingVersion.
    /// </summary>
    public static class AppSettingsExtensions
    {
        private const char PairSeparator = ';';
        private const char KeyValueSeparator = ':';

        /// <summary>
        /// The setting's value converted to T, or the default when the setting is absent or empty.
        /// </summary>
        public static T GetSettingValue<T>(this DSAPPSETTINGS.APPSETTINGSDataTable table, string settingId, T defaultValue)
        {
            Trace.LogEnter("AppSettingsExtensions", "GetSettingValue", "{0}", settingId);

            var row = table.FindByID(settingId);
            if (row == null || row.Value == null || (row.Value.Length == 0 && typeof(T) != typeof(string)))
            {
                return defaultValue;
            }
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), row.Value);
            }
            return (T)Convert.ChangeType(row.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores the value, adding the setting when it is absent; a new SettingVersion is given
        /// only when the stored text changes.
        /// </summary>
        public static void SetSettingValue<T>(this DSAPPSETTINGS.APPSETTINGSDataTable table, string settingId, T value)
        {
            Trace.LogEnter("AppSettingsExtensions", "SetSettingValue", "{0}", settingId);

            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            var row = table.FindByID(settingId);
            if (row == null)
            {
                table.AddAPPSETTINGSRow(NewVersion(), settingId, text);
            }
            else if (row.Value != text)
            {
                row.Value = text;
                row.SettingVersion = NewVersion();
            }
        }

        /// <summary>
        /// The subscription id to folder id pairs stored under the setting ("12:guid;13:guid"), or
        /// null when the setting is absent or empty.
        /// </summary>
        public static Dictionary<int, Guid> GetSettingDictionary(this DSAPPSETTINGS.APPSETTINGSDataTable table, string settingId)
        {
            Trace.LogEnter("AppSettingsExtensions", "GetSettingDictionary", "{0}", settingId);

            string text = table.GetSettingValue(settingId, string.Empty);
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var dictionary = new Dictionary<int, Guid>();
            foreach (string pair in text.Split(new[] { PairSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(KeyValueSeparator);
                dictionary[int.Parse(parts[0], CultureInfo.InvariantCulture)] = Guid.Parse(parts[1]);
            }
            return dictionary;
        }

        /// <summary>
        /// Stores the one subscription id and folder id pair under the setting.
        /// </summary>
        public static void SetSettingDictionary(this DSAPPSETTINGS.APPSETTINGSDataTable table, string settingId, int key, Guid value)
        {
            Trace.LogEnter("AppSettingsExtensions", "SetSettingDictionary", "{0}", settingId);

            table.SetSettingValue(settingId, string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", key, KeyValueSeparator, value));
        }

        private static string NewVersion()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
