using System;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// The kinds of dictation file whose hash is computed again before an upload.
    /// </summary>
    [Flags]
    public enum RecalculateHashFileTypes
    {
        None = 0,
        Xml = 1,
        Audio = 2,
        Document = 4,
    }

    /// <summary>
    /// How a failed attempt to go online is reported.
    /// </summary>
    public enum ErrorHandlingType
    {
        /// <summary>Connection errors show a dialog once (when going offline); other errors are swallowed.</summary>
        ShowOnlyConnectionErrors,

        /// <summary>Nothing is shown and a connection error leaves the online state as it is.</summary>
        DoNotShowErrorsAndIgnoreConnectionErrors,

        /// <summary>Every connection error shows a dialog and other errors are thrown on.</summary>
        AlwaysShowErrors,
    }

    /// <summary>
    /// Whether the service can be reached.
    /// </summary>
    public enum SELiveConnectionState
    {
        Online,
        Offline,
    }

    /// <summary>
    /// The online state of the client and its events.
    /// </summary>
    public interface ISELiveConnectionManager
    {
        /// <summary>True while the service cannot be reached.</summary>
        bool IsOffline { get; set; }

        /// <summary>Raised when the state changes between online and offline.</summary>
        event Action<SELiveConnectionState> StatusChanged;

        /// <summary>Raised when a folder refresh has finished.</summary>
        event Action FolderRefreshFinished;

        /// <summary>Raises <see cref="FolderRefreshFinished"/>.</summary>
        void OnFolderRefreshFinished();
    }
}
