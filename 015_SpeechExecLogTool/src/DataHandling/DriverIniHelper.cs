using System;
using System.Collections.Generic;
using System.IO;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Reads and writes the logging settings of the device drivers. Each driver keeps them in
    /// "&lt;driver name&gt;.ini" in the Windows folder (%WINDIR%), in this form:
    /// <code>
    /// [Logging]
    /// Level=On
    /// File=C:\Logs\UsbDeviceDriver.log
    /// </code>
    /// Level is On or Off; a missing or unknown level counts as Off. Other sections and keys of the
    /// file are kept when it is written. A driver without ini file is not installed.
    /// </summary>
    internal class DriverIniHelper
    {
        private const string SectionName = "Logging";
        private const string LevelKey = "Level";
        private const string FileKey = "File";

        private static DriverIniHelper m_Inst = null;

        private readonly string m_sIniFolder;

        private DriverIniHelper()
        {
            string sWinDir = Environment.GetEnvironmentVariable("WINDIR");
            if (string.IsNullOrEmpty(sWinDir))
            {
                sWinDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            }
            m_sIniFolder = sWinDir == null ? "" : sWinDir;
        }

        /// <summary>
        /// The instance; the ini folder is read on first use.
        /// </summary>
        internal static DriverIniHelper I
        {
            get
            {
                if (m_Inst == null)
                {
                    m_Inst = new DriverIniHelper();
                }
                return m_Inst;
            }
        }

        /// <summary>
        /// Path of the driver's ini file.
        /// </summary>
        internal string GetIniFilePath(string sDriverName)
        {
            return Path.Combine(m_sIniFolder, sDriverName + ".ini");
        }

        /// <summary>
        /// Reads the driver's level and log file path.
        /// </summary>
        /// <returns>the driver's component, or null when its ini file is missing or unreadable.</returns>
        internal DriverLogComponent LoadLogComponentFromIniFile(string sDriverName)
        {
            string sIniPath = GetIniFilePath(sDriverName);
            if (!Helper.FileExists(sIniPath))
            {
                return null;
            }
            try
            {
                Dictionary<string, string> values = ReadSection(File.ReadAllLines(sIniPath));
                string sLevel;
                string sFile;
                values.TryGetValue(LevelKey, out sLevel);
                values.TryGetValue(FileKey, out sFile);
                enLogLevel level = LogComponentHelper.GetLogLevelFromString(sLevel, enLogLevel.Off) == enLogLevel.On ? enLogLevel.On : enLogLevel.Off;
                return new DriverLogComponent(sDriverName, level, sFile == null ? "" : sFile, null);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the component's level and log file path into its driver's ini file.
        /// </summary>
        /// <exception cref="IOException">the file cannot be written.</exception>
        internal void SaveLogComponentToIniFile(DriverLogComponent component)
        {
            string sIniPath = GetIniFilePath(component.Name);
            List<string> lines = new List<string>(Helper.FileExists(sIniPath) ? File.ReadAllLines(sIniPath) : new string[0]);
            SetValue(lines, LevelKey, component.LogLevel == enLogLevel.On ? enLogLevel.On.ToString() : enLogLevel.Off.ToString());
            SetValue(lines, FileKey, component.LogFilePath);
            File.WriteAllLines(sIniPath, lines.ToArray());
        }

        /// <summary>
        /// Whether the path can take the driver's log: a valid file path whose folder exists.
        /// </summary>
        internal static bool IsValidDriverLogPath(string sDriverName, string sLogFilePath)
        {
            return Helper.IsValidPath(sLogFilePath) && Helper.DirectoryExists(Helper.GetDirectoryName(sLogFilePath));
        }

        private static bool IsSectionHeader(string sLine, out string sSection)
        {
            string s = sLine.Trim();
            sSection = s.Length > 1 && s.StartsWith("[") && s.EndsWith("]") ? s.Substring(1, s.Length - 2).Trim() : null;
            return sSection != null;
        }

        private static Dictionary<string, string> ReadSection(string[] lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool bInSection = false;
            string sSection;
            foreach (string sLine in lines)
            {
                if (IsSectionHeader(sLine, out sSection))
                {
                    bInSection = string.Equals(sSection, SectionName, StringComparison.OrdinalIgnoreCase);
                }
                else if (bInSection && sLine.IndexOf('=') > 0)
                {
                    int iPos = sLine.IndexOf('=');
                    values[sLine.Substring(0, iPos).Trim()] = sLine.Substring(iPos + 1).Trim();
                }
            }
            return values;
        }

        private static void SetValue(List<string> lines, string sKey, string sValue)
        {
            int iSection = -1;
            int iEnd = lines.Count;
            string sSection;
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSectionHeader(lines[i], out sSection))
                {
                    if (iSection >= 0)
                    {
                        iEnd = i;
                        break;
                    }
                    if (string.Equals(sSection, SectionName, StringComparison.OrdinalIgnoreCase))
                    {
                        iSection = i;
                    }
                }
                else if (iSection >= 0 && lines[i].IndexOf('=') > 0 &&
                    string.Equals(lines[i].Substring(0, lines[i].IndexOf('=')).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = sKey + "=" + sValue;
                    return;
                }
            }
            if (iSection < 0)
            {
                lines.Add("[" + SectionName + "]");
                iEnd = lines.Count;
            }
            lines.Insert(iEnd, sKey + "=" + sValue);
        }
    }
}
