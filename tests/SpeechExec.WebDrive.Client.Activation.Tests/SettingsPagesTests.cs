/*
 * Drives the view models behind the settings dialog pages without their windows: the connection
 * page with its proxy fields, the transcription and voice recognition pages, and the advertisement
 * banner. The constructor sets the product to a Premium author before each test. Each page reads
 * from and saves to the settings dataset passed to its constructor, and a second page built on the
 * same dataset shows what was saved.
 */
using System.Linq;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Advert;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// The settings dialog's pages (their windows are WPF; the view models run here).
    /// </summary>
    public class SettingsPagesTests
    {
        public SettingsPagesTests()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
        }

        [Fact]
        public void ConnectionPageLoadsValidatesAndSavesTheProxy()
        {
            var ds = Fixture.Settings();
            var page = new ConnectionConfigurationVM(ds);
            // With no proxy settings stored, the page starts on the default proxy.
            Assert.True(page.UseDefaultProxyServer);

            page.UseDefaultProxyServer = false;
            page.CustomProxyServer = true;
            page.ProxyServerAddress = "proxy.local";
            page.ProxyServerPort = "8080";
            page.UseProxyServerAuthentication = true;
            page.ProxyServerUserName = "ann";
            page.ProxyServerPassword = "pw";
            // Every field that a custom proxy with authentication needs is filled, so the page is
            // valid before saving.
            Assert.False(page.IsInvalid);
            page.Save();

            Assert.Equal((int)WebDriveConnectionProxyType.CustomProxyServer, ds.APPSETTINGS.GetSettingValue(WebDriveSettingIds.ProxyType, 0));
            // The password is stored in a form other than the typed text, yet a page built from
            // the same dataset gets the typed text back.
            Assert.NotEqual("pw", ds.APPSETTINGS.GetSettingValue(WebDriveSettingIds.ProxyServerPassword, ""));
            var reloaded = new ConnectionConfigurationVM(ds);
            Assert.True(reloaded.CustomProxyServer);
            Assert.Equal("pw", reloaded.ProxyServerPassword);
        }

        [Theory]
        [InlineData("", "8080", "ann", true)]
        [InlineData("proxy.local", "0", "ann", true)]
        [InlineData("proxy.local", "65536", "ann", true)]
        [InlineData("proxy.local", "abc", "ann", true)]
        [InlineData("proxy.local", "3128", "", true)]
        [InlineData("proxy.local", "65535", "ann", false)]
        public void CustomProxyNeedsAddressPortAndUserName(string address, string port, string user, bool invalid)
        {
            var page = new ConnectionConfigurationVM(new DSAPPSETTINGS());
            page.CustomProxyServer = true;
            page.UseProxyServerAuthentication = true;
            page.ProxyServerAddress = address;
            page.ProxyServerPort = port;
            page.ProxyServerUserName = user;

            // Each data row leaves one field bad: an empty address, port 0, port 65536, a port
            // that is not a number, or an empty user name. The row with port 65535 and all fields
            // set is the only valid one.
            Assert.Equal(invalid, page.IsInvalid);

            // Turning off the custom proxy makes the same bad fields irrelevant, so the page
            // becomes valid again.
            page.CustomProxyServer = false;
            Assert.False(page.IsInvalid);
        }

        [Fact]
        public void ServicePagesLeaveServicesOffOnSettingsWithoutThem()
        {
            var ds = Fixture.Settings();

            var ts = new TranscriptionServicePageVM(ds);
            var vr = new VoiceRecognitionPageVM(ds);
            ts.Save();
            vr.Save();

            Assert.False(ts.IsTranscriptionServiceEnabled);
            Assert.False(vr.IsVoiceRecognitionEnabled);
            // Reading with a default of true shows that the page wrote an explicit false instead
            // of leaving the setting absent.
            Assert.False(ds.APPSETTINGS.GetSettingValue(WebDriveSettingIds.UseTranscriptionService, true));
            Assert.False(ds.APPSETTINGS.GetSettingValue(WebDriveSettingIds.UseVoiceRecognition, true));
        }

        [Fact]
        public void RecognitionLanguagesListAskThenPreferredThenTheOtherSupportedOnes()
        {
            var ds = Fixture.Settings();
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.VoiceRecognitionSupportedLanguages, "en-US;de-DE;fr-FR;xx-XX");
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.VoiceRecognitionPreferredLanguages, "de-DE");
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.SelectedVoiceRecognitionLanguage, "fr-FR");

            var vr = new VoiceRecognitionPageVM(ds);

            // The list starts with the ask entry, then the preferred languages, a separator and
            // the remaining supported languages in their stored order. xx-XX does not appear in
            // it.
            Assert.Equal(new[] { "alw-ASK", "de-DE", "separator", "en-US", "fr-FR" }, vr.Languages.Keys.ToArray());
            Assert.Equal("fr-FR", vr.SelectedLanguage.Key);
            // Selecting a code that is not in the list falls back to the ask entry.
            vr.SelectedLanguageCode = "xx-XX";
            Assert.Equal("alw-ASK", vr.SelectedLanguageCode);
        }

        [Fact]
        public void AdvertBannerWithoutAdvertsPointsAtThePlacementsDefaultPage()
        {
            var vm = new AdvertisementVM(SEADPlacementType.SpeechLiveSettings);

            // With no advert given, the banner has no cached image, and its tooltip contains the
            // placement's default address.
            vm.UpdateAdProc(null);

            Assert.Null(vm.AdImageLocalCacheFile);
            Assert.Contains(Advertiser.I.GetDefaultAdUrl(SEADPlacementType.SpeechLiveSettings), vm.ToolTipText);
        }
    }
}
