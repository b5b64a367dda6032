/*
 * Builds InstalledApplicationInfo objects from registry entries by joining each entry's
 * installation folder with the fixed executable name for its application type. The static table of
 * four type-to-executable pairs is filled once in the static constructor. ActivationController
 * also reads this table to look for running processes.
 */
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec;
using System.IO;

using SELive.ActivationStarter.Constants;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Model;
using SELive.ActivationStarter.Controls;

namespace SELive.ActivationStarter.Activation.Factories
{
	public class InstalledApplicationInfoFactory
	{
        /// <summary>
        /// Has exactly four entries, and Create looks them up with the dictionary indexer, so an
        /// application type outside these four throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<SEAppType, string> SE_EXENAMES_BY_APPTYPE
            = new Dictionary<SEAppType, string>();

        static InstalledApplicationInfoFactory()
        {
            SE_EXENAMES_BY_APPTYPE.Add(SEAppType.Dictate, "SEDict.exe");
            SE_EXENAMES_BY_APPTYPE.Add(SEAppType.Transcribe, "SETrans.exe");
            SE_EXENAMES_BY_APPTYPE.Add(SEAppType.ProDictate, "SEPDict.exe");
            SE_EXENAMES_BY_APPTYPE.Add(SEAppType.ProTranscribe, "SEPTrans.exe");
        }

        /// <summary>
        /// Creates a new single InstalledApplicationInfo object.
        /// </summary>
        public InstalledApplicationInfo Create(InstalledApplicationRegistryInfo regInfo)
        {
            Trace.LogEnter("InstalledApplicationInfoFactory", "Create");

            InstalledApplicationInfo retVal
                = new InstalledApplicationInfo
                {
                    ApplicationType = regInfo.ApplicationType,
                    InstallationFolder = regInfo.InstallationFolder
                };

            // For example, folder "C:\Apps" with type Transcribe gives "C:\Apps\SETrans.exe".
            retVal.ExecutableInstallationPath = Path.Combine(retVal.InstallationFolder, SE_EXENAMES_BY_APPTYPE[retVal.ApplicationType]);

            return retVal;
        }

        /// <summary>
        /// Creates a list of InstalledApplicationInfo objects from a list of
        /// InstalledApplicationRegistryInfo objects.
        /// </summary>
        public virtual List<InstalledApplicationInfo> CreateList(List<InstalledApplicationRegistryInfo> regInfoList)
        {
            Trace.LogEnter("InstalledApplicationInfoFactory", "CreateList");

            List<InstalledApplicationInfo> _retVal = new List<InstalledApplicationInfo>();
            // Makes one object per entry in the same order. A null list throws here, which
            // ActivationController avoids by checking for null and empty before calling.
            regInfoList.ForEach(i => _retVal.Add(Create(i)));
            return _retVal;
        }
    }
}
