using System.IO;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    /// <summary>
    /// The worklist's side of a cloud drive work item run behind the progress window: progress and
    /// cancel through the item's progress form, errors shown over the main window; documents
    /// attached beside the dictation, and what the recording or transcribing operation reports.
    /// </summary>
    public class WorkItemView : UploadQueueView, IRefreshFolderView, IAttachDetachDocumentView, IRecordOrTranscribeDictationView
    {
        /// <summary>The document file an attach work item attaches.</summary>
        public string DocumentFilePath { get; set; }

        /// <inheritdoc />
        public bool SimplePlayerRequested { get; set; }

        /// <inheritdoc />
        public bool IsCheckOutStopped { get; set; }

        /// <summary>Copies the document beside the dictation (named after it) and names it in the dictation's XML.</summary>
        public bool AttachDocument(string dictationFilePath)
        {
            if (!File.Exists(DocumentFilePath))
                return false;
            string document = dictationFilePath + Path.GetExtension(DocumentFilePath);
            if (Path.GetFullPath(document) != Path.GetFullPath(DocumentFilePath))
                File.Copy(DocumentFilePath, document, true);
            SetMainDocumentFileName(dictationFilePath, Path.GetFileName(document));
            return true;
        }

        /// <summary>Deletes the dictation's document and takes it out of the dictation's XML.</summary>
        public void DetachDocument(string dictationFilePath)
        {
            var property = GetDictationPropertyObject(dictationFilePath);
            if (property != null && !string.IsNullOrEmpty(property.MainDocumentFileName))
                File.Delete(Path.Combine(Path.GetDirectoryName(dictationFilePath), property.MainDocumentFileName));
            ClearAttachedDocument(dictationFilePath);
        }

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
