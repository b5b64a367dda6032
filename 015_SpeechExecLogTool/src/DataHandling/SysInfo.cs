/*
 * Gathers system and SpeechExec installation details once, in the constructor, and exposes them
 * through read-only properties on a lazily created shared instance. The constructor reads OS
 * values from Environment and opens one HKLM key per SEApplicationType. It then reads the CPU,
 * shell folder, user name and common-files values, and builds an ApplicationInfo per type into a
 * table keyed by type. Each registry read has its own catch, so a missing key leaves a field at
 * its default or marks an application not installed. All opened keys are closed before the
 * constructor returns.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SpeechExecLogTool.DataHandling
{
    internal class SysInfo
    {
        /// <summary>
        /// Backing field for I; it stays null until the first access creates the instance.
        /// </summary>
        private static SysInfo m_Inst = null;

        private string m_commonFilesDir = "";
        private string m_oSVersion = "";
        private string m_oSVersionNumber = "";
        private string m_systemDirectory = "";
        private string m_CPU = "";

        //speechexec applications
        private Hashtable m_hshSpeechExecApplications = new Hashtable(Enum.GetValues(typeof(SEApplicationType)).Length);

        //private class members
        private string m_localApplicationFolder = "";
        private string m_applicationFolder = "";
        /// <summary>
        /// Read from the Logon User Name value and used as the base name of each application's user
        /// config XML, so it must be set before the application loop.
        /// </summary>
        private string m_currentUserName = "";

        //SpeechExecLogTool installation directory
        private string m_logToolPath = "";

        /// <summary>
        /// The steps run in a fixed order: OS values, opening the application keys, shared folders
        /// and user name, then per-application info. The user config fallback paths below need
        /// m_currentUserName and the folder fields already filled.
        /// </summary>
        internal SysInfo()
        {
            // Collect information here
            m_oSVersion = Environment.OSVersion.Platform.ToString();
            m_oSVersionNumber = Environment.OSVersion.Version.ToString();
            m_systemDirectory = Environment.SystemDirectory;
            m_systemDirectory = Helper.AddMissingBackslash(m_systemDirectory);

            // Maps each SEApplicationType to its opened HKLM key; the value is null when
            // OpenSubKey finds no such key, and the entry is still added.
            Hashtable hshAppTypes = new Hashtable(Enum.GetValues(typeof(SEApplicationType)).Length);

            RegistryKey rKey;
            //get speechexec applications installation folders
            foreach (SEApplicationType appType in Enum.GetValues(typeof(SEApplicationType)))
            {
                // Reset to the HKLM root on each pass so every type opens its subkey from the
                // root, not from the previous type's key.
                rKey = Registry.LocalMachine;

                switch (appType)
                {
                    case SEApplicationType.SEEDict:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\EnterpriseDictate");
                        break;

                    case SEApplicationType.SEETrans:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\EnterpriseTranscribe");
                        break;

                    case SEApplicationType.SEPDict:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\ProDictate");
                        break;

                    case SEApplicationType.SEPTrans:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\ProTranscribe");
                        break;

                    case SEApplicationType.SEDict:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\Dictate");
                        break;

                    case SEApplicationType.SETrans:
                        rKey = rKey.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\Transcribe");
                        break;
                }
                hshAppTypes.Add(appType, rKey);
            }

            //get processor info, shell folders, and misc
            RegistryKey rKeyCPU = Registry.LocalMachine;
            RegistryKey rKeyCommonFilesDir = Registry.LocalMachine;
            RegistryKey rKeyDesktop = Registry.CurrentUser;
            RegistryKey rKeyWindows = Registry.CurrentUser;

            // OpenSubKey returns null for a missing key; the GetValue calls below then throw
            // inside their try blocks, leaving that field at its empty default.
            rKeyCPU = rKeyCPU.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            rKeyDesktop = rKeyDesktop.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
            rKeyCommonFilesDir = rKeyCommonFilesDir.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion");
            rKeyWindows = rKeyWindows.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\");

            try
            {
                m_logToolPath = Helper.AddMissingBackslash(Application.StartupPath);
                m_logToolPath = Helper.AddMissingBackslash(m_logToolPath);
            }
            catch { }

            try
            {
                // A missing value on an existing key reads as null rather than throwing, so the
                // user name can end up null, not empty.
                m_currentUserName = (string)rKeyWindows.GetValue("Logon User Name");
            }
            catch { }

            //local application data folder value
            try
            {
                m_localApplicationFolder = (string)rKeyDesktop.GetValue("Local AppData");
                m_localApplicationFolder = Helper.AddMissingBackslash(m_localApplicationFolder);
            }
            catch { }

            //application data folder value
            try
            {
                m_applicationFolder = (string)rKeyDesktop.GetValue("AppData");
                m_applicationFolder = Helper.AddMissingBackslash(m_applicationFolder);
            }
            catch { }

            //processor name value
            try
            {
                m_CPU = (string)rKeyCPU.GetValue("ProcessorNameString");
            }
            catch { }

            //common file dir value
            try
            {
                m_commonFilesDir = (string)rKeyCommonFilesDir.GetValue("CommonFilesDir");
                m_commonFilesDir = Helper.AddMissingBackslash(m_commonFilesDir);
            }
            catch { }

            // Only the helper keys close here. The application keys stay open in hshAppTypes
            // because the loop below still reads them, and they close at the end.
            if (rKeyCPU != null) rKeyCPU.Close();
            if (rKeyDesktop != null) rKeyDesktop.Close();
            if (rKeyCommonFilesDir != null) rKeyCommonFilesDir.Close();
            if (rKeyWindows != null) rKeyWindows.Close();

            //info about speechexec applications
            RegistryKey rKeyAppType;
            ApplicationInfo appInfo;
            string userCfgDir;
            RegistryKey rKeyExecutables;
            RegistryKey rKeySetup;
            string seePath;

            foreach (SEApplicationType appType in Enum.GetValues(typeof(SEApplicationType)))
            {
                appInfo = new ApplicationInfo(appType);
                rKeyAppType = hshAppTypes[appType] as RegistryKey;

                // This throws only when rKeyAppType is null, meaning the application key is
                // absent, or when the value is not a string.
                try
                {
                    appInfo.ApplicationDir = (string)rKeyAppType.GetValue("Path");
                }
                catch
                {
                    appInfo.IsInstalled = false;
                }

                //if application is EE or ET, regisry value for SEE_Root dir relevant for convert log (SEEConvert.exe)
                if (appType == SEApplicationType.SEEDict || appType == SEApplicationType.SEETrans)
                {
                    // IsInstalled ends true whenever the key exists, even without a SEE_Root
                    // value, since a missing value reads as null instead of throwing.
                    try
                    {
                        appInfo.SEERootDir = (string)rKeyAppType.GetValue("SEE_Root");
                        appInfo.IsInstalled = true;
                    }
                    catch
                    {
                        appInfo.IsInstalled = false;
                    }
                }
                else
                {
                    //get config file and default path
                    try
                    {
                        // As for the Enterprise types, IsInstalled becomes true whenever the key
                        // exists; a missing DictationCfgFile or SystemDefFile just leaves that
                        // property null.
                        appInfo.DictConfigFile = (string)rKeyAppType.GetValue("DictationCfgFile");
                        appInfo.SysDefaultFile = (string)rKeyAppType.GetValue("SystemDefFile");
                        appInfo.IsInstalled = true;
                    }
                    catch
                    {
                        appInfo.IsInstalled = false;
                    }

                    //get user file path
                    try
                    {
                        userCfgDir = (string)rKeyAppType.GetValue("UserCfgDir");
                        appInfo.UserCfgFile = Path.Combine(userCfgDir, m_currentUserName + ".xml");

                        // USERCONFIGFILELOCATIONTYPE is optional: without a Setup subkey,
                        // UserCfgPathType stays unset and no exception is raised.
                        rKeyExecutables = rKeyAppType.OpenSubKey("Setup");
                        if (rKeyExecutables != null)
                        {
                            appInfo.UserCfgPathType = (string)rKeyExecutables.GetValue("USERCONFIGFILELOCATIONTYPE");
                            rKeyExecutables.Close();
                        }
                    }
                    catch
                    {
                        //for dictate 3.00 and transcribe 2.00
                        if (File.Exists(m_applicationFolder + Helper.AddMissingBackslash(@"Zentevik Speech\SpeechExec") + m_currentUserName + ".xml"))
                        {
                            appInfo.UserCfgFile = m_applicationFolder + Helper.AddMissingBackslash(@"Zentevik Speech\SpeechExec") + m_currentUserName + ".xml";
                        }
                        else if (File.Exists(m_localApplicationFolder + Helper.AddMissingBackslash(@"Zentevik Speech\SpeechExec") + m_currentUserName + ".xml"))
                        {
                            appInfo.UserCfgFile = m_localApplicationFolder + Helper.AddMissingBackslash(@"Zentevik Speech\SpeechExec") + m_currentUserName + ".xml";
                        }
                        //neither of the 2 above paths work use the default path
                        else
                        {
                            appInfo.UserCfgFile = m_applicationFolder + Helper.AddMissingBackslash(@"Zentevik Speech\SpeechExec") + m_currentUserName + ".xml";
                        }
                    }

                    //get config file path type
                    try
                    {
                        seePath = @"Setup";
                        // The same Setup subkey is opened again here. If it is absent, rKeySetup
                        // is null, GetValue throws, and ConfigPathType is left unset.
                        rKeySetup = rKeyAppType.OpenSubKey(seePath);
                        appInfo.ConfigPathType = (string)rKeySetup.GetValue("CONFIGFILELOCATIONTYPE");
                        rKeySetup.Close();
                    }
                    catch
                    {
                    }
                }

                // Each enum value is added once, so Hashtable.Add meets no duplicate key, and
                // every type gets an entry even when it is not installed.
                m_hshSpeechExecApplications.Add(appInfo.AppType, appInfo);
            }

            // Null entries stand for applications with no registry key and are skipped.
            foreach (RegistryKey key in hshAppTypes.Values)
            {
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards, so all values describe the system as it
        /// was at that first access.
        /// </summary>
        internal static SysInfo I
        {

            get
            {
                if (m_Inst == null)
                {
                    m_Inst = new SysInfo();
                }
                return m_Inst;
            }
        }

        /// <summary>
        /// Empty if the Explorer key is missing; null if the key exists without a Logon User Name
        /// value.
        /// </summary>
        internal string CurrentUserName
        {
            get
            {
                return m_currentUserName;
            }
        }

        internal string LocalApplicationFolder
        {
            get
            {
                return m_localApplicationFolder;
            }
        }

        internal string ApplicationFolder
        {
            get
            {
                return m_applicationFolder;
            }
        }

        internal string CommonFilesDir
        {
            get
            {
                return m_commonFilesDir;
            }
        }

        internal string OSVersion
        {
            get
            {
                return m_oSVersion;
            }
        }

        internal string OSVersionNumber
        {
            get
            {
                return m_oSVersionNumber;
            }
        }

        //SystemDir
        internal string SystemDir
        {
            get
            {
                return m_systemDirectory;
            }
        }

        internal string CPU
        {
            get
            {
                return m_CPU;
            }
        }

        /// <summary>
        /// Built from the shared instance's CommonFilesDir rather than this object's field; for
        /// example, C:\Common\ gives C:\Common\Zentevik Speech Shared\Components.
        /// </summary>
        internal string ZentevikSpeechSharedComponentsDir
        {
            get
            {
                return Path.Combine(SysInfo.I.CommonFilesDir, @"Zentevik Speech Shared\Components");
            }
        }

        /// <summary>
        /// Returns null for a type with no entry. Because the constructor adds one entry per enum
        /// value, a returned object may still have IsInstalled false.
        /// </summary>
        internal ApplicationInfo GetSpeechExecApplication(SEApplicationType appType)
        {
            if (!m_hshSpeechExecApplications.Contains(appType))
            {
                return null;
            }

            ApplicationInfo appInfo = m_hshSpeechExecApplications[appType] as ApplicationInfo;

            return appInfo;
        }
    }
}
