using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Configuration.Windows
{
    /// <summary>
    ///     Configuration window for the WebDrive. Used to configure WebDrive after user is logged in.
    /// </summary>
    public interface IWebDriveConfigurationWindow
    {
        /// <summary>
        ///     Show the configuration window.
        /// </summary>
        /// <param name="parentWindowHandle">parent window handle</param>
        /// <returns>true if configuration was saved, false if it was cancelled</returns>
        bool ShowConfigurationWindow(IntPtr parentWindowHandle);

        /// <summary>
        ///     Shows warning message.
        /// </summary>
        /// <param name="warningMessage"></param>
        void ShowWarning(string warningMessage);
    }
}
