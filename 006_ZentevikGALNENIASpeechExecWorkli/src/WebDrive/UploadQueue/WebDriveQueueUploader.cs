using System;
using System.Data;
using System.Threading;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// The upload queue worker of the cloud drive: takes the dictations the local cache queues
    /// (UploadQueueItemAdded), keeps them in <see cref="UploadQueue"/> and uploads them one at a
    /// time, highest priority and oldest first, through the client's
    /// SynchronizeDictationFromUploadQueue. Progress goes to <see cref="ProgressCallback"/> (the upload
    /// queue panel); a failed upload stays in the queue as conflicted and its text is reported.
    /// </summary>
    public class WebDriveQueueUploader
    {
        private static WebDriveQueueUploader _instance;
        private readonly AutoResetEvent _itemsWaiting = new AutoResetEvent(false);
        private ILocalCacheRepository _repository;
        private Thread _worker;
        private volatile bool _stopping;

        /// <summary>The worker of the program.</summary>
        public static WebDriveQueueUploader I => _instance ?? (_instance = new WebDriveQueueUploader());

        /// <summary>The queue the worker uploads from.</summary>
        public DSUploadQueue UploadQueue { get; } = new DSUploadQueue();

        /// <summary>Shows the progress of the current upload (the upload queue panel).</summary>
        public IProgressCallback ProgressCallback { get; set; }

        /// <summary>The view the client library reports the uploads to.</summary>
        public UploadQueueView View { get; set; } = new UploadQueueView();

        /// <summary>The queue was (re)started.</summary>
        public event Action UploadQueueRestarted;

        /// <summary>The number of queued items changed.</summary>
        public event Action<int> UploadQueueItemCountChanged;

        /// <summary>An upload failed; the text says why.</summary>
        public event Action<string> ErrorOccuredDuringUpload;

        /// <summary>
        /// Listens to the local cache's queue: dictations it queues are added, items it deletes are
        /// dropped.
        /// </summary>
        public void Initialize(ILocalCacheRepository repository)
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Initialize));
            Deinitialize();
            _repository = repository;
            _repository.UploadQueueItemAdded += Repository_UploadQueueItemAdded;
            _repository.UploadQueueItemsDeleted += Repository_UploadQueueItemsDeleted;
        }

        /// <summary>Stops listening to the local cache and stops the worker.</summary>
        public void Deinitialize()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Deinitialize));
            Stop();
            if (_repository != null)
            {
                _repository.UploadQueueItemAdded -= Repository_UploadQueueItemAdded;
                _repository.UploadQueueItemsDeleted -= Repository_UploadQueueItemsDeleted;
                _repository = null;
            }
        }

        /// <summary>Starts the background thread that uploads the queue.</summary>
        public void Start()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Start));
            if (_worker != null)
                return;
            _stopping = false;
            _worker = new Thread(WorkerLoop) { IsBackground = true, Name = "WebDriveQueueUploader", Priority = ThreadPriority.BelowNormal };
            _worker.Start();
            _itemsWaiting.Set();
        }

        /// <summary>Stops the background thread after the running upload.</summary>
        public void Stop()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Stop));
            Thread worker = _worker;
            if (worker == null)
                return;
            _stopping = true;
            _itemsWaiting.Set();
            if (worker != Thread.CurrentThread)
                worker.Join(10000);
            _worker = null;
        }

        /// <summary>Queues a dictation (once; a queued dictation keeps its place).</summary>
        public void Enqueue(Guid dictationId, string filename, DateTime queuedTime, int priority, Guid webFolderId, string hierarchy)
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Enqueue), "{0}, {1}", dictationId, filename);
            var table = UploadQueue.UploadQueue;
            lock (table)
            {
                if (table.Rows.Find(dictationId) == null)
                {
                    table.Rows.Add(dictationId, filename, queuedTime, (byte)DictationStates.QueuedForUpload, priority, webFolderId, hierarchy);
                    table.AcceptChanges();
                }
            }
            OnCountChanged();
            _itemsWaiting.Set();
        }

        /// <summary>
        /// Uploads the first queued item. True when it was uploaded and left the queue; false when
        /// the queue is empty, the first item is conflicted or its upload failed.
        /// </summary>
        public bool ProcessNext()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(ProcessNext));
            var table = UploadQueue.UploadQueue;
            QueuedItemInfo item = table.GetFirstQueuedItemInfoSynchronized();
            if (item == null || GetState(item.DictationId) == DictationStates.Conflicted)
                return false;

            SetState(item.DictationId, DictationStates.UploadStarted);
            IProgressCallback progress = ProgressCallback;
            View.ProgressCallback = progress;
            progress?.Begin();
            string error = null;
            bool uploaded = false;
            try
            {
                uploaded = ObjectFactory.GetInstance<SynchronizationHelper>().SynchronizeDictationFromUploadQueue(item.DictationId, View);
                if (!uploaded)
                    error = View.LastError ?? (progress != null && progress.IsAborting ? null : string.Format(Resources.WLStrings.UploadQueueUploadFailed, item.Filename));
            }
            catch (Exception ex)
            {
                // The client's text when it gave one, else the queue's own: no raw exception text.
                Trace.LogError(ex);
                error = View.LastError ?? string.Format(Resources.WLStrings.UploadQueueUploadFailed, item.Filename);
            }
            finally
            {
                View.LastError = null;
            }

            if (uploaded)
            {
                lock (table)
                {
                    DataRow row = table.Rows.Find(item.DictationId);
                    if (row != null)
                    {
                        table.Rows.Remove(row);
                        table.AcceptChanges();
                    }
                }
                progress?.End();
                OnCountChanged();
                return true;
            }

            if (progress != null && progress.IsAborting)
            {
                // A cancelled upload goes back to waiting.
                SetState(item.DictationId, DictationStates.QueuedForUpload);
                (progress as UploadQueuePanel)?.ResetIsAborting();
                progress.End();
                return false;
            }
            SetState(item.DictationId, DictationStates.Conflicted);
            if (error != null)
                ErrorOccuredDuringUpload?.Invoke(error);
            return false;
        }

        /// <summary>Cancels the running upload.</summary>
        public void CancelCurrentUpload()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(CancelCurrentUpload));
            (ProgressCallback as UploadQueuePanel)?.CancelCurrentUpload();
        }

        /// <summary>Starts the queue again: conflicted items wait for upload again.</summary>
        public void Restart()
        {
            Trace.LogEnter(nameof(WebDriveQueueUploader), nameof(Restart));
            var table = UploadQueue.UploadQueue;
            lock (table)
            {
                foreach (DataRow row in table.Rows)
                {
                    if ((byte)row[table.StateColumn] == (byte)DictationStates.Conflicted)
                        row[table.StateColumn] = (byte)DictationStates.QueuedForUpload;
                }
                table.AcceptChanges();
            }
            UploadQueueRestarted?.Invoke();
            OnCountChanged();
            _itemsWaiting.Set();
        }

        /// <summary>Reports an upload error.</summary>
        protected void OnErrorOccuredDuringUpload(string message)
        {
            ErrorOccuredDuringUpload?.Invoke(message);
        }

        private void OnCountChanged()
        {
            UploadQueueItemCountChanged?.Invoke(UploadQueue.UploadQueue.CountSynchronized);
        }

        private DictationStates GetState(Guid dictationId)
        {
            var table = UploadQueue.UploadQueue;
            lock (table)
            {
                DataRow row = table.Rows.Find(dictationId);
                return row == null ? DictationStates.Reserved : (DictationStates)(byte)row[table.StateColumn];
            }
        }

        private void SetState(Guid dictationId, DictationStates state)
        {
            var table = UploadQueue.UploadQueue;
            lock (table)
            {
                DataRow row = table.Rows.Find(dictationId);
                if (row != null)
                {
                    row[table.StateColumn] = (byte)state;
                    table.AcceptChanges();
                }
            }
        }

        private void WorkerLoop()
        {
            while (!_stopping)
            {
                _itemsWaiting.WaitOne();
                while (!_stopping && ProcessNext())
                {
                }
            }
        }

        private void Repository_UploadQueueItemAdded(CacheItemInfoToUpload item)
        {
            CacheItemInfoWithHash info = item.CacheItemInfo?.CacheItemInfoWithHash;
            Enqueue(item.DictationId, info?.FileName, item.QueuedTime, (int)item.Priority, info?.WebDriveFolderId ?? Guid.Empty, info?.Hierarchy);
        }

        private void Repository_UploadQueueItemsDeleted(CacheItemInfo[] items)
        {
            var table = UploadQueue.UploadQueue;
            lock (table)
            {
                foreach (CacheItemInfo item in items)
                {
                    DataRow row = table.Rows.Find(item.DictationId);
                    if (row != null && (byte)row[table.StateColumn] != (byte)DictationStates.UploadStarted)
                        table.Rows.Remove(row);
                }
                table.AcceptChanges();
            }
            OnCountChanged();
        }
    }
}
