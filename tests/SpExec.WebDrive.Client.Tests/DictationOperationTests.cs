/*
 * End-to-end tests of single-dictation operations. Each test drives a view model against the
 * client's local drive folder and then checks the server-side State, either by file names or by
 * comparing hashes. ServerHash reads the hash the server stored for a name, and LocalHash computes
 * a hash over the local file with WebDriveUtility, so equal values show that the upload carried
 * the current content. Operations that only queue work are followed by PushQueued or
 * SynchronizeDictationFromUploadQueue before the server is checked.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.LocalCache.Model;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// The operations on one dictation of the drive, each ending on the stand-in server.
    /// </summary>
    public class DictationOperationTests : ClientTestBase
    {
        /// <summary>
        /// Single throws if the server holds no file, or more than one file, with that name, so a
        /// missing or duplicated upload fails here.
        /// </summary>
        private byte[] ServerHash(string name)
        {
            return State.Files.Single(f => f.Name == name).Hash;
        }

        private byte[] LocalHash(string path)
        {
            return new WebDriveUtility().ComputeHash(path);
        }

        [Fact]
        public void CopyIntoDrive_ServerHoldsTheFilesWithTheirHashes()
        {
            string audio = UploadNewDictation("copy.dss");

            Assert.Equal(new[] { "copy.dss", "copy.dss.xml" }, ServerFileNames());
            Assert.Equal(LocalHash(audio), ServerHash("copy.dss"));
        }

        [Fact]
        public void Refresh_DeletesADictationRemovedOnServer()
        {
            string audio = UploadNewDictation("gone.dss");
            // Clearing the server's file list makes the dictation look as if another client had
            // deleted it.
            State.Files.Clear();

            new RefreshFolderVM(View).Refresh(new[] { InboxPath }, true);

            // The refresh has to remove the local XML of a dictation the server no longer lists.
            Assert.False(File.Exists(audio + ".xml"), View.Errors);
        }

        [Fact]
        public void CheckOutAndFinish_UploadsTheNewAudioThroughTheQueue()
        {
            string audio = UploadNewDictation("rec.dss");
            var vm = new RecordOrTranscribeDictationVM(View);
            Assert.True(vm.CheckOut(audio), View.Errors);

            // PushQueued sends what FinishOrSuspend queued; after that the server hash must match
            // these three bytes.
            File.WriteAllBytes(audio, new byte[] { 1, 2, 3 });
            Assert.True(vm.FinishOrSuspend(audio), View.Errors);
            PushQueued(audio);

            Assert.Equal(LocalHash(audio), ServerHash("rec.dss"));
        }

        [Fact]
        public void CancelThenDelete_UploadsTheXmlThenRemovesTheDictation()
        {
            string audio = UploadNewDictation("cancel.dss");
            var vm = new RecordOrTranscribeDictationVM(View);
            // The XML is changed before Cancel, so the hash check shows that Cancel uploaded it.
            // Delete then leaves the server with no files.
            TestDictationProperty.Write(audio + ".xml", "Transcribed", "");

            Assert.True(vm.Cancel(audio), View.Errors);
            Assert.Equal(LocalHash(audio + ".xml"), ServerHash("cancel.dss.xml"));

            Assert.True(vm.Delete(audio), View.Errors);
            Assert.Empty(State.Files);
        }

        [Fact]
        public void FinishWithNewName_ServerHoldsTheDictationUnderTheNewName()
        {
            string audio = UploadNewDictation("first.dss");
            string renamed = Path.Combine(InboxPath, "second.dss");
            File.Copy(audio, renamed);
            File.Copy(audio + ".xml", renamed + ".xml");
            // The id is read from the server's XML entry because the queue is synchronized by
            // dictation id, not by file name. The renamed copies already exist locally before the
            // call.
            Guid dictationId = State.Files.Single(f => f.Name == "first.dss.xml").DictationId;

            Assert.True(new RecordOrTranscribeDictationVM(View).FinishOrSuspendWithNewName(audio, renamed), View.Errors);
            Assert.True(new SynchronizationHelper().SynchronizeDictationFromUploadQueue(dictationId, View), View.Errors);

            Assert.Equal(new[] { "second.dss", "second.dss.xml" }, ServerFileNames());
        }

        [Fact]
        public void Rename_RenamesOnTheServer()
        {
            string audio = UploadNewDictation("old.dss");

            Assert.True(new RenameDictationVM(View).Rename(audio, Path.Combine(InboxPath, "new.dss"), false), View.Errors);

            Assert.Equal(new[] { "new.dss", "new.dss.xml" }, ServerFileNames());
        }

        [Fact]
        public void AttachThenDetach_DocumentFollowsOnTheServer()
        {
            string audio = UploadNewDictation("doc.dss");
            // The name is set on the view before Attach. The docx reaches the server only after
            // PushQueued, while the Detach below removes it without a push.
            View.DocumentToAttach = "doc.dss.docx";
            var vm = new AttachDetachDocumentVM(View);

            Assert.True(vm.DoAttachDetach(audio, DocumentOperationType.Attach), View.Errors);
            PushQueued(audio);
            Assert.Equal(new[] { "doc.dss", "doc.dss.docx", "doc.dss.xml" }, ServerFileNames());

            Assert.True(vm.DoAttachDetach(audio, DocumentOperationType.Detach), View.Errors);
            Assert.Equal(new[] { "doc.dss", "doc.dss.xml" }, ServerFileNames());
        }

        [Fact]
        public void SynchronizeDocument_DownloadsTheAttachedDocumentOnAnotherClient()
        {
            string audio = UploadNewDictation("sync.dss");
            View.DocumentToAttach = "sync.dss.docx";
            Assert.True(new AttachDetachDocumentVM(View).DoAttachDetach(audio, DocumentOperationType.Attach), View.Errors);
            PushQueued(audio);
            // Client B has only the XML after its refresh, so Synchronize has to download the docx
            // that client A attached.
            StopClient();
            StartClient("B");
            new RefreshFolderVM(View).Refresh(new[] { InboxPath }, true);

            Assert.True(new AttachDetachDocumentVM(View).DoAttachDetach(Path.Combine(InboxPath, "sync.dss"), DocumentOperationType.Synchronize), View.Errors);

            Assert.Equal("the letter", File.ReadAllText(Path.Combine(InboxPath, "sync.dss.docx")));
        }

        [Fact]
        public void Delete_RemovesFromServer()
        {
            string audio = UploadNewDictation("del.dss");

            Assert.Equal(DeleteResult.Success, new DeleteDictationVM(View).Delete(audio));

            Assert.Empty(State.Files);
            // View.Calls records each call the client made on the view as the method name followed
            // by the file name.
            Assert.Contains("DeleteDictation del.dss", View.Calls);
        }

        [Fact]
        public void ChangeState_UploadsTheChangedXml()
        {
            string audio = UploadNewDictation("state.dss");

            Assert.True(new ChangeDictationStateVM(View).SetDictationState(audio, false), View.Errors);

            Assert.Contains("SetDictationState state.dss", View.Calls);
            Assert.Equal(LocalHash(audio + ".xml"), ServerHash("state.dss.xml"));
        }

        [Fact]
        public void EditProperties_CheckOutAndCheckInUploadTheXml()
        {
            // The dictation starts in the given state. EditDictationPropertiesVM must first
            // collect it and check it out; only then are the XML edit and CheckIn done, and
            // CheckIn uploads the XML.
            string audio = UploadNewDictation("edit.dss", state: "eDictationReceived");
            var vm = new EditDictationPropertiesVM(View);

            Assert.True(vm.CollectWebDrivenDictationsNotInUploadQueue(new[] { audio }), View.Errors);
            Assert.True(vm.CheckOut(false), View.Errors);
            TestDictationProperty.Write(audio + ".xml", "Transcribed", "");
            vm.CheckIn(EditDictationPropertiesCheckInType.ApplyChanges);

            Assert.Equal(LocalHash(audio + ".xml"), ServerHash("edit.dss.xml"));
        }

        [Fact]
        public void AddToUploadQueue_QueuesForTheUser()
        {
            string audio = WriteDictation("queued.dss");

            Assert.True(new CommonDictationUploadVM(View).AddDictationToUploadQueue(audio), View.Errors);

            // The queue is read for this subscription and user, and exactly one XML entry must be
            // present, belonging to this dictation.
            Assert.Equal("queued.dss.xml", Repository.GetUploadQueueContent(View.SubscriptionId, View.UserName, null)
                .Select(q => q.CacheItemInfo.CacheItemInfoWithHash.FileName).Single(n => n.EndsWith(".xml")));
        }

        [Fact]
        public void PendingOfflineChange_PushedWhenGoingOnline()
        {
            string audio = WriteDictation("offline.dss");
            // While offline, the copy succeeds but nothing reaches the server. TryGoOnline then
            // returns settings and pushes the pending change.
            ObjectFactory.GetInstance<Controllers.ConnectionManager>().IsOffline = true;
            Assert.True(new CopyDictationVM(View).DoCopy(audio, false), View.Errors);
            Assert.Empty(State.Files);

            Assert.NotNull(new Controllers.MainController().TryGoOnline(View));

            Assert.Equal(new[] { "offline.dss", "offline.dss.xml" }, ServerFileNames());
        }
    }
}
