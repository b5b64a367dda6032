/*
 * Tests three client features outside dictation editing. WebDriveFolderBackupCreator copies a
 * folder's dictations into a target that must exist and be empty. WebDriveAutoRefresher raises
 * RefreshRequested from a timer. Advertiser loads an ad list and its images from the URL in the
 * AdDownloadURL registry value. The advert test changes process-wide settings (an environment
 * variable, ApplicationInfo's level and role, and a machine registry value) and restores all of
 * them in a finally block, so later tests see the defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Advert;
using SpExec.WebDrive.Client.AutoRefresh;
using SpExec.WebDrive.Client.BackupWebDriveFolder;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Interfaces;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// Folder backup, the automatic refresh timer and the adverts.
    /// </summary>
    public class FolderTests : ClientTestBase
    {
        [Fact]
        public void Backup_DownloadsEverythingAndCopiesIt()
        {
            // The dictation is uploaded by client A and backed up from client B, so the backed-up
            // files have to come through the server rather than from A's local copies.
            UploadNewDictation("keep.dss");
            StopClient();
            StartClient("B");
            string target = Directory.CreateDirectory(Path.Combine(Root, "backup")).FullName;

            BackupWebDriveFolderResult result = new WebDriveFolderBackupCreator(View).CreateWebDriveFolderBackup(InboxPath, target);

            Assert.True(result.WasBackupSuccessful, View.Errors);
            Assert.Equal(1, result.NumberOfBackedUpDictations);
            // Names are sorted before the comparison because Directory.GetFiles does not guarantee
            // any order.
            Assert.Equal(new[] { "keep.dss", "keep.dss.xml" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n));
        }

        /// <summary>
        /// There are two cases, a path that does not exist and an existing folder holding one file,
        /// and each must throw with its own error value.
        /// </summary>
        [Theory]
        [InlineData(false, false, BackupTargetFolderError.FolderDoesNotExists)]
        [InlineData(true, true, BackupTargetFolderError.FolderIsNotEmpty)]
        public void BackupTarget_MustExistAndBeEmpty(bool exists, bool withFile, BackupTargetFolderError error)
        {
            string target = Path.Combine(Root, "target");
            if (exists)
            {
                Directory.CreateDirectory(target);
            }
            if (withFile)
            {
                File.WriteAllText(Path.Combine(target, "x"), "x");
            }

            var ex = Assert.Throws<BackupTargetFolderNotSuitableException>(() => new WebDriveFolderBackupCreator(View).ValidateBackupTargetFolder(target));
            Assert.Equal(error, ex.BackupTargetFolderError);
        }

        [Fact]
        public void AutoRefresh_RequestsARefreshEachPeriod()
        {
            var refresher = new WebDriveAutoRefresher();
            int requests = 0;
            refresher.RefreshRequested += () => requests++;
            refresher.Initialize(new Configuration());
            refresher.Start();

            // The test waits up to ten seconds for two requests, pumping messages with DoEvents
            // between short sleeps, and the loop ends early once two have been counted.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (requests < 2 && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            refresher.Deinitialize();

            Assert.True(requests >= 2);
        }

        [Fact]
        public void Adverts_ListAndImagesComeFromTheUrlSetting()
        {
            string served = Directory.CreateDirectory(Path.Combine(Root, "ads")).FullName;
            // The image bytes are compared unchanged after the download, so their values only need
            // to match here.
            File.WriteAllBytes(Path.Combine(served, "ad1.png"), new byte[] { 137, 80, 78, 71 });
            // The list offers one English ad for the SpeechLiveSettings placement. Its image is
            // given as a file URI, so nothing goes over the network, and its OpenAdUrl should come
            // back as the image's Url.
            File.WriteAllText(Path.Combine(served, "SEAds.seadxml"),
                "<SEAdList MaxImageSize=\"100000\"><SEAd Id=\"1\" AppName=\"StartDictationPlus\" AppVersion=\"*\" PlacementName=\"SpeechLiveSettings\">" +
                "<SEAdItems Language=\"en\"><SEAdItem Id=\"ad1\" ContentDownloadUrl=\"" + new Uri(Path.Combine(served, "ad1.png")) + "\" OpenAdUrl=\"http://127.0.0.1/ad1\" /></SEAdItems>" +
                "</SEAd></SEAdList>");
            // The old value is kept for the finally block; meanwhile the variable points under
            // Root for this test.
            string oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // Both values are reset to their defaults in the finally block.
            ApplicationInfo.I.Level = ApplicationLevel.Start;
            ApplicationInfo.I.Role = Role.Dictation;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CommonRegistrySettings.CommonSettingsKey))
            {
                key.SetValue("AdDownloadURL", new Uri(Path.Combine(served, "SEAds.seadxml")).ToString());
            }
            try
            {
                var advertiser = new Advertiser();
                // The download does not finish within StartDownload, so the loop polls every 50
                // ms, for up to ten seconds, until an image for the placement is available.
                advertiser.StartDownload("en");
                AdImage image = null;
                DateTime end = DateTime.Now.AddSeconds(10);
                while (image == null && DateTime.Now < end)
                {
                    Thread.Sleep(50);
                    image = advertiser.GetCurrentAdImage(SEADPlacementType.SpeechLiveSettings);
                }

                Assert.NotNull(image);
                Assert.Equal("http://127.0.0.1/ad1", image.Url);
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(image.LocalCacheFilePath));
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CommonRegistrySettings.CommonSettingsKey))
                {
                    key.DeleteValue("AdDownloadURL", false);
                }
                ApplicationInfo.I.Level = default(ApplicationLevel);
                ApplicationInfo.I.Role = default(Role);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldData);
            }
        }

        /// <summary>
        /// Fixed values with refresh enabled; the test relies on them producing two requests within
        /// its ten-second wait.
        /// </summary>
        private sealed class Configuration : IWebDriveAutoRefresherConfiguration
        {
            public int TickInterval { get { return 20; } }
            public int RefreshPeriod { get { return 60; } }
            public bool IsRefreshEnabled { get { return true; } }
        }
    }
}
