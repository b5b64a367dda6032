using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    /// <summary>
    /// The worklist's side of the cloud drive operations the client library runs without a dialog
    /// (the upload queue): the account from the cloud drive settings, progress to a progress
    /// callback, errors and conflicts kept as text for the upload queue panel (no message box: the
    /// queue runs in the background).
    /// </summary>
    public class UploadQueueView : IWebDriveViewBase
    {
        private readonly EventManager _eventManager = new EventManager();

        /// <summary>A view with the account of the cloud drive settings.</summary>
        public UploadQueueView()
        {
            // A changed dictation on the server is not resolved here: the text goes to the panel,
            // whose resolve button takes the user online.
            _eventManager.DictationChangedErrorOccured += (message, isUploadQueue) =>
            {
                LastError = message;
                throw new InvalidOperationException(message);
            };
            _eventManager.GenericErrorOccured += fault =>
            {
                LastError = fault?.Exception?.Message;
                throw new InvalidOperationException(LastError);
            };
        }

        /// <summary>Where progress and cancel come from (null: no progress shown).</summary>
        public IProgressCallback ProgressCallback { get; set; }

        /// <summary>The last error reported by the client library (null when none).</summary>
        public string LastError { get; set; }

        private static string Setting(string id)
        {
            var settings = ObjectFactory.GetInstance<WebDriveSettingsController>(false)?.Settings;
            return settings == null ? null : settings.APPSETTINGS.GetSettingValue(id, (string)null);
        }

        /// <inheritdoc />
        public int SubscriptionId
        {
            get
            {
                int id;
                return int.TryParse(Setting(WebDriveSettingIds.SubscriptionId), out id) ? id : 0;
            }
        }

        /// <inheritdoc />
        public string UserName => Setting(WebDriveSettingIds.AccountName);

        /// <inheritdoc />
        public string BlobPassword
        {
            get
            {
                string encrypted = Setting(WebDriveSettingIds.BlobPassword);
                return string.IsNullOrEmpty(encrypted) ? encrypted : Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.DecryptString(encrypted);
            }
        }

        /// <inheritdoc />
        public string DictationFileSpec { get; set; }

        /// <inheritdoc />
        public bool IsProgressAborted => ProgressCallback != null && ProgressCallback.IsAborting;

        /// <inheritdoc />
        public bool ExcludeBackgroundProcessedItems => false;

        /// <inheritdoc />
        public bool IsSRQueueRunning => false;

        /// <inheritdoc />
        public EventManager EventManager => _eventManager;

        /// <inheritdoc />
        public void UpdateProgressText(string text)
        {
            ProgressCallback?.SetProgressLabel(text);
        }

        /// <inheritdoc />
        public void UpdateProgressPercent(int percent)
        {
            ProgressCallback?.StepTo(percent);
        }

        /// <inheritdoc />
        public void ShowErrorDialog(string message)
        {
            Trace.LogError(message);
            LastError = message;
        }

        /// <inheritdoc />
        public void HandleExceptions(Exception ex)
        {
            Trace.LogError(ex);
            LastError = ex.Message;
        }

        /// <inheritdoc />
        public void SetDictationFileSpec(string dictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
        }

        /// <inheritdoc />
        public IDictationProperty GetDictationPropertyObject(string dictationFilePath)
        {
            string xml = dictationFilePath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? dictationFilePath : dictationFilePath + ".xml";
            return File.Exists(xml) ? WebDriveDictationProperty.CreateFromXml(xml) : null;
        }

        /// <inheritdoc />
        public IDictationProperty CreateWebDriveDictationFromXml(string xmlFilePath)
        {
            return WebDriveDictationProperty.CreateFromXml(xmlFilePath);
        }

        /// <inheritdoc />
        public void RenameDictation(string dictationFilePath, string newDictationFilePath)
        {
            // A dictation of the cloud drive may have only its XML here until its audio is played.
            if (File.Exists(dictationFilePath))
                File.Move(dictationFilePath, newDictationFilePath);
            if (File.Exists(dictationFilePath + ".xml"))
                File.Move(dictationFilePath + ".xml", newDictationFilePath + ".xml");
        }

        /// <inheritdoc />
        public void DeleteDictationEntryFromFolder(string dictationFilePath)
        {
            Trace.LogEnter(nameof(UploadQueueView), nameof(DeleteDictationEntryFromFolder), "{0}", dictationFilePath);
        }

        /// <inheritdoc />
        public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning()
        {
        }

        /// <inheritdoc />
        public void ClearAttachedDocument(string dictationFilePath)
        {
            SetMainDocumentFileName(dictationFilePath, string.Empty);
        }

        /// <summary>Names the attached document in the dictation's XML (its MainDocumentFileName row).</summary>
        protected static void SetMainDocumentFileName(string dictationFilePath, string documentFileName)
        {
            string xml = ObjectFactory.GetInstance<WebDriveUtility>().GetXMLFileNameForDictation(dictationFilePath);
            var doc = File.Exists(xml) ? XDocument.Load(xml) : new XDocument(new XElement("NewDataSet"));
            var row = doc.Root.Elements("DictationProperties").FirstOrDefault(r => (string)r.Element("PropertyIdentifier") == "MainDocumentFileName");
            if (row == null)
                doc.Root.Add(row = new XElement("DictationProperties", new XElement("PropertyIdentifier", "MainDocumentFileName")));
            row.SetElementValue("PropertyValue", documentFileName);
            doc.Save(xml);
        }

        /// <inheritdoc />
        public void DeleteNonProxySettingsAndRestartUploadQueue()
        {
            ObjectFactory.GetInstance<WebDriveSettingsController>(false)?.DeleteNonProxySettings();
            UploadQueue.WebDriveQueueUploader.I.Restart();
        }

        /// <inheritdoc />
        public void ExportDictationLocally()
        {
            Trace.LogEnter(nameof(UploadQueueView), nameof(ExportDictationLocally));
        }

        /// <inheritdoc />
        public void SwitchOffWebDrive()
        {
            ObjectFactory.GetInstance<WebDriveSettingsController>(false)?.DeleteNonProxySettings();
        }
    }
}
