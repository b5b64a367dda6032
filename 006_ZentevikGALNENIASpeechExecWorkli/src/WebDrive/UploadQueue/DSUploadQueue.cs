using System;
using System.Data;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    /// <summary>
    /// The upload queue of the cloud drive as the worklist shows it: one row per dictation waiting
    /// for upload (id, file name, time queued, state, priority, target folder and its path).
    /// </summary>
    public class DSUploadQueue : DataSet
    {
        /// <summary>An empty queue.</summary>
        public DSUploadQueue()
        {
            DataSetName = "DSUploadQueue";
            UploadQueue = new UploadQueueDataTable();
            Tables.Add(UploadQueue);
        }

        /// <summary>The queue table.</summary>
        public UploadQueueDataTable UploadQueue { get; private set; }

        /// <summary>
        /// The queue table. Access from the upload worker and the UI goes through the Synchronized
        /// members, which lock the table.
        /// </summary>
        public class UploadQueueDataTable : DataTable
        {
            /// <summary>An empty queue table.</summary>
            public UploadQueueDataTable() : base("UploadQueue")
            {
                DictationIdColumn = Columns.Add("DictationId", typeof(Guid));
                FilenameColumn = Columns.Add("Filename", typeof(string));
                QueuedTimeColumn = Columns.Add("QueuedTime", typeof(DateTime));
                StateColumn = Columns.Add("State", typeof(byte));
                PriorityColumn = Columns.Add("Priority", typeof(int));
                WebFolderIdColumn = Columns.Add("WebFolderId", typeof(Guid));
                HierarchyColumn = Columns.Add("Hierarchy", typeof(string));
                PrimaryKey = new[] { DictationIdColumn };
            }

            /// <summary>The dictation's id.</summary>
            public DataColumn DictationIdColumn { get; private set; }

            /// <summary>The dictation's file name.</summary>
            public DataColumn FilenameColumn { get; private set; }

            /// <summary>When the dictation was queued.</summary>
            public DataColumn QueuedTimeColumn { get; private set; }

            /// <summary>The state (DictationStates as byte).</summary>
            public DataColumn StateColumn { get; private set; }

            /// <summary>The priority; higher goes first.</summary>
            public DataColumn PriorityColumn { get; private set; }

            /// <summary>The target folder's id.</summary>
            public DataColumn WebFolderIdColumn { get; private set; }

            /// <summary>The target folder's path.</summary>
            public DataColumn HierarchyColumn { get; private set; }

            /// <summary>The number of queued items.</summary>
            public int CountSynchronized
            {
                get
                {
                    lock (this)
                        return Rows.Count;
                }
            }

            /// <summary>
            /// The item that is uploaded next (highest priority, then queued first); null when the
            /// queue is empty.
            /// </summary>
            public QueuedItemInfo GetFirstQueuedItemInfoSynchronized()
            {
                lock (this)
                {
                    var first = Rows.Cast<DataRow>()
                        .OrderByDescending(r => r[PriorityColumn] is DBNull ? 0 : (int)r[PriorityColumn])
                        .ThenBy(r => r[QueuedTimeColumn] is DBNull ? DateTime.MinValue : (DateTime)r[QueuedTimeColumn])
                        .FirstOrDefault();
                    return first == null ? null : new QueuedItemInfo((Guid)first[DictationIdColumn], first[FilenameColumn] as string);
                }
            }
        }
    }

    /// <summary>
    /// The dictation of a queue row.
    /// </summary>
    public class QueuedItemInfo
    {
        /// <summary>The item of a queue row.</summary>
        public QueuedItemInfo(Guid dictationId, string filename)
        {
            DictationId = dictationId;
            Filename = filename;
        }

        /// <summary>The dictation's id.</summary>
        public Guid DictationId { get; private set; }

        /// <summary>The dictation's file name.</summary>
        public string Filename { get; private set; }
    }

    /// <summary>
    /// The upload states of a queued dictation (stored as byte).
    /// </summary>
    public enum DictationStates : byte
    {
        /// <summary>Reserved for upload, not yet queued.</summary>
        Reserved = 0,
        /// <summary>Waiting for upload.</summary>
        QueuedForUpload = 1,
        /// <summary>Being uploaded.</summary>
        UploadStarted = 2,
        /// <summary>The upload met a newer version on the cloud drive.</summary>
        Conflicted = 3
    }
}
