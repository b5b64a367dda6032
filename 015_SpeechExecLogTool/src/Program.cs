using System;
using System.Windows.Forms;
using SpeechExecLogTool.Forms;

namespace SpeechExecLogTool
{
    /// <summary>
    /// Start of the log tool.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Switch for a run without window: the settings are loaded and applied, then the tool ends.
        /// </summary>
        internal const string SilentSwitch = "/silent";

        /// <summary>
        /// Opens the main window, or with "/silent" (also "-silent") loads and applies the current
        /// settings without a window.
        /// </summary>
        /// <param name="args">command line arguments.</param>
        [STAThread]
        internal static void Main(string[] args)
        {
            bool bSilent = false;
            foreach (string arg in args)
            {
                if (string.Equals(arg, SilentSwitch, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(arg, "-silent", StringComparison.OrdinalIgnoreCase))
                {
                    bSilent = true;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new FrmSpeechExecLogToolMain().ActivateForm(!bSilent);
        }
    }
}
