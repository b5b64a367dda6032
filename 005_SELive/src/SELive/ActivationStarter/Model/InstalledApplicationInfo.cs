/*
 * Installed-application record that adds the executable's full path and a check for whether that
 * file exists.
 */
using System;
using Microsoft.Win32;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Utility;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SELive.ActivationStarter.Model
{
	public class InstalledApplicationInfo : InstalledApplicationRegistryInfo
	{
		public string ExecutableInstallationPath { get; set; }

		public SEAppFileExists ExecutableExists
		{
			get
			{
				Trace.LogEnter("InstalledApplicationInfo", "ExecutableExists");
				// Starts as NotExists, so a failed or throwing check reports the file as missing.
				SEAppFileExists appFileExists = SEAppFileExists.NotExists;
				try
				{
					// The file check goes through the overridable CoreIOOperation.FileExists, so
					// tests can stub it.
					if (ObjectFactory.GetInstance<CoreIOOperation>(false).FileExists(this.ExecutableInstallationPath))
					{
						appFileExists = SEAppFileExists.Exists;
					}
				}
				catch (Exception ex)
				{
					// The exception is only logged and the property still returns NotExists.
					Trace.LogError(ex);
				}
				return appFileExists;
			}
		}
	}
}
