using System;
using System.Collections.Generic;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Model;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Activation.Registry
{
	/// <summary>
	/// Reads the installed applications from the registry. Each installed application has a key
	/// HKEY_LOCAL_MACHINE\SOFTWARE\Zentevik\SpeechExec\Applications\&lt;type&gt; (type: Dictate,
	/// Transcribe, ProDictate or ProTranscribe) with the string value InstallationFolder.
	/// </summary>
	public class RegistryController
	{
		/// <summary>
		/// The key below HKEY_LOCAL_MACHINE that holds one sub key per installed application.
		/// </summary>
		public const string ApplicationsKeyPath = @"SOFTWARE\Zentevik\SpeechExec\Applications";

		/// <summary>
		/// The value of an application's key that holds its installation folder.
		/// </summary>
		public const string InstallationFolderValueName = "InstallationFolder";

		/// <summary>
		/// The applications whose key names a known type and an installation folder.
		/// </summary>
		public virtual List<InstalledApplicationRegistryInfo> QueryInstalledApplications()
		{
			Trace.LogEnter("RegistryController", "QueryInstalledApplications");
			List<InstalledApplicationRegistryInfo> retVal = new List<InstalledApplicationRegistryInfo>();
			using (Microsoft.Win32.RegistryKey appsKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ApplicationsKeyPath))
			{
				if (appsKey == null)
				{
					return retVal;
				}
				foreach (SEAppType appType in Enum.GetValues(typeof(SEAppType)))
				{
					using (Microsoft.Win32.RegistryKey appKey = appsKey.OpenSubKey(appType.ToString()))
					{
						string folder = appKey == null ? null : appKey.GetValue(InstallationFolderValueName) as string;
						if (!String.IsNullOrEmpty(folder))
						{
							retVal.Add(new InstalledApplicationRegistryInfo { ApplicationType = appType, InstallationFolder = folder });
						}
					}
				}
			}
			return retVal;
		}
	}
}
