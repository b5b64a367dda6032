/*
 * Tests for two upload failures reported through the view's event manager: a dictation that
 * another client changed on the server, and a subscription that is suspended or canceled when a
 * copy is made. The first test switches clients with StopClient and StartClient, so client B's
 * state change reaches the server before client A uploads its own edit. The handler on
 * DictationChangedErrorOccured then decides the outcome. The second test sets flags on the first
 * subscription in State and checks which view call and which handler ran.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using Xunit;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// A dictation changed by another client on the server while this client changed it too.
    /// </summary>
    public class ConflictTests : ClientTestBase
    {
        /// <summary>
        /// TakeServerVersion leaves only the uploaded pair on the server. SaveAsNewDictation also
        /// keeps the copy written by the handler, so the server ends with four files instead of
        /// two.
        /// </summary>
        [Theory]
        [InlineData(DictationConflictResolveType.TakeServerVersion, new[] { "rec.dss", "rec.dss.xml" })]
        [InlineData(DictationConflictResolveType.SaveAsNewDictation, new[] { "rec.dss", "rec.dss.xml", "rec_mine.dss", "rec_mine.dss.xml" })]
        public void ChangedOnServer_ResolvedAsTheUserChooses(DictationConflictResolveType choice, string[] serverFiles)
        {
            string audio = UploadNewDictation("rec.dss");

            // Client B changes the state of the dictation on the server.
            StopClient();
            StartClient("B");
            new RefreshFolderVM(View).Refresh(new[] { InboxPath }, true);
            Assert.True(new ChangeDictationStateVM(View).SetDictationState(Path.Combine(InboxPath, "rec.dss"), false), View.Errors);
            // This is kept so the final assertion can show that, in both outcomes, A's local XML
            // is replaced by the version B left on the server.
            byte[] serverXml = File.ReadAllBytes(Path.Combine(InboxPath, "rec.dss.xml"));
            StopClient();
            StartClient("A");

            // Client A records anew and uploads: the server reports the conflict.
            View.EventManager.DictationChangedErrorOccured += (path, canExport) =>
            {
                string mine = Path.Combine(InboxPath, "rec_mine.dss");
                File.Copy(audio, mine);
                TestDictationProperty.Write(mine + ".xml", "Dictated", "");
                View.DictationFileSpec = mine;
                return choice;
            };
            // A's own change, new audio bytes and a Finished state, is made after B's change, so
            // A's upload meets server XML that differs from what A last had.
            File.WriteAllBytes(audio, new byte[] { 9, 8, 7 });
            TestDictationProperty.Write(audio + ".xml", "Finished", "");
            new CommonDictationUploadVM(View).UploadChangedDictation(audio);

            Assert.Equal(serverXml, File.ReadAllBytes(audio + ".xml"));
            Assert.Equal(serverFiles, ServerFileNames());
        }
        [Theory]
        [InlineData(false, "SwitchOffWebDrive")]
        [InlineData(true, "DeleteNonProxySettingsAndRestartUploadQueue")]
        public void SubscriptionStoppedDuringUpload_TheUserIsTold(bool canceled, string expectedCall)
        {
            string audio = WriteDictation("late.dss");
            string told = null;
            // Each handler records the file name it was given. The canceled handler also appends
            // the account, which the assertion expects to be 4711.
            View.EventManager.SubscriptionSuspendedErrorOccured += path => { told = Path.GetFileName(path); return true; };
            View.EventManager.SubscriptionCanceledErrorOccured += (path, account) => told = Path.GetFileName(path) + " " + account;
            // Exactly one flag is set in each case, so the test can tell which of the two handlers
            // the copy reached.
            State.Subscriptions[0].IsSuspended = !canceled;
            State.Subscriptions[0].IsCanceled = canceled;

            new CopyDictationVM(View).DoCopy(audio, false);

            Assert.Contains(expectedCall, View.Calls);
            Assert.Equal(canceled ? "late.dss 4711" : "late.dss", told);
        }
    }
}
