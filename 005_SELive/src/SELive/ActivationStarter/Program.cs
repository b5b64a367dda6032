/*
 * Entry point of the activation starter. It stores the process arguments, sets the UI culture from
 * a registry value, then runs the main form built by FormFactory. The culture is set before any
 * form is created, so that form loads its resources in the chosen language.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using SELive.ActivationStarter.Forms;
using SELive.ActivationStarter.Activation.InputArguments;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Trace.LogEnter("SELiveActivationStarter", "Main");

			// Arguments are stored before any form is created, so the form can read them once it
			// is built.
			CommandLineArguments.I.SetCommandLineAfterProcessStart(args);
			SetApplicationLanguageFromRegistry();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(Forms.FormFactory.Create<FrmActivationStarterMain>());
		}

		private static void SetApplicationLanguageFromRegistry()
		{
			Trace.LogEnter("SELiveActivationStarter", "SetApplicationLanguageFromRegistry");
			const string RegistrySpexecLanguage = "Language";
			string appLanguage = "en"; // Application default value
			try
			{
				// A missing key returns null, and the culture is then left unchanged.
				using (RegistryKey classesKey = Registry.ClassesRoot.OpenSubKey("spexec"))
				if (classesKey != null)
				{
					// If the "Language" value is absent, "en" is used.
					appLanguage = (classesKey.GetValue(RegistrySpexecLanguage, "en") as string);
					Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(appLanguage);
				}
			}
			catch
			{
			}
		}
	}
}
