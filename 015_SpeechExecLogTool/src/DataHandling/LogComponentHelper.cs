using System;
using System.Collections.Specialized;
using System.Collections.Generic;

using SpeechExecLogTool.DataSets;
using SpeechExecLogTool.Properties;

namespace SpeechExecLogTool.DataHandling
{
    internal class LogComponentHelper
    {
        #region private variables

        static private LogComponentHelper m_Inst = null;

        /// <summary>
        /// Maps a group name to its resource-defined components; filled in the constructor and read
        /// by both the application and the driver builders.
        /// </summary>
        static private Dictionary<string, List<LogComponent>> SELogComponentAssociations = null;
        static private Dictionary<string, List<LogComponent>> DriverLogComponentAssociations = null;

        /// <summary>
        /// Holds at most one entry per SEApplicationType, in enum order, and only for types that
        /// had application info.
        /// </summary>
        private List<SEAppLogInfo> m_seAppLogInfos = null;
        private List<DriverLogComponent> m_driverLogInfos = null;

        #endregion

        // Ctor
        private LogComponentHelper()
        {
            // The order matters: both later steps enumerate the association dictionaries, and a
            // foreach over a still-null dictionary would throw.
            CreateLogComponentAssociations();

            CreateSEAppLogInfoForAllApplication();

            CreateDriverLogComponents();
        }


        /// <summary>
        /// Initialize the LogComponentHelper instance
        /// </summary>
        internal static void Initialize()
        {
            // Repeated calls keep the first instance, so the configuration and INI files are read
            // only once per process.
            if (m_Inst == null)
            {
                m_Inst = new LogComponentHelper();
            }
        }


        /// <summary>
        /// Get the SEAppLogInfo object for the provided SEApplicationType
        /// </summary>
        /// <param name="appType">The SEApplicationType for which object info is required</param>
        /// <returns>The object</returns>
        internal SEAppLogInfo GetSEAppLogInfoForAppType(SEApplicationType appType)
        {
            foreach (SEAppLogInfo obj in m_seAppLogInfos)
            {
                // Both sides are compared by enum name, trimmed and lower-cased; the first match
                // wins. Null is returned for a type that had no application info at construction.
                if (obj != null && obj.AppInfo != null && 
                    obj.AppInfo.AppType.ToString().Trim().ToLower() == appType.ToString().Trim().ToLower())
                {
                    return obj;
                }
            }

            return null;
        }


        /// <summary>
        /// Get the DriverLogComponent object for the specified driver
        /// </summary>
        /// <param name="sDriverName">Driver name</param>
        /// <returns>The DriverLogComponent object</returns>
        internal DriverLogComponent GetDriverLogInfo(string sDriverName)
        {
            if (string.IsNullOrEmpty(sDriverName))
            {
                return null;
            }

            // Normalized once here, so a name such as " MyDrv " matches a component stored as
            // "mydrv".
            sDriverName = sDriverName.Trim().ToLower();

            foreach (DriverLogComponent obj in m_driverLogInfos)
            {
                if (obj != null && obj.Name != null && obj.Name.Trim().ToLower() == sDriverName)
                {
                    return obj;
                }
            }

            return null;
        }


        /// <summary>
        /// Matches only enum member names, ignoring case and surrounding spaces, so " verbose "
        /// yields enLogLevel.Verbose. Numeric text, unknown names, null or empty input return
        /// defaultValue.
        /// </summary>
        internal static enLogLevel GetLogLevelFromString(string sLogLevel, enLogLevel defaultValue)
        {
            if (!string.IsNullOrEmpty(sLogLevel))
            {
                sLogLevel = sLogLevel.Trim().ToLower();

                foreach (enLogLevel lvl in Enum.GetValues(typeof(enLogLevel)))
                {
                    if (lvl.ToString().Trim().ToLower() == sLogLevel)
                    {
                        return lvl;
                    }
                }
            }

            return defaultValue;
        }


        /// <summary>
        /// Save Driver log components
        /// </summary>
        internal string[] SaveDriverLogComponents()
        {
            List<string> lstFilesWithError = new List<string>();

            // Only sub-components are written; the top-level group entries built in
            // CreateDriverLogComponents are not saved themselves.
            foreach (DriverLogComponent drv in I.DriverLogComponents)
            {
                if (drv != null && drv.SubComponents != null)
                {
                    foreach (DriverLogComponent drvSubComponent in drv.SubComponents)
                    {
                        // A failure is recorded as "Name (ini path)" and the loop goes on, so one
                        // bad file does not stop the rest. An empty array means every save
                        // succeeded.
                        try
                        {
                            DriverIniHelper.I.SaveLogComponentToIniFile(drvSubComponent);
                        }
                        catch
                        {
                            lstFilesWithError.Add(string.Format("{0} ({1})", drvSubComponent.Name, DriverIniHelper.I.GetIniFilePath(drvSubComponent.Name)));
                        }
                    }
                }
            }

            return lstFilesWithError.ToArray();
        }


