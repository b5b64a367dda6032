using System;
using System.Collections.Generic;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// The log settings of one SpeechExec application: its log file path (with %VAR% placeholders)
    /// and its components.
    /// </summary>
    internal class SEAppLogInfo
    {
        private ApplicationInfo m_appInfo = null;
        private string m_sLogFilePath = "";
        private List<SELogComponent> m_logComponents = null;

        /// <summary>
        /// Creates the settings.
        /// </summary>
        /// <param name="appInfo">the application.</param>
        /// <param name="sLogFilePath">log file path, unresolved.</param>
        /// <param name="logComponents">the components.</param>
        internal SEAppLogInfo(ApplicationInfo appInfo, string sLogFilePath, List<SELogComponent> logComponents)
        {
            m_appInfo = appInfo;
            LogFilePath = sLogFilePath;
            m_logComponents = logComponents;
        }

        /// <summary>
        /// The application.
        /// </summary>
        internal ApplicationInfo AppInfo
        {
            get { return m_appInfo; }
        }

        /// <summary>
        /// Log file path, unresolved; never null.
        /// </summary>
        internal string LogFilePath
        {
            get { return m_sLogFilePath; }
            set { m_sLogFilePath = value == null ? "" : value; }
        }

        /// <summary>
        /// The components.
        /// </summary>
        internal List<SELogComponent> LogComponents
        {
            get { return m_logComponents; }
        }
    }
}
