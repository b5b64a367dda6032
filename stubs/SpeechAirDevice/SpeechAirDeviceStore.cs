// Stands in for the SpeechAir device (or the service that holds its configuration), which stores the
// settings the editor loads and saves and reports the values the device uses now. Here both live in
// one small text file:
//
//   [Configuration]        the configured values, which the editor reads and writes
//   PDR.UseEncryption=True
//   [Device]               the values the device reported last; without this section the device is offline
//   PDR.UseEncryption=False
//
// Lines starting with '#' and blank lines are ignored. Keys and values are kept as they are.
// The connected device's file (for the worklist's about box) comes from SpeechAirDeviceStore.FilePath,
// else the environment variable SPEECHAIR_DEVICE_FILE; its [Device] section reports OS.DeviceName,
// OS.Firmware and OS.SerialNumber while the device is connected.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GALNENIA.SpeechAir.Editor.Configuration;

namespace SpeechAirDevice
{
    /// <summary>
    /// A device configuration store over a text file; the file is read on every call and written on
    /// every change.
    /// </summary>
    public class SpeechAirDeviceStore : IConfigurationRepository
    {
        private const string ConfigurationSection = "Configuration";
        private const string DeviceSection = "Device";

        /// <summary>The environment variable that names the connected device's file.</summary>
        public const string FileVariable = "SPEECHAIR_DEVICE_FILE";

        /// <summary>The connected device's file set by the host; null falls back to the environment variable.</summary>
        public static string FilePath { get; set; }

        /// <summary>The connected device's file in use, or null.</summary>
        public static string CurrentFile
        {
            get { return FilePath ?? Environment.GetEnvironmentVariable(FileVariable); }
        }

        /// <summary>
        /// A store over the file at path; a missing file is an empty store with the device offline.
        /// </summary>
        public SpeechAirDeviceStore(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("No file given.", "path");
            }
            this.Path = path;
        }

        /// <summary>The file the store keeps its values in.</summary>
        public string Path { get; private set; }

        /// <summary>Reads a configured value.</summary>
        public bool TryGetValue(string key, out string value)
        {
            return TryGet(ConfigurationSection, key, out value);
        }

        /// <summary>Writes a configured value; the device's section stays as it is.</summary>
        public void SetValue(string key, string value)
        {
            var sections = this.Read();
            Dictionary<string, string> configuration;
            if (!sections.TryGetValue(ConfigurationSection, out configuration))
            {
                configuration = new Dictionary<string, string>();
                sections[ConfigurationSection] = configuration;
            }
            configuration[key] = value ?? string.Empty;
            this.Write(sections);
        }

        /// <summary>Reads the value the device reported last; false when it is offline or has none.</summary>
        public bool TryGetLastKnownValue(string key, out string value)
        {
            return TryGet(DeviceSection, key, out value);
        }

        private bool TryGet(string section, string key, out string value)
        {
            Dictionary<string, string> values;
            value = null;
            return this.Read().TryGetValue(section, out values) && values.TryGetValue(key, out value);
        }

        private Dictionary<string, Dictionary<string, string>> Read()
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
            if (!File.Exists(this.Path))
            {
                return sections;
            }
            Dictionary<string, string> current = null;
            foreach (var rawLine in File.ReadAllLines(this.Path, Encoding.UTF8))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new Dictionary<string, string>();
                    sections[line.Substring(1, line.Length - 2)] = current;
                    continue;
                }
                int equals = line.IndexOf('=');
                if (current != null && equals > 0)
                {
                    current[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
            return sections;
        }

        private void Write(Dictionary<string, Dictionary<string, string>> sections)
        {
            var text = new StringBuilder();
            foreach (var section in new[] { ConfigurationSection, DeviceSection })
            {
                Dictionary<string, string> values;
                if (!sections.TryGetValue(section, out values))
                {
                    continue;
                }
                text.Append('[').Append(section).Append(']').AppendLine();
                foreach (var pair in values)
                {
                    text.Append(pair.Key).Append('=').Append(pair.Value).AppendLine();
                }
            }
            File.WriteAllText(this.Path, text.ToString(), new UTF8Encoding(false));
        }
    }
}
