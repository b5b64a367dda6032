using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// The upload queue worker of the cloud drive as the panel sees it: the queue, and the events
    /// for a restart, a changed number of items and an upload error.
    /// </summary>
    public class WebDriveQueueUploader
    {
        private static WebDriveQueueUploader _instance;

        /// <summary>The worker of the program.</summary>
        public static WebDriveQueueUploader I => _instance ?? (_instance = new WebDriveQueueUploader());

        /// <summary>The queue the worker uploads from.</summary>
        public DSUploadQueue UploadQueue { get; } = new DSUploadQueue();

        /// <summary>The queue was (re)started.</summary>
        public event Action UploadQueueRestarted;

        /// <summary>The number of queued items changed.</summary>
        public event Action<int> UploadQueueItemCountChanged;

        /// <summary>An upload failed; the text says why.</summary>
        public event Action<string> ErrorOccuredDuringUpload;

        /// <summary>Starts the queue again.</summary>
        public void Restart()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Restart));
            UploadQueueRestarted?.Invoke();
            UploadQueueItemCountChanged?.Invoke(UploadQueue.UploadQueue.CountSynchronized);
        }

        /// <summary>Reports an upload error.</summary>
        protected void OnErrorOccuredDuringUpload(string message)
        {
            ErrorOccuredDuringUpload?.Invoke(message);
        }
    }
}
