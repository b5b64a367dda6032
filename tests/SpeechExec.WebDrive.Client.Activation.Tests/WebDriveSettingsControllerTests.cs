/*
 * Tests how the settings controller loads stored settings and merges what the server returns for a
 * subscription. The constructor subscribes to SELiveClientSettingsChanged before any loading, so,
 * unlike in the editing tests, the event raised by LoadSettings is recorded. Tests that only care
 * about later changes clear _events first. The test main controller delivers the server answer to
 * the controller after Initialize has connected the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.LocalCache;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    public class WebDriveSettingsControllerTests
    {
        private readonly WebDriveSettingsController _controller = new WebDriveSettingsController();
        private readonly List<SELiveClientSettingsChangedEventArgs> _events = new List<SELiveClientSettingsChangedEventArgs>();

        public WebDriveSettingsControllerTests()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            _controller.SELiveClientSettingsChanged += e => _events.Add(e);
        }

        [Fact]
        public void ServerSettingsAddRemoveAndUpdateFoldersWithOneEvent()
        {
            var main = new TestMainController();
            var stored = Fixture.Settings();
            stored.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General));
            // Loading and initializing can raise their own events; the Clear below drops them so
            // that only the merge's event is counted.
            _controller.LoadSettings(stored);
            _controller.Initialize(main);
            _events.Clear();
            // The answer holds the Archive folder, now owned by someone else and with Pending as
            // the current user's type, plus a new Finished folder. The stored Shared folder is
            // absent from the answer.
            var answer = Fixture.UserSettings(
                Fixture.Folder(Fixture.Archive, WebDriveFolderTypes.Archive, false, "Ann", (int)WebDriveFolderTypes.Pending),
                Fixture.Folder(Fixture.Finished, WebDriveFolderTypes.Finished));

            main.Retrieve(7, answer, ts: true, multiSpeaker: true, supported: "de-DE;en-US", preferred: "de-DE");

            var folders = _controller.Settings.LIVEFOLDERS;
            // Merging leaves exactly the folders in the answer: Shared is removed, Finished is
            // added and Archive is updated in place.
            Assert.Equal(2, folders.Rows.Count);
            Assert.Null(folders.FindBySubscriptionIDFolderID(7, Fixture.Shared));
            Assert.NotNull(folders.FindBySubscriptionIDFolderID(7, Fixture.Finished));
            var updated = folders.FindBySubscriptionIDFolderID(7, Fixture.Archive);
            Assert.False(updated.IsOwnedByCurrentUser);
            Assert.Equal("Ann", updated.OtherOwnerText);
            Assert.True(_controller.IsTranscriptionServiceEnabled);
            Assert.True(_controller.IsMultiSpeakersTranscriptionAvailable);
            Assert.Equal(1, _controller.Settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.TSNumberOfSpeakers, 0));
            Assert.Equal("de-DE;en-US", _controller.Settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.VoiceRecognitionSupportedLanguages, ""));
            var raised = Assert.Single(_events);
            // The event carries a dataset object other than the controller's own Settings.
            Assert.NotSame(_controller.Settings, raised.AppSettingsDS);
            Assert.True(raised.IsTSEnabled);

            // The same answer again changes nothing and raises nothing.
            main.Retrieve(7, answer, ts: true, multiSpeaker: true, supported: "de-DE;en-US", preferred: "de-DE");
            Assert.Single(_events);
        }

        [Theory]
        [InlineData(ApplicationLevel.Client, Role.Typist, true)]
        [InlineData(ApplicationLevel.Client, Role.Author, false)]
        [InlineData(ApplicationLevel.Premium, Role.Typist, false)]
        public void LoadSettingsAddsTheTodoFolderForAClientTypistOnly(ApplicationLevel level, Role role, bool todoExpected)
        {
            Fixture.Product(level, role);
            var stored = Fixture.Settings();

            _controller.LoadSettings(stored);

            // LoadSettings keeps the passed dataset itself as Settings.
            Assert.Same(stored, _controller.Settings);
            Assert.Equal(todoExpected, stored.FOLDERS.FindByID(WebDriveSettingsController.TodoFolderId) != null);
            Assert.True(Assert.Single(_events).IsSELiveAccountEnabled);
        }

        [Fact]
        public void FolderLookUpsAndVisibility()
        {
            // The path provider is registered so that folder paths can be built, and it is
            // unregistered at the end of the test.
            var paths = new LocalCacheFolderPathProvider(WorklistAppType.Author, true);
            ObjectFactory.RegisterInstance(paths);
            var ds = Fixture.Settings();
            // The shared folder is stored as Archive although the current user sees it as
            // Finished. The type lookups below count it together with the own Archive folder,
            // which gives 2.
            ds.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.Archive, false, "Ann", (int)WebDriveFolderTypes.Finished));
            _controller.LoadSettings(ds);
            _events.Clear();

            string first = _controller.GetSELiveFolderPath(WebDriveFolderTypes.Archive);
            Assert.Contains(Fixture.Archive.ToString(), first);
            Assert.Equal(2, _controller.GetSELiveFolderPaths(WebDriveFolderTypes.Archive).Count);
            Assert.Equal(2, _controller.GetSELiveFoldersForType(WebDriveFolderTypes.Archive).Count);
            // With no Pending folder, the single-path lookup returns an empty string.
            Assert.Equal(string.Empty, _controller.GetSELiveFolderPath(WebDriveFolderTypes.Pending));

            _controller.SetSELiveFolderVisibility(WebDriveFolderTypes.Archive, false);
            Assert.False(_controller.GetSELiveFolderVisibility(WebDriveFolderTypes.Archive));
            Assert.Single(_events);
            // There is no Suspended folder, and reading its visibility throws
            // IndexOutOfRangeException instead of returning a default.
            Assert.Throws<IndexOutOfRangeException>(() => _controller.GetSELiveFolderVisibility(WebDriveFolderTypes.Suspended));
            ObjectFactory.UnregisterInstance(paths);
        }
    }
}
