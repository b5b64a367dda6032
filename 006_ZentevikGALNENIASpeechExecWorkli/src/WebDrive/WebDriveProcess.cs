/*
 * Runs a cloud drive operation on a background thread while a modal progress form blocks the
 * worklist window. The form is handed to the thread function through its parameter object.
 * ShowDialog returns only once that form is closed, which nothing in this class does.
 */
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using System.Threading;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    ///  Provides methods needed to be invoked when an process truns on or off
    /// </summary>
    public class WebDriveProcess
    {
        /// <summary>
        /// The operation starts only for a dictation on a cloud drive path. For any other path, no
        /// thread or form is created.
        /// </summary>
        public void Start(string dictationFullFilePath, ParameterizedThreadStart webDriveThreadFunction, WebDriveThreadParamBase webDriveThreadParam)
        {
            Trace.LogEnter("WebDriveProcess", "Start", "{0}", new object[] { dictationFullFilePath });

            if (ObjectFactory.GetInstance<WebDriveUtility>(false).IsWebDrivePath(dictationFullFilePath))
            {
                this.Start(webDriveThreadFunction, webDriveThreadParam);
            }
        }

        public void Start(ParameterizedThreadStart webDriveThreadFunction, WebDriveThreadParamBase webDriveThreadParam, bool isCancellable = false, bool showProgressBar = true)
        {
            Trace.LogEnter("WebDriveProcess", "Start");

            using (TransparentProgress progress = new TransparentProgress())
            {
                progress.RestorePositionInFirstPaint = false;
                progress.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                progress.Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
                progress.Icon = FormManager.I.WLMain.Icon;
                // The cancel button is offered only when the caller asks for a cancellable
                // operation.
                progress.CancelButtonEnabled = isCancellable;
                progress.CancelButtonVisible = isCancellable;
                progress.ProgressBarVisible = showProgressBar;

                //set ProgressForm
                webDriveThreadParam.ProgressForm = progress;

                Thread webDriveProcessThread = new Thread(webDriveThreadFunction);
                webDriveProcessThread.Priority = ThreadPriority.BelowNormal;
                webDriveProcessThread.Name = "WebDriveProcessThread";
                webDriveProcessThread.IsBackground = true;
                // The caller's cultures are copied, so that text produced on the thread uses the
                // same language as the UI.
                webDriveProcessThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                webDriveProcessThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // A background thread does not keep the process alive when the application exits.
                webDriveProcessThread.Start(webDriveThreadParam);

                // Called after Start, and blocks until the form is closed. The using block then
                // disposes the form.
                progress.ShowDialog(WorklistMainClass.I.MainForm);
            }
        }
    }
}
