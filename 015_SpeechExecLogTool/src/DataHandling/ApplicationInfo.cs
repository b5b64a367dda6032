using System;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// What the registry tells about one SpeechExec application (filled by <see cref="SysInfo"/>).
    /// </summary>
    internal class ApplicationInfo
    {
        /// <summary>
        /// Creates an empty, not installed entry.
        /// </summary>
        /// <param name="appType">the application type.</param>
        internal ApplicationInfo(SEApplicationType appType)
        {
            AppType = appType;
        }

        /// <summary>
        /// The application type.
        /// </summary>
        internal SEApplicationType AppType { get; private set; }

        /// <summary>
        /// Installation folder (registry value Path), with a trailing separator.
        /// </summary>
        internal string ApplicationDir { get; set; }

        /// <summary>
        /// Whether the application is installed.
        /// </summary>
        internal bool IsInstalled { get; set; }

        /// <summary>
        /// Root folder of the Enterprise types (registry value SEE_Root).
        /// </summary>
        internal string SEERootDir { get; set; }

        /// <summary>
        /// Dictation properties configuration file.
        /// </summary>
        internal string DictConfigFile { get; set; }

        /// <summary>
        /// System default configuration file.
        /// </summary>
        internal string SysDefaultFile { get; set; }

        /// <summary>
        /// The current user's configuration file.
        /// </summary>
        internal string UserCfgFile { get; set; }

        /// <summary>
        /// Location type of the user configuration file (registry Setup value).
        /// </summary>
        internal string UserCfgPathType { get; set; }

        /// <summary>
        /// Location type of the system configuration file (registry Setup value).
        /// </summary>
        internal string ConfigPathType { get; set; }
    }
}
