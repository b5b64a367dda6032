/*
 * Exercises the settings controller's editing calls: changing folder properties, storing the
 * subscription name and blob password, resetting to the proxy settings, reading the feature flags
 * and reading the refresh interval from the registry. The constructor loads the fixture settings
 * before it subscribes, so the event raised by loading is not recorded and _events holds only what
 * the edit under test raised. xUnit builds a new instance for each test, so every test gets its
 * own controller and event list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using Zentevik.GALNENIA.SpeechExec.Core;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    public class SettingsEditingTests
    {
        private readonly WebDriveSettingsController _controller = new WebDriveSettingsController();
        private readonly List<SELiveClientSettingsChangedEventArgs> _events = new List<SELiveClientSettingsChangedEventArgs>();

        public SettingsEditingTests()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            _controller.LoadSettings(Fixture.Settings());
            _controller.SELiveClientSettingsChanged += e => _events.Add(e);
        }

        [Fact]
        public void FolderPropertiesChangeOnlyTheGivenValues()
        {
            var row = _controller.Settings.LIVEFOLDERS.FindBySubscriptionIDFolderID(7, Fixture.Archive);

            // Only IsSubfoldersVisible is set in the change info. The asserts below show that the
            // values left unset keep their previous state.
            _controller.ChangeSELiveFolderProperties(new SELiveFolderKey(7, Fixture.Archive), new SELiveFolderPropertiesChangeInfo { IsSubfoldersVisible = false }, true);
            // Subscription 8 has no such folder, so this call changes nothing and raises no event,
            // which is why exactly one event is expected.
            _controller.ChangeSELiveFolderProperties(new SELiveFolderKey(8, Fixture.Archive), new SELiveFolderPropertiesChangeInfo { IsVisible = false }, true);

            Assert.False(row.IsSubfoldersVisible);
            Assert.True(row.IsVisible);
            Assert.True(row.IsSubDictationsVisible);
            Assert.Single(_events);

            // A local folder with the id LOCAL is added directly to FOLDERS, and
            // ChangeFolderProperties finds it by that id.
            _controller.Settings.FOLDERS.AddFOLDERSRow("", "LOCAL", "Todo", "To do", true, false, false);
            // With the last argument false, the name and visibility change, but no further event
            // is recorded, as the second single-event check shows.
            _controller.ChangeFolderProperties("LOCAL", new SELiveFolderPropertiesChangeInfo { FriendlyName = "Mine", IsVisible = false }, false);
            Assert.Equal("Mine", _controller.Settings.FOLDERS.FindByID("LOCAL").FriendlyName);
            Assert.False(_controller.Settings.FOLDERS.FindByID("LOCAL").IsVisible);
            Assert.Single(_events);
        }

        [Fact]
        public void SubscriptionNameAndBlobPasswordAreStored()
        {
            // The password is read back from the dataset carried by the event rather than from the
            // controller, so the event must already hold the new values.
            _controller.ChangeSubscriptionNameAndBlobPassword("Office", "secret");

            Assert.Equal("Office", _controller.Settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.SubscriptionName, ""));
            Assert.Equal("secret", Assert.Single(_events).AppSettingsDS.APPSETTINGS.GetSettingValue(WebDriveSettingIds.BlobPassword, ""));
        }

        [Fact]
        public void ResetKeepsOnlyTheProxySettingsAndDropsTheServiceClients()
        {
            _controller.Settings.APPSETTINGS.SetSettingValue(WebDriveSettingIds.ProxyType, 2);
            _controller.Settings.APPSETTINGS.SetSettingValue(WebDriveSettingIds.ProxyServerAddress, "proxy.local");
            // A fake Azure controller is registered in the object factory so the reset can
            // deinitialize it. It is unregistered in finally, so later tests do not get it even
            // when the reset throws.
            var azure = new FakeAzureController();
            ObjectFactory.RegisterInstance<AzureController>(azure);
            try
            {
                _controller.DeleteNonProxySettings();
            }
            finally
            {
                ObjectFactory.UnregisterInstance<AzureController>(azure);
            }

            // Two rows remain, the proxy type and the proxy address set above; every other
            // APPSETTINGS row and every LIVEFOLDERS row is gone.
            Assert.Equal(2, _controller.Settings.APPSETTINGS.Rows.Count);
            Assert.Equal(0, _controller.Settings.LIVEFOLDERS.Rows.Count);
            Assert.Equal("proxy.local", _controller.Settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.ProxyServerAddress, ""));
            // The reset deinitialized the registered service controller exactly once.
            Assert.Equal(1, azure.Deinitialized);
            var raised = Assert.Single(_events);
            Assert.False(raised.IsSELiveConfigured);
            Assert.False(_controller.IsWebDriveEnabled);
        }

        [Theory]
        [InlineData(WebDriveSettingIds.UseWebDrive)]
        [InlineData(WebDriveSettingIds.UseTranscriptionService)]
        [InlineData(WebDriveSettingIds.MultiSpeakerTranscriptionEnabledInAccount)]
        [InlineData(WebDriveSettingIds.UseVoiceRecognition)]
        [InlineData(WebDriveSettingIds.IsAutoRefreshArchiveFolderEnabled)]
        public void FeatureFlagsFollowTheirSetting(string settingId)
        {
            // The combined flag is true only when all five features read true, so it turns false
            // as soon as any one of them reads false.
            Func<bool> flag = () => _controller.IsWebDriveEnabled && _controller.IsTranscriptionServiceEnabled && _controller.IsMultiSpeakersTranscriptionAvailable
                && _controller.IsVoiceRecognitionEnabled && _controller.IsAutoRefreshArchiveFolderEnabled;
            foreach (var id in new[] { WebDriveSettingIds.UseWebDrive, WebDriveSettingIds.UseTranscriptionService, WebDriveSettingIds.MultiSpeakerTranscriptionEnabledInAccount,
                WebDriveSettingIds.UseVoiceRecognition, WebDriveSettingIds.IsAutoRefreshArchiveFolderEnabled })
            {
                _controller.Settings.APPSETTINGS.SetSettingValue(id, true);
            }
            Assert.True(flag());

            // The row is removed rather than set to false, which checks that each flag reads false
            // when its setting is missing. For UseWebDrive this drops the combined value from true
            // to false.
            _controller.Settings.APPSETTINGS.RemoveAPPSETTINGSRow(_controller.Settings.APPSETTINGS.FindByID(settingId));

            Assert.False(flag());
        }

        [Theory]
        [InlineData(1, 3u)]
        [InlineData(45, 45u)]
        public void RefreshIntervalComesFromTheRegistryWithAFloorOfThreeSeconds(int stored, uint expected)
        {
            // The value is written under the current user's SpeechDrive key and deleted in
            // finally, so the registry is left as it was. A stored 1 comes back as 3, while 45 is
            // above the floor and comes back unchanged.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Zentevik Speech\SpeechExec\SpeechDrive"))
            {
                key.SetValue("SpeechDriveFolderRefreshIntervalSeconds", stored);
                try
                {
                    Assert.Equal(expected, _controller.GetSpeechDriveFolderRefreshIntervalSecondsFromRegistry());
                }
                finally
                {
                    key.DeleteValue("SpeechDriveFolderRefreshIntervalSeconds");
                }
            }
        }
    }
}
