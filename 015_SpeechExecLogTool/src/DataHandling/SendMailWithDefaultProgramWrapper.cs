using System;
using System.Diagnostics;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Hands a file to the desktop's default mail program as a new message with attachment. On
    /// Linux this is "xdg-email" (found on PATH); the call waits until it returns.
    /// </summary>
    internal static class SendMailWithDefaultProgramWrapper
    {
        /// <summary>
        /// Opens a new message with the subject and the file attached.
        /// </summary>
        /// <param name="sAttachment">file to attach.</param>
        /// <param name="sSubject">message subject.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">no mail program can be started.</exception>
        internal static void SendMail(string sAttachment, string sSubject)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xdg-email",
                "--subject " + Quote(sSubject) + " --attach " + Quote(sAttachment));
            psi.UseShellExecute = false;
            using (Process proc = Process.Start(psi))
            {
                proc.WaitForExit();
            }
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
