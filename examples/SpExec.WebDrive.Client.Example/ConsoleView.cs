/*
 * Implements the view callbacks of the cloud drive operations for a console run. Progress text and
 * errors are written out, dictation properties are read from XML sidecar files next to the audio,
 * and the abort and exclusion flags are fixed to false. The rename, delete, export and switch-off
 * callbacks do nothing, so files change only through the operations themselves.
 */
using System;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace SpExec.WebDrive.Client.Example
{
    /// <summary>
    /// The caller's side of the cloud drive operations on the console: progress and errors are
    /// printed, dictation properties come from the XML files.
    /// </summary>
    public class ConsoleView : IRefreshFolderView
    {
        /// <summary>
        /// One EventManager per view; the property below returns this same instance every time.
        /// </summary>
        private readonly EventManager _eventManager = new EventManager();

        public ConsoleView(int subscriptionId, string userName, string blobPassword)
        {
            SubscriptionId = subscriptionId;
            UserName = userName;
            BlobPassword = blobPassword;
        }

        public int SubscriptionId { get; private set; }
        public string UserName { get; private set; }
        public string BlobPassword { get; private set; }
        public string DictationFileSpec { get; set; }
        /// <summary>
        /// A constant false means a running operation never sees a user abort.
        /// </summary>
        public bool IsProgressAborted { get { return false; } }
        public bool ExcludeBackgroundProcessedItems { get { return false; } }
        public bool IsSRQueueRunning { get { return false; } }
        public EventManager EventManager { get { return _eventManager; } }

        private string _lastText;

        public void UpdateProgressText(string text)
        {
            // Repeated texts are printed once: "A", "A", "B" prints "A" then "B". A null text
            // before any other text is skipped, because _lastText starts as null.
            if (text != _lastText)
            {
                Console.WriteLine("  ... " + text);
                _lastText = text;
            }
        }

        /// <summary>
        /// Percent values are ignored; only the text shows progress.
        /// </summary>
        public void UpdateProgressPercent(int percent)
        {
        }

        public void ShowErrorDialog(string message)
        {
            Console.WriteLine("  error: " + message);
        }

        public void HandleExceptions(Exception ex)
        {
            Console.WriteLine("  exception: " + ex);
        }

        public void SetDictationFileSpec(string dictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
            Console.WriteLine("  ready to play: " + dictationFileSpec);
        }

        public IDictationProperty GetDictationPropertyObject(string dictationFilePath)
        {
            // The sidecar path is the dictation path plus ".xml" unless it already ends that way,
            // so "rec0001.dss" reads "rec0001.dss.xml".
            return WebDriveDictationProperty.CreateFromXml(dictationFilePath.EndsWith(".xml") ? dictationFilePath : dictationFilePath + ".xml");
        }

        public IDictationProperty CreateWebDriveDictationFromXml(string xmlFilePath)
        {
            return WebDriveDictationProperty.CreateFromXml(xmlFilePath);
        }

        public string[] GetXmlFilesInFolder(string localFolderPath)
        {
            // A missing folder yields an empty array instead of an exception; subfolders are
            // searched too.
            return System.IO.Directory.Exists(localFolderPath) ? System.IO.Directory.GetFiles(localFolderPath, "*.xml", System.IO.SearchOption.AllDirectories) : new string[0];
        }

        /// <summary>
        /// These callbacks are deliberately empty.
        /// </summary>
        public void RenameDictation(string dictationFilePath, string newDictationFilePath) { }
        public void DeleteDictationEntryFromFolder(string dictationFilePath) { }
        public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning() { }
        public void ClearAttachedDocument(string dictationFilePath) { }
        public void DeleteNonProxySettingsAndRestartUploadQueue() { }
        public void ExportDictationLocally() { }
        public void SwitchOffWebDrive() { }
    }
}
