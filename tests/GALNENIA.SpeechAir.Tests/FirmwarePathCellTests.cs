/*
 * Tests the firmware path cell's background file check: Validate answers "ValidationInProgess"
 * straight away, and the result id then comes through ValidationChanged, with the version read
 * from the file header. ManualLoop runs the check's task and every callback it posts on the test
 * thread, so by the time Run returns all queued work has finished and results can be asserted
 * without waiting. Each test instance uses its own temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using Xunit;

namespace GALNENIA.SpeechAir.Tests
{
    public class FirmwarePathCellTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "speechair-fw-" + Guid.NewGuid().ToString("N"));

        public FirmwarePathCellTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        /// <summary>
        /// Runs tasks and posted callbacks on the test thread, only when asked, so the order of a
        /// background check and the cell's calls is fixed.
        /// </summary>
        private sealed class ManualLoop : TaskScheduler
        {
            /// <summary>
            /// Holds both queued tasks and posted callbacks, run first in, first out by Run.
            /// </summary>
            private readonly Queue<Action> _Work = new Queue<Action>();

            private sealed class Context : SynchronizationContext
            {
                public ManualLoop Loop;
                /// <summary>
                /// Posting only enqueues, so a callback posted to this context waits until Run's
                /// loop reaches it.
                /// </summary>
                public override void Post(SendOrPostCallback d, object state) { Loop._Work.Enqueue(() => d(state)); }
            }

            protected override void QueueTask(Task task) { _Work.Enqueue(() => TryExecuteTask(task)); }
            /// <summary>
            /// Refusing inline execution keeps every task on the queue, so none runs before Run
            /// drains it.
            /// </summary>
            protected override bool TryExecuteTaskInline(Task task, bool queued) { return false; }
            protected override IEnumerable<Task> GetScheduledTasks() { return new Task[0]; }

            /// <summary>Calls the action as a task of this loop, then runs everything it queued.</summary>
            public void Run(Action action)
            {
                var old = SynchronizationContext.Current;
                // While the action runs this loop is the current synchronization context, so
                // anything posted to the current context lands in this queue.
                SynchronizationContext.SetSynchronizationContext(new Context { Loop = this });
                try
                {
                    // StartNew only queues the action on this scheduler; inside it
                    // TaskScheduler.Current is this loop, so tasks started there through
                    // Task.Factory with the default scheduler queue here too, and the loop below
                    // runs them all until the queue is empty.
                    var task = Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, this);
                    while (_Work.Count > 0)
                    {
                        _Work.Dequeue()();
                    }
                    // Rethrows a failed assertion from the action on the test thread.
                    task.GetAwaiter().GetResult();
                }
                finally
                {
                    // The previous context is restored even when the action failed.
                    SynchronizationContext.SetSynchronizationContext(old);
                }
            }
        }

        private static byte[] Header(string signature, string version)
        {
            // Signature and version fill the start of the 16 bytes and the rest stays zero: "SAFW"
            // plus "2.1.7" takes 9 bytes and leaves 7 zero bytes, and "10.0.0.1234" still fits in
            // 15.
            var header = new byte[16];
            Encoding.ASCII.GetBytes(signature + version, 0, signature.Length + version.Length, header, 0);
            return header;
        }

        public static IEnumerable<object[]> Files()
        {
            // Rows are file name, bytes to write (null writes no file), expected result id and
            // expected version; they cover an upper-case extension, the longest version, a wrong
            // extension, a missing file, a wrong signature, a file shorter than 16 bytes, an empty
            // version and a version holding a non-printable byte.
            yield return new object[] { "fw.bin", Header("SAFW", "2.1.7"), "OK", "2.1.7" };
            yield return new object[] { "FW.BIN", Header("SAFW", "10.0.0.1234"), "OK", "10.0.0.1234" };
            yield return new object[] { "fw.txt", Header("SAFW", "2.1.7"), "FirmwareFileInvalidExtenion", null };
            yield return new object[] { "none.bin", null, "FirmwareFileAccessError", null };
            yield return new object[] { "other.bin", Header("XXXX", "2.1.7"), "FirmwareFileInvalidHeader", null };
            yield return new object[] { "short.bin", Encoding.ASCII.GetBytes("SAFW2.1"), "FirmwareFileInvalidHeader", null };
            yield return new object[] { "empty.bin", Header("SAFW", ""), "FirmwareFileInvalidHeader", null };
            yield return new object[] { "binary.bin", Header("SAFW", "2.\u00011"), "FirmwareFileInvalidHeader", null };
        }

        [Theory]
        [MemberData(nameof(Files))]
        public void CheckReportsTheResultAndTheVersion(string name, byte[] content, string id, string version)
        {
            var path = Path.Combine(_Folder, name);
            if (content != null)
            {
                File.WriteAllBytes(path, content);
            }
            var cell = new FirmwarePathCellEditor("OS", "Firmware");
            var results = new List<string>();
            cell.ValidationChanged += (resultId, details) => results.Add(resultId);
            // The path is set outside the loop; only Validate and the check it starts run inside
            // it.
            cell.Path = path;

            new ManualLoop().Run(() => Assert.Equal("ValidationInProgess", cell.Validate()));

            // Exactly one result is expected per check, and FileFirmwareVersion stays null for
            // every failing file.
            Assert.Equal(new[] { id }, results);
            Assert.Equal(version, cell.FileFirmwareVersion);
        }

        [Fact]
        public void EmptyPathCancelsTheCheckOfTheEarlierPath()
        {
            var cell = new FirmwarePathCellEditor("OS", "Firmware");
            var results = new List<string>();
            cell.ValidationChanged += (resultId, details) => results.Add(resultId);

            new ManualLoop().Run(() =>
            {
                // The missing file would give FirmwareFileAccessError, but its check is still
                // queued when the path is set to empty, which is expected to cancel it: no result
                // is reported and the version reads as an empty string.
                cell.Path = Path.Combine(_Folder, "none.bin");
                cell.Validate();
                cell.Path = "";
                Assert.Equal("OK", cell.Validate());
            });

            Assert.Empty(results);
            Assert.Equal("", cell.FileFirmwareVersion);
        }
    }
}
