/*
 * Tests how MainController.TryGoOnline and the ConnectionManager react when the regional service
 * cannot be reached or the subscription is canceled. ServiceUnreachable registers
 * UnreachableService, whose members all throw EndpointNotFoundException, together with an
 * AzureController built with null arguments, so later service calls fail as a lost connection. The
 * tests count the dialogs and exceptions the view received and the states the ConnectionManager
 * raised. One test checks that detaching a local document still works without the service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// The online/offline state and how failures to go online are reported.
    /// </summary>
    public class ConnectionTests : ClientTestBase
    {
        /// <summary>
        /// Tests call this before building the controller or view models that look these instances
        /// up through ObjectFactory.
        /// </summary>
        private void ServiceUnreachable()
        {
            ObjectFactory.RegisterInstance<SELiveService>(new UnreachableService());
            ObjectFactory.RegisterInstance(new AzureController(null, null, View.SubscriptionId));
        }

        [Fact]
        public void LostConnection_DialogOnceWhenGoingOfflineButAlwaysWhenAsked()
        {
            ServiceUnreachable();
            var states = new List<SELiveConnectionState>();
            ObjectFactory.GetInstance<ConnectionManager>().StatusChanged += states.Add;
            var controller = new MainController();

            // Two failed attempts in a row show one dialog and raise one Offline state. Once the
            // manager is offline, the default error handling does not report the same failure
            // again.
            Assert.Null(controller.TryGoOnline(View));
            Assert.Null(controller.TryGoOnline(View));
            Assert.Single(View.ErrorDialogs);
            Assert.Equal(SELiveConnectionState.Offline, Assert.Single(states));

            // With AlwaysShowErrors, the same failure shows a dialog even though the manager is
            // already offline, which brings the count to 2.
            Assert.Null(controller.TryGoOnline(View, ErrorHandlingType.AlwaysShowErrors));
            Assert.Equal(2, View.ErrorDialogs.Count);
        }

        [Fact]
        public void RefreshShowingErrors_ShowsTheConnectionErrorWhileOffline()
        {
            ServiceUnreachable();
            // The connection is forced offline first, so the test checks that a refresh asked to
            // show errors reports it with exactly one dialog.
            ObjectFactory.GetInstance<ConnectionManager>().IsOffline = true;

            new RefreshFolderVM(View).Refresh(new[] { InboxPath }, true);

            Assert.Single(View.ErrorDialogs);
        }

        [Fact]
        public void CanceledSubscription_HandedToTheViewWithoutGoingOffline()
        {
            // Only the subscription flag changes here; the service registration stays as the base
            // class set it.
            State.Subscriptions[0].IsCanceled = true;

            Assert.Null(new MainController().TryGoOnline(View));

            // The canceled fault reaches the view as an exception object, and the manager stays
            // online, so a canceled subscription is not treated as a lost connection.
            Assert.IsType<FaultException<SubscriptionCanceledFault>>(Assert.Single(View.Exceptions));
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
        }

        [Fact]
        public void OfflineDetach_FromADictationNotYetInTheCache()
        {
            // The dictation is written locally but never uploaded, so it has no cache entry. Its
            // XML names the docx as the attached document.
            string audio = WriteDictation("fresh.dss");
            File.WriteAllText(audio + ".docx", "the letter");
            TestDictationProperty.Write(audio + ".xml", "Dictated", "fresh.dss.docx");
            ServiceUnreachable();

            // The detach has to succeed and remove the local document even though every service
            // call throws.
            Assert.True(new AttachDetachDocumentVM(View).DoAttachDetach(audio, DocumentOperationType.Detach), View.Errors);

            Assert.False(File.Exists(audio + ".docx"));
        }

        /// <summary>A regional service that cannot be reached.</summary>
        private sealed class UnreachableService : SELiveService
        {
            /// <summary>
            /// Every member below throws this, which the client sees as an endpoint that cannot be
            /// found.
            /// </summary>
            private static Exception Fail() { return new EndpointNotFoundException("unreachable"); }
            public BeginUploadResult[] BeginUploadDictation(Guid d, Guid s, WebDriveFileClientStatusForUpload[] f) { throw Fail(); }
            public void EndUploadDictation(Guid d, Guid s, Guid t, WebDriveFileClientStatusForUploadWithToken[] f, WebDriveFileClientStatusForUploadWithToken[] x) { throw Fail(); }
            public DictationChangesResult GetChangesForDictation(Guid f, WebDriveFileInfoWithDictationId x, WebDriveFileInfoWithHash[] o) { throw Fail(); }
            public DictationChangesResult GetDictationXmlChangesForFolder(Guid f, XmlFileInfoWithHash[] x) { throw Fail(); }
            public FileTransferToken GetBlobReferenceForDownload(Guid f, WebDriveFileInfoBase i) { throw Fail(); }
            public FileTransferToken GetBlobReferenceForUpload(Guid f, string t) { throw Fail(); }
            public void DeleteDictation(Guid f, WebDriveFileInfoWithDictationId x, WebDriveFileInfoWithHash[] o) { throw Fail(); }
            public UserSettingsContext GetUserSettings(string e, UserRole r) { throw Fail(); }
            public TranscriptionServiceAccountSettingsContext GetTranscriptionServiceAccountSettings() { throw Fail(); }
            public void CopyDictation(Guid s, WebDriveFileInfoWithDictationId x, Guid t, WebDriveFileInfoWithDictationId y) { throw Fail(); }
            public DictationsContext GetDictationsInfo(Guid[] ids) { throw Fail(); }
            public Guid GetCommonArchiveFolderId(int s) { throw Fail(); }
            public NdevSrSettingsContext GetNdevSrSettings() { throw Fail(); }
        }
    }
}
