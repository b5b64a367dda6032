/*
 * Declares the single call that opens the configuration wizard above a parent window handle.
 */
using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Windows
{
    public interface IWebDriveConfigurationWizard
    {
        void ShowConfigurationWizard(IntPtr parentWindowHandle);
    }
}
