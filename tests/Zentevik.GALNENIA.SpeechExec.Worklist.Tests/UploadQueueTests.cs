/*
 * Exercises the upload queue worker and its WinForms panel together. Each test queues dictations
 * on a WebDriveQueueUploader, drives it with ProcessNext, and checks upload order, item counts,
 * errors and row states. Uploads reach FakeSynchronization, which is registered in ObjectFactory
 * as the SynchronizationHelper, so each test decides whether an upload succeeds, throws or is
 * cancelled. Dispose unregisters that helper, disposes the host form and clears the queue of the
 * shared WebDriveQueueUploader.I instance so the next test starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The upload queue: the worker (order, progress, conflicts, cancel) and its panel.
    /// </summary>
    public class UploadQueueTests : IDisposable
    {
        private static readonly Guid Old = new Guid("00000000-0000-0000-0000-000000000001");
        private static readonly Guid Urgent = new Guid("00000000-0000-0000-0000-000000000002");
        private static readonly Guid Newer = new Guid("00000000-0000-0000-0000-000000000003");
        private readonly FakeSynchronization _sync = new FakeSynchronization();
        private readonly WebDriveQueueUploader _uploader = new WebDriveQueueUploader();
        private readonly Form _host = new Form();
        private readonly UploadQueuePanel _panel = new UploadQueuePanel { Dock = DockStyle.Fill };

        public UploadQueueTests()
        {
            ObjectFactory.RegisterInstance<SynchronizationHelper>(_sync);
            _host.Controls.Add(_panel);
            // Shown so the panel and its grids are created as in the running application before
            // the tests read their rows.
            _host.Show();
        }

        public void Dispose()
        {
            ObjectFactory.UnregisterInstance(typeof(SynchronizationHelper));
            _host.Dispose();
            // The singleton's queue outlives each test instance, so rows enqueued through
            // WebDriveQueueUploader.I, as in the resolve-button test, are removed here.
            WebDriveQueueUploader.I.UploadQueue.UploadQueue.Clear();
        }

        /// <summary>
        /// Enqueued in an order that differs from the expected upload order: newer.dss now at
        /// priority 0, old.dss five minutes earlier at priority 0, and urgent.dss now at priority
        /// 2. Higher priority first, then earlier time, gives urgent, old, newer.
        /// </summary>
        private void QueueThree()
        {
            var now = DateTime.Now;
            _uploader.Enqueue(Newer, "newer.dss", now, 0, Guid.Empty, "Inbox");
            _uploader.Enqueue(Old, "old.dss", now.AddMinutes(-5), 0, Guid.Empty, "Inbox");
            _uploader.Enqueue(Urgent, "urgent.dss", now, 2, Guid.Empty, "Inbox");
        }

        private static List<string> Shown(UltraGrid grid)
        {
            return grid.Rows.Cast<UltraGridRow>().Select(r => (string)r.Cells["Filename"].Value).ToList();
        }

        /// <summary>
        /// Searches child controls recursively and takes the first match, so an unknown name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private UltraGrid Grid(string name) => (UltraGrid)_panel.Controls.Find(name, true)[0];

        [Fact]
        public void Worker_UploadsByPriorityThenTimeWithProgress()
        {
            QueueThree();
            var counts = new List<int>();
            // Reports the remaining count after each upload: with three items queued, the list
            // becomes 2, 1, 0.
            _uploader.UploadQueueItemCountChanged += counts.Add;
            _uploader.ProgressCallback = _panel;
            _panel.Initialize(_uploader.UploadQueue);

            while (_uploader.ProcessNext())
            {
            }

            Assert.Equal(new[] { Urgent, Old, Newer }, _sync.Uploaded.ToArray());
            Assert.Equal(new[] { 2, 1, 0 }, counts.ToArray());
            Assert.Contains("50", _sync.ProgressSeen);
        }

        [Fact]
        public void Worker_FailedUploadIsConflictedAndReportedUntilRestart()
        {
            _uploader.Enqueue(Old, "old.dss", DateTime.Now, 0, Guid.Empty, null);
            _sync.Fail = new InvalidOperationException();
            var errors = new List<string>();
            _uploader.ErrorOccuredDuringUpload += errors.Add;

            // The first call throws inside FakeSynchronization, so it returns false and raises one
            // error. The second call, with the item still conflicted, also returns false and
            // raises no further error, as the single entry in errors shows.
            bool first = _uploader.ProcessNext();
            bool whileConflicted = _uploader.ProcessNext();
            _sync.Fail = null;
            _uploader.Restart();
            bool afterRestart = _uploader.ProcessNext();

            Assert.False(first || whileConflicted);
            Assert.Equal(new[] { string.Format(WLStrings.UploadQueueUploadFailed, "old.dss") }, errors.ToArray());
            Assert.True(afterRestart);
            Assert.Equal(0, _uploader.UploadQueue.UploadQueue.CountSynchronized);
        }

        [Fact]
        public void Worker_CancelledUploadWaitsAgainWithoutError()
        {
            _uploader.Enqueue(Old, "old.dss", DateTime.Now, 0, Guid.Empty, null);
            _panel.Initialize(_uploader.UploadQueue);
            _uploader.ProgressCallback = _panel;
            var errors = new List<string>();
            _uploader.ErrorOccuredDuringUpload += errors.Add;
            // Cancels the running upload from inside the upload and then returns false once the
            // view reports the abort. The worker must then put the item back to QueuedForUpload
            // without raising an error.
            _sync.OnUpload = view => { _uploader.CancelCurrentUpload(); return !view.IsProgressAborted; };

            Assert.False(_uploader.ProcessNext());
            Assert.Empty(errors);
            Assert.False(_panel.IsAborting);
            // The State column stores the enum as a byte, so the expected value is cast the same
            // way for Assert.Equal to match.
            Assert.Equal((byte)DictationStates.QueuedForUpload, _uploader.UploadQueue.UploadQueue.Rows[0]["State"]);
        }

        [Fact]
        public void Panel_ShowsCurrentItemAboveTheQueueOrExplainsAnEmptyQueue()
        {
            _panel.Initialize(_uploader.UploadQueue);
            var label = (UltraLabel)_panel.Controls.Find("lblExplanationText", true)[0];
            string emptyText = label.Text;

            QueueThree();
            // Called by reflection because the panel's handler is non-public; passing 3 makes it
            // refresh as if the uploader had reported three queued items.
            _panel.GetType().GetMethod("UploadQueueItemCountChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(_panel, new object[] { 3 });

            Assert.Equal(WLStrings.UploadQueueNoItemExplanation, emptyText);
            Assert.Equal(WLStrings.UploadQueueExplanation, label.Text);
            Assert.Equal(new[] { "urgent.dss" }, Shown(Grid("griFirstUploadItem")));
            Assert.Equal(new[] { "old.dss", "newer.dss" }, Shown(Grid("griUploadQueue")));
            Assert.Equal(WLStrings.UploadItemState_NotUploaded, Grid("griFirstUploadItem").Rows[0].Cells["State"].Text);
        }

        [Fact]
        public void Panel_ProgressCancelAndConflictWithResolveButton()
        {
            _uploader.Enqueue(Old, "old.dss", DateTime.Now, 0, Guid.Empty, null);
            // The panel binds to the shared instance's queue, and the resolve button restarts that
            // instance, which is why the restart handler below is attached to it.
            WebDriveQueueUploader.I.Enqueue(Old, "old.dss", DateTime.Now, 0, Guid.Empty, null);
            _panel.Initialize(WebDriveQueueUploader.I.UploadQueue);
            var first = Grid("griFirstUploadItem");
            var cells = first.Rows[0].Cells;

            _panel.StepTo(40);
            _panel.SetProgressLabel("Uploading old.dss");
            bool progressShown = !cells["ColIdUploadPercentage"].Column.Hidden && Equals(cells["ColIdUploadPercentage"].Value, 40);
            string label = (string)cells["ColIdAdditionalInformation"].Value;
            _panel.CancelCurrentUpload();
            string cancelText = (string)cells["ColIdAdditionalInformation"].Value;
            // A conflict message unhides the resolve button column. Clicking the button restarts
            // the shared uploader once and hides the column again.
            _panel.SetConflictInfo("Changed on the server.");
            bool resolveShown = !cells["ColIdResolveButton"].Column.Hidden;
            int restarts = 0;
            WebDriveQueueUploader.I.UploadQueueRestarted += () => restarts++;
            first.PerformClickCellButton(cells["ColIdResolveButton"]);

            Assert.True(progressShown);
            Assert.Equal("Uploading old.dss", label);
            Assert.True(_panel.IsAborting);
            Assert.Equal(UICommonStrings.TEXT_CANCELING, cancelText);
            Assert.True(resolveShown);
            Assert.Equal(WLStrings.UploadQueueResolveConflict, cells["ColIdResolveButton"].Value);
            Assert.Equal(1, restarts);
            Assert.True(cells["ColIdResolveButton"].Column.Hidden);
        }

        /// <summary>The client library's upload of a queued dictation, as the test wants it to end.</summary>
        internal class FakeSynchronization : SynchronizationHelper
        {
            public List<Guid> Uploaded { get; } = new List<Guid>();
            public List<string> ProgressSeen { get; } = new List<string>();
            public Exception Fail { get; set; }
            public Func<IWebDriveViewBase, bool> OnUpload { get; set; }

            /// <summary>
            /// Throws Fail when it is set. Otherwise it returns OnUpload's result when that is set.
            /// Otherwise it reports progress text and 50 percent, records the id and returns true.
            /// </summary>
            public override bool SynchronizeDictationFromUploadQueue(Guid dictationId, IWebDriveViewBase webDriveView)
            {
                if (Fail != null)
                    throw Fail;
                if (OnUpload != null)
                    return OnUpload(webDriveView);
                webDriveView.UpdateProgressText("Uploading");
                webDriveView.UpdateProgressPercent(50);
                ProgressSeen.Add("50");
                Uploaded.Add(dictationId);
                return true;
            }
        }
    }
}