        /// <summary>
        /// Collect all application log files
        /// </summary>
        /// <returns>The list of file paths</returns>
        internal StringCollection CollectLogFiles(SEAppLogInfo seAppLogInfo)
        {
            StringCollection sc = new StringCollection();

            // For an application, the stored log path is resolved together with its application
            // type before the existence check.
            string sPath = (seAppLogInfo == null) ? "" : Helper.ResolvePath(seAppLogInfo.LogFilePath, seAppLogInfo.AppInfo.AppType);

            if (Helper.FileExists(sPath))
            {
                sc.Add(sPath);
            }

            string sPath2 = "";
            foreach (DriverLogComponent drv in I.DriverLogComponents)
            {
                if (drv != null && drv.SubComponents != null)
                {
                    foreach (DriverLogComponent drvSubComponent in drv.SubComponents)
                    {
                        if (drvSubComponent != null)
                        {
                            sPath2 = drvSubComponent.LogFilePath;

                            // Exceptions from the existence check are swallowed, so a driver path
                            // that cannot be checked is simply left out; the application path
                            // check above is not wrapped this way.
                            try
                            {
                                if (Helper.FileExists(sPath2))
                                {
                                    sc.Add(sPath2);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }

            return sc;
        }

        #region private functions

        private void CreateLogComponentAssociations()
        {
            // Both tables come from embedded resources, so they are the same on every machine;
            // only the levels vary with local config and INI files.
            SELogComponentAssociations = DSLogToolWrapper.ReadLogComponentAssociationsFromXML(Properties.Resources.SELogComponents);
            DriverLogComponentAssociations = DSLogToolWrapper.ReadLogComponentAssociationsFromXML(Properties.Resources.DriverLogComponents);
        }

        private void CreateSEAppLogInfoForAllApplication()
        {
            m_seAppLogInfos = new List<SEAppLogInfo>();

            SEAppLogInfo seAppLogInfo = null;

            foreach (SEApplicationType appType in Enum.GetValues(typeof(SEApplicationType)))
            {
                seAppLogInfo = CreateSEAppLogInfoForAppType(appType);

                if (seAppLogInfo != null)
                {
                    m_seAppLogInfos.Add(seAppLogInfo);
                }
            }
        }

        private SEAppLogInfo CreateSEAppLogInfoForAppType(SEApplicationType appType)
        {
            ApplicationInfo appInfo = SysInfo.I.GetSpeechExecApplication(appType);

            if (appInfo == null)
            {
                return null;
            }

            // Plain concatenation, so the file is found only if ApplicationDir already ends with a
            // path separator.
            string sLogConfigFile = appInfo.ApplicationDir + "SpeechExecLog.config";

            Dictionary<string, string> dicSELogComponents = SELogConfigHelper.LoadSELogConfigFile(sLogConfigFile);

            List<SELogComponent> lstSEComponents = null;

            string sLogFilePath = "";

            // When the loader returns null, defaults are used and the log file path stays empty.
            if (dicSELogComponents == null)
            {
                lstSEComponents = CreateDefaultSELogComponents(appType);
            }
            else
            {
                lstSEComponents = new List<SELogComponent>();

                List<LogComponent> lstSubComponents = null;
                List<LogComponent> lstComponentsFromResources = null;

                string sLogComponentName = "";
                string sLogLevel = "";
                enLogLevel emLogLevel = enLogLevel.Fatal;

                // The "File" entry holds the log file path; every other key is a component name
                // mapped to a level string.
                sLogFilePath = (dicSELogComponents.ContainsKey("File")) ? dicSELogComponents["File"] : "";

                foreach (KeyValuePair<string, List<LogComponent>> com in SELogComponentAssociations)
                {
                    lstSubComponents = null;
                    lstComponentsFromResources = com.Value;

                    if (lstComponentsFromResources != null && lstComponentsFromResources.Count > 0)
                    {
                        lstSubComponents = new List<LogComponent>();

                        foreach (LogComponent logCom in lstComponentsFromResources)
                        {
                            if (!string.IsNullOrEmpty(logCom.Name))
                            {
                                // The "@app_name" placeholder is replaced by the application
                                // type's name, so one resource entry serves every application.
                                // That name is also the key looked up in the config.
                                if (logCom.Name.Trim().ToLower() == "@app_name".Trim().ToLower())
                                {
                                    sLogComponentName = appType.ToString();
                                }
                                else
                                {
                                    sLogComponentName = logCom.Name;
                                }


                                // Precedence: a locked component keeps its resource level.
                                // Otherwise the config value is parsed, falling back to Fatal if
                                // it is unknown. A component missing from the config gets Fatal.
                                if (logCom.IsLocked)
                                {
                                    emLogLevel = logCom.LogLevel;
                                }
                                else if (dicSELogComponents.ContainsKey(sLogComponentName))
                                {
                                    sLogLevel = dicSELogComponents[sLogComponentName];

                                    emLogLevel = LogComponentHelper.GetLogLevelFromString(sLogLevel, enLogLevel.Fatal);
                                }
                                else
                                {
                                    emLogLevel = enLogLevel.Fatal;
                                }

                                lstSubComponents.Add(new SELogComponent(sLogComponentName, emLogLevel, logCom.IsLocked, null));
                            }
                        }
                    }

                    // Every group is added even when its resource list is null or empty; in that
                    // case its sub-component list is null. Groups themselves always carry Fatal.
                    lstSEComponents.Add(new SELogComponent(com.Key, enLogLevel.Fatal, lstSubComponents));
                }
            }

            return new SEAppLogInfo(appInfo, sLogFilePath, lstSEComponents);
        }


        /// <summary>
        /// Same walk as the config branch, but unlocked components default to Verbose instead of
        /// Fatal; locked ones still keep their resource level.
        /// </summary>
        private List<SELogComponent> CreateDefaultSELogComponents(SEApplicationType appType)
        {
            List<SELogComponent> lstSEComponents = new List<SELogComponent>();

            List<LogComponent> lstSubComponents = null;
            List<LogComponent> lstComponentsFromResources = null;

            string sLogComponentName = "";

            foreach (KeyValuePair<string, List<LogComponent>> com in SELogComponentAssociations)
            {
                lstSubComponents = null;
                lstComponentsFromResources = com.Value;

                if (lstComponentsFromResources != null && lstComponentsFromResources.Count > 0)
                {
                    lstSubComponents = new List<LogComponent>();

                    foreach (LogComponent logCom in lstComponentsFromResources)
                    {
                        if (!string.IsNullOrEmpty(logCom.Name))
                        {
                            if (logCom.Name.Trim().ToLower() == "@app_name".Trim().ToLower())
                            {
                                sLogComponentName = appType.ToString();
                            }
                            else
                            {
                                sLogComponentName = logCom.Name;
                            }

                            lstSubComponents.Add(new SELogComponent(sLogComponentName,
                                                                    (logCom.IsLocked) ? logCom.LogLevel : enLogLevel.Verbose,
                                                                    logCom.IsLocked,
                                                                    null));
                        }
                    }
                }

                lstSEComponents.Add(new SELogComponent(com.Key, enLogLevel.Fatal, lstSubComponents));
            }

            return lstSEComponents;
        }


        /// <summary>
        /// Each driver group becomes a DriverLogComponent with Fatal level and an empty path. Its
        /// sub-components are loaded from INI files by name, and any name for which the loader
        /// returns null is left out.
        /// </summary>
        private void CreateDriverLogComponents()
        {
            List<DriverLogComponent> lstDriverComponents = new List<DriverLogComponent>();

            DriverLogComponent drvLogCom = null;

            List<LogComponent> lstSubComponents = null;
            List<LogComponent> lstComponentsFromResources = null;

            foreach (KeyValuePair<string, List<LogComponent>> drvCom in DriverLogComponentAssociations)
            {
                lstSubComponents = null;
                lstComponentsFromResources = drvCom.Value;

                if (lstComponentsFromResources != null && lstComponentsFromResources.Count > 0)
                {
                    lstSubComponents = new List<LogComponent>();

                    foreach (LogComponent logCom in lstComponentsFromResources)
                    {
                        if (!string.IsNullOrEmpty(logCom.Name))
                        {
                            drvLogCom = DriverIniHelper.I.LoadLogComponentFromIniFile(logCom.Name);

                            if (drvLogCom != null)
                            {
                                lstSubComponents.Add(drvLogCom);
                            }
                        }
                    }
                }

                lstDriverComponents.Add(new DriverLogComponent(drvCom.Key, enLogLevel.Fatal, "", lstSubComponents));
            }

            // The field is assigned only after the whole list is built.
            m_driverLogInfos = lstDriverComponents;
        }

        #endregion

        /// <summary>
        /// Throws a plain Exception until Initialize has run; the instance methods above reach the
        /// driver list through this accessor as well.
        /// </summary>
        static internal LogComponentHelper I
        {
            get
            {
                if (m_Inst == null)
                {
                    throw new Exception("Call LogComponentHelper.Initialize() at first!!!");
                }

                return m_Inst;
            }
        }

        /// <summary>
        /// Returns the field itself, not a copy, so callers share and can change the list that
        /// saving and collecting iterate.
        /// </summary>
        internal List<DriverLogComponent> DriverLogComponents
        {
            get { return m_driverLogInfos; }
        }
    }
}
