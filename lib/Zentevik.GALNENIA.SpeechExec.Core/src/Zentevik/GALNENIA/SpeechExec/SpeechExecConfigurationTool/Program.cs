using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool
{
	/// <summary>
	/// Where the configuration tool is: the program the applications start with administrator rights
	/// to write machine-wide settings (e.g. "SetLocalMachineRegistryValue" key name value).
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The file name of the configuration tool.
		/// </summary>
		public const string AppName = "SpeechExecConfigurationTool.exe";

		/// <summary>
		/// The folder of the configuration tool: the folder of the running application.
		/// </summary>
		public static string AppPath
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}
	}
}
