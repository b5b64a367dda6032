using System;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace SpExec.WebDrive.Client.Interfaces
{
    /// <summary>
    /// The caller's side of every cloud drive operation: who works, the progress display, error
    /// dialogs and the dictation list the operation changes.
    /// </summary>
    public interface IWebDriveViewBase
    {
        /// <summary>The subscription the user works in.</summary>
        int SubscriptionId { get; }

        /// <summary>The user's e-mail address on the service.</summary>
        string UserName { get; }

        /// <summary>The 32-character key the blobs are encrypted with.</summary>
        string BlobPassword { get; }

        /// <summary>The dictation the operation works on.</summary>
        string DictationFileSpec { get; set; }

        /// <summary>True when the user has aborted the running operation.</summary>
        bool IsProgressAborted { get; }

        /// <summary>True when dictations processed in the background are left out of uploads.</summary>
        bool ExcludeBackgroundProcessedItems { get; }

        /// <summary>True while the speech recognition queue runs.</summary>
        bool IsSRQueueRunning { get; }

        /// <summary>The events by which the operation asks the user how to go on.</summary>
        EventManager EventManager { get; }

        /// <summary>Shows the text of the running step.</summary>
        void UpdateProgressText(string text);

        /// <summary>Shows the progress of the running step.</summary>
        void UpdateProgressPercent(int percent);

        /// <summary>Shows an error message.</summary>
        void ShowErrorDialog(string message);

        /// <summary>Reports an exception the operation could not handle.</summary>
        void HandleExceptions(Exception ex);

        /// <summary>Sets the dictation the caller shows or plays.</summary>
        void SetDictationFileSpec(string dictationFileSpec);

        /// <summary>The properties of a dictation, from the caller's cache.</summary>
        IDictationProperty GetDictationPropertyObject(string dictationFilePath);

        /// <summary>The properties of a dictation read from its XML file.</summary>
        IDictationProperty CreateWebDriveDictationFromXml(string xmlFilePath);

        /// <summary>Renames a dictation in the caller's list and on disk.</summary>
        void RenameDictation(string dictationFilePath, string newDictationFilePath);

        /// <summary>Removes a dictation from the caller's list.</summary>
        void DeleteDictationEntryFromFolder(string dictationFilePath);

        /// <summary>Stops a running background synchronization and waits until it has ended.</summary>
        void InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

        /// <summary>Removes the attached document from a dictation.</summary>
        void ClearAttachedDocument(string dictationFilePath);

        /// <summary>Clears the stored settings except the proxy and starts the upload queue again.</summary>
        void DeleteNonProxySettingsAndRestartUploadQueue();

        /// <summary>Exports the current dictation to a local folder.</summary>
        void ExportDictationLocally();

        /// <summary>Switches the cloud drive off.</summary>
        void SwitchOffWebDrive();
    }

    /// <summary>The caller's side of a folder refresh.</summary>
    public interface IRefreshFolderView : IWebDriveViewBase
    {
        /// <summary>The dictation XML files in a local folder.</summary>
        string[] GetXmlFilesInFolder(string localFolderPath);
    }

    /// <summary>The caller's side of recording or transcribing.</summary>
    public interface IRecordOrTranscribeDictationView : IWebDriveViewBase
    {
        /// <summary>Set when only the simple player may open the dictation.</summary>
        bool SimplePlayerRequested { set; }

        /// <summary>Set when the check-out was stopped.</summary>
        bool IsCheckOutStopped { set; }
    }

    /// <summary>The caller's side of editing dictation properties.</summary>
    public interface IEditDictationPropertiesView : IWebDriveViewBase
    {
        /// <summary>The properties of a dictation read afresh.</summary>
        IDictationProperty GetDictationPropertyObjectWithoutCaching(string dictationFilePath);

        /// <summary>Makes the property editor read-only.</summary>
        void SetDictationPropertiesReadOnly();

        /// <summary>The dictations opened for editing.</summary>
        string[] OpenedDictations { set; }
    }

    /// <summary>The caller's side of deleting dictations.</summary>
    public interface IDeleteDictationView : IWebDriveViewBase
    {
        /// <summary>Takes a dictation out of the upload queue.</summary>
        DequeueForDeleteResult DequeueDictation(string dictationFilePath);

        /// <summary>Deletes a dictation's local files.</summary>
        void DeleteDictation(string dictationFilePath);
    }

    /// <summary>The caller's side of changing a dictation's state.</summary>
    public interface IChangeDictationStateView : IWebDriveViewBase
    {
        /// <summary>Writes the new state into the dictation.</summary>
        void SetDictationState(string dictationFilePath);
    }

    /// <summary>The caller's side of attaching and detaching documents.</summary>
    public interface IAttachDetachDocumentView : IWebDriveViewBase
    {
        /// <summary>Attaches a document to the dictation; false when the user cancels.</summary>
        bool AttachDocument(string dictationFilePath);

        /// <summary>Detaches the document from the dictation.</summary>
        void DetachDocument(string dictationFilePath);
    }

    /// <summary>The settings of the automatic folder refresh, in milliseconds.</summary>
    public interface IWebDriveAutoRefresherConfiguration
    {
        /// <summary>The timer's tick.</summary>
        int TickInterval { get; }

        /// <summary>The time between two refreshes.</summary>
        int RefreshPeriod { get; }

        /// <summary>True when the refresh runs.</summary>
        bool IsRefreshEnabled { get; }
    }
}
