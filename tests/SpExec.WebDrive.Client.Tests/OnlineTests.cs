/*
 * Tests going online and downloading on demand. The first test sets the connection offline, calls
 * TryGoOnline, and checks the returned folder list, the subscription passed to
 * UserSettingsRetrieved and the restored online state. The second uploads a dictation as client A
 * and refreshes as client B, so only the XML arrives. It then shows that Playback fetches the
 * audio with the same bytes and tells the view its file.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    public class OnlineTests : ClientTestBase
    {
        [Fact]
        public void TryGoOnline_RaisesSettingsAndGoesOnline()
        {
            var controller = new MainController();
            int raisedFor = 0;
            // The handler keeps the subscription id it was given, which must match the view's
            // subscription.
            controller.UserSettingsRetrieved += (subscription, settings, ts, sr) => raisedFor = subscription;
            ObjectFactory.GetInstance<ConnectionManager>().IsOffline = true;

            UserSettingsContext result = controller.TryGoOnline(View);

            // The folders come back in this order: the demo inbox, then the demo finished folder.
            Assert.Equal(new[] { SELiveServer.Program.DemoInbox, SELiveServer.Program.DemoFinished }, result.FolderConfiguration.Folders.Select(f => f.FolderId));
            Assert.Equal(View.SubscriptionId, raisedFor);
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
        }

        [Fact]
        public void RefreshAndPlayback_DownloadXmlThenAudioOnDemand()
        {
            string uploaded = UploadNewDictation("rec0001.dss", 700000);
            byte[] content = File.ReadAllBytes(uploaded);
            StopClient();
            StartClient("B");

            new RefreshFolderVM(View).Refresh(new[] { InboxPath }, true);
            string audio = Path.Combine(InboxPath, "rec0001.dss");
            Assert.True(File.Exists(audio + ".xml"), View.Errors);
            // After the refresh, B has the XML but not the audio, which Playback fetches below.
            Assert.False(File.Exists(audio));

            Assert.True(new PlaybackDictationVM(View).Playback(audio), View.Errors);
            Assert.Equal(content, File.ReadAllBytes(audio));
            Assert.Contains("SetDictationFileSpec rec0001.dss", View.Calls);
        }
    }
}
