using System.IO;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    /// <summary>
    /// The worklist's side of a cloud drive work item run behind the progress window: progress and
    /// cancel through the item's progress form, errors shown over the main window.
    /// </summary>
    public class WorkItemView : UploadQueueView, IRefreshFolderView
    {
        /// <summary>The dictation XML files in a local folder (and its sub folders).</summary>
        public string[] GetXmlFilesInFolder(string localFolderPath)
        {
            return Directory.Exists(localFolderPath) ? Directory.GetFiles(localFolderPath, "*.xml", SearchOption.AllDirectories) : new string[0];
        }

        /// <summary>Shows the error over the main window (on its thread).</summary>
        public new void ShowErrorDialog(string message)
        {
            base.ShowErrorDialog(message);
            var main = FormManager.I.WLMain;
            if (main != null && !main.IsDisposed)
                main.Invoke(new System.Action(() => FormManager.MsgBoxError(message)));
        }

        void IWebDriveViewBase.ShowErrorDialog(string message)
        {
            ShowErrorDialog(message);
        }

        void IWebDriveViewBase.HandleExceptions(System.Exception ex)
        {
            base.HandleExceptions(ex);
            ShowErrorDialog(ex.Message);
        }
    }
}
