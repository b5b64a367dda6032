/*
 * Drives the account wizard's view model page by page, as its window would. The constructor sets
 * the product to Premium edition and Author role. It registers _azure and _timer in the
 * process-wide object factory, where the wizard's controllers take them from, and Dispose
 * unregisters both. AccountFetched fills the change-user page with what its log-in and service
 * calls would have stored. The tests then advance with Next and check which settings the wizard
 * ends with, if any.
 */
using System;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Enums;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// The account wizard's view model, driven as its window would (the window itself is WPF).
    /// </summary>
    public class AccountWizardTests : IDisposable
    {
        /// <summary>
        /// Subscription lists and service calls are answered by the functions the constructor
        /// assigns.
        /// </summary>
        private readonly FakeAzureController _azure = new FakeAzureController();
        private readonly IdleTimer _timer = new IdleTimer();
        /// <summary>
        /// Counts Close calls, so the test can check that the wizard closes after its last page.
        /// </summary>
        private readonly FakeWindow _window = new FakeWindow();
        /// <summary>
        /// Set by each call to Wizard; the tests read pages and results through it.
        /// </summary>
        private ConfigurationWizardVM _wizard;

        public AccountWizardTests()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            ObjectFactory.RegisterInstance<AzureController>(_azure);
            ObjectFactory.RegisterInstance<ThreadingTimerWrapper>(_timer);
            // Only the password "secret1" gets a list; any other password gets null. The list's
            // second entry, subscription 8 "Office", is suspended.
            _azure.Subscriptions = (email, password) => password != "secret1" ? null : new SubscriptionListContext
            {
                AssociatedSubscriptions = new[]
                {
                    new SubscriptionContext { SubscriptionId = 7, SubscriptionName = "Home", SessionInfo = "s7", RegionalServiceBaseUrl = "http://127.0.0.1:1" },
                    new SubscriptionContext { SubscriptionId = 8, SubscriptionName = "Office", SessionInfo = "s8", RegionalServiceBaseUrl = "http://127.0.0.1:1", IsSuspended = true },
                }
            };
            // Answers by operation name: user settings with one archive folder, transcription
            // service enabled, and any other name (such as GetNdevSrSettings) gets speech
            // recognition settings supporting de-DE and en-US with nothing preferred.
            _azure.Service = method =>
            {
                switch (method)
                {
                    case "GetUserSettings": return Fixture.UserSettings(Fixture.Folder(Fixture.Archive, WebDriveFolderTypes.Archive));
                    case "GetTranscriptionServiceAccountSettings": return new TranscriptionServiceAccountSettingsContext { IsTranscriptionServiceEnabled = true };
                    default: return new NdevSrSettingsContext { IsNdevSrEnabled = true, SupportedNdevLanguageCodes = "de-DE;en-US", PreferredNdevLanguageCodes = "" };
                }
            };
        }

        /// <summary>
        /// Unregisters so the next test, which runs afterwards and not alongside, does not find
        /// this test's instances in the factory.
        /// </summary>
        public void Dispose()
        {
            ObjectFactory.UnregisterInstance<AzureController>(_azure);
            ObjectFactory.UnregisterInstance<ThreadingTimerWrapper>(_timer);
        }

        /// <summary>
        /// The wizard receives the password encrypted; its first page must be the change-user page,
        /// otherwise the cast throws.
        /// </summary>
        private ChangeUserVM Wizard(string password)
        {
            _wizard = new ConfigurationWizardVM(UserRole.Author, "ann@example.com", Encryption.I.EncryptString(password), null);
            return (ChangeUserVM)_wizard.CurrentPageVM;
        }

        /// <summary>
        /// The change-user page after its log-in and folder fetch. Its service calls marshal through
        /// Dispatcher.Invoke(Action), which Mono's WindowsBase lacks, so their results are set
        /// here as they would store them.
        /// </summary>
        private ChangeUserVM AccountFetched(bool tsCallSucceeded, bool srCallSucceeded)
        {
            var changeUser = Wizard("secret1");
            // Accounts are added in list order, so Accounts[1] is subscription 8, the suspended
            // "Office" one.
            foreach (var subscription in _azure.Subscriptions("ann@example.com", "secret1").AssociatedSubscriptions)
            {
                changeUser.Accounts.Add(subscription);
            }
            changeUser.IsLoggedIn = true;
            changeUser.SelectedAccount = changeUser.Accounts[1];
            // Once logged in with an account selected, Next must already be enabled.
            Assert.True(_wizard.IsNextEnabled);
            changeUser.UserWebDriveFolders = (UserSettingsContext)_azure.Service("GetUserSettings");
            if (tsCallSucceeded)
            {
                changeUser.TranscriptionServiceAccountSettings = (TranscriptionServiceAccountSettingsContext)_azure.Service("GetTranscriptionServiceAccountSettings");
            }
            if (srCallSucceeded)
            {
                changeUser.NdevSrAccountSettings = (NdevSrSettingsContext)_azure.Service("GetNdevSrSettings");
            }
            // The finish step is reached only when both optional calls produced results; otherwise
            // the wizard is left on the change-user page with partial data.
            if (tsCallSucceeded && srCallSucceeded)
            {
                // ChangeUserFinished
                _wizard.OnAccountUpdateFinished();
            }
            return changeUser;
        }

        [Fact]
        public void PickASubscriptionAndFinishGivesTheAccountsSettings()
        {
            AccountFetched(true, true);
            Assert.Equal(ConfigurationWizardPages.TranscriptionService, _wizard.CurrentPage);
            Assert.True(((TranscriptionServicePageVM)_wizard.CurrentPageVM).IsTranscriptionServiceAvailableAndEnabled);
            // From the transcription service page, Next leads to voice recognition; the Next after
            // it ends the wizard.
            _wizard.Next(_window);
            Assert.Equal(ConfigurationWizardPages.VoiceRecognition, _wizard.CurrentPage);
            ((VoiceRecognitionPageVM)_wizard.CurrentPageVM).SelectedLanguageCode = "de-DE";
            _wizard.Next(_window);

            Assert.Equal(1, _window.Closed);
            var settings = _wizard.WebDriveSettings;
            // True because the selected account, subscription 8, is suspended.
            Assert.True(_wizard.IsAccountSuspended);
            Assert.Equal(8, settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.SubscriptionId, 0));
            Assert.Equal("Office", settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.SubscriptionName, ""));
            // Both passwords are stored encrypted: the account password is the log-in's "secret1",
            // and the blob password is the subscription's session info "s8".
            Assert.Equal("secret1", Encryption.I.DecryptString(settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.AccountPassword, "")));
            Assert.Equal("s8", Encryption.I.DecryptString(settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.BlobPassword, "")));
            Assert.True(settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.UseTranscriptionService, false));
            Assert.Equal("de-DE", settings.APPSETTINGS.GetSettingValue(WebDriveSettingIds.SelectedVoiceRecognitionLanguage, ""));
            // The archive folder from GetUserSettings is stored under the chosen subscription 8.
            Assert.NotNull(settings.LIVEFOLDERS.FindBySubscriptionIDFolderID(8, Fixture.Archive));
        }

        [Fact]
        public void FolderFetchFailingBeforeItsCallsStaysOnTheLogInPageWithAnError()
        {
            var changeUser = Wizard("secret1");

            // Called with no log-in and no account selected; Wait blocks until the task ends, so
            // the error is set before the asserts.
            changeUser.GetUserWebDriveFolders(_window).Wait();

            Assert.Equal(ConfigurationWizardPages.ChangeUser, _wizard.CurrentPage);
            Assert.Equal(SpExec.WebDrive.Client.Properties.Resources.ErrorUnknownError, changeUser.Errors["IsGettingUserWebDriveFolders"]);
        }

        [Fact]
        public void AShortPasswordKeepsTheLogInDisabled()
        {
            // Three characters are rejected: the page reports the error under "Password", and Next
            // stays off.
            var changeUser = Wizard("abc");

            Assert.False(changeUser.IsPasswordValid);
            Assert.False(_wizard.IsNextEnabled);
            Assert.Equal(SpExec.WebDrive.Client.Properties.Resources.ErrorPasswordIsInvalid, changeUser.Errors["Password"]);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void ClosingTheWizardBeforeItsLastPageGivesNoSettings(bool tsCallSucceeded, bool srCallSucceeded)
        {
            AccountFetched(tsCallSucceeded, srCallSucceeded);

            // In all three cases no settings result, because the wizard never passed its last
            // page.
            Assert.Null(_wizard.WebDriveSettings);
            _wizard.Dispose();
        }
    }
}
