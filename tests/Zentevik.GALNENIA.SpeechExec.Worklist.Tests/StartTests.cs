/*
 * Covers the program start. The licence check must refuse when the licensing library files are
 * absent or do not match, and CommandLine must parse switches. RunWorklist must reach the main
 * window, the activation hand-off must open the account wizard, and the native licensing layer
 * must refuse to start. Tests that leave services in ObjectFactory remove them in finally blocks,
 * because the base class clears only its own list of types.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELiveServer;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Activation.Enums;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Interfaces;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The start: command line, the licence checks and the refusal.
    /// </summary>
    public class StartTests : WorklistTestBase
    {
        [Fact]
        public void CheckLicense_WithoutHashFile_RefusesWithInvalidLicenseText()
        {
            // Nothing is written beside the assembly here, so the check must return the invalid
            // licence text.
            string refusal = WorklistProgram.CheckLicense();

            Assert.Equal(CommonErrorStrings.SPX_E_INVALIDLICENSE, refusal);
            // Also guards against an empty resource string, which would let the equality check
            // pass on an empty refusal.
            Assert.False(string.IsNullOrEmpty(refusal));
        }

        /// <summary>
        /// Rows give an empty hash file and two non-empty contents, each paired with the same
        /// three-byte library, and every row must be refused.
        /// </summary>
        [Theory]
        [InlineData(new byte[0])]
        [InlineData(new byte[] { 4, 1, 2, 3, 4 })]
        [InlineData(new byte[] { 48, 0, 0, 0 })]
        public void CheckLicense_LibraryBesideWithWrongOrEmptyHashFile_Refuses(byte[] hashFile)
        {
            // Both files go next to the assembly holding NewLicController. They are deleted in
            // finally so a leftover library cannot change another test's licence check.
            string dir = Path.GetDirectoryName(typeof(NewLicController).Assembly.Location);
            string library = Path.Combine(dir, "SENL.dll");
            string hash = Path.Combine(dir, "SENL.dat");
            File.WriteAllBytes(library, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(hash, hashFile);
            try
            {
                Assert.Equal(CommonErrorStrings.SPX_E_INVALIDLICENSE, WorklistProgram.CheckLicense());
            }
            finally
            {
                File.Delete(library);
                File.Delete(hash);
            }
        }

        /// <summary>
        /// A switch's value follows its colon. /h alone sets IsHidden while /hx does not, so
        /// switches match as whole tokens. A non-numeric subscription leaves SubscriptionId at 0.
        /// </summary>
        [Theory]
        [InlineData(new[] { "/activateselive:ACT-1", "/subscription:42", "/extra1:user" }, "ACT-1", 42, "user", false)]
        [InlineData(new[] { "/h" }, null, 0, null, true)]
        [InlineData(new[] { "/hx", "/subscription:abc" }, null, 0, null, false)]
        public void CommandLine_SwitchesAsWholeTokensAndValues(string[] args, string activationId, int subscription, string user, bool hidden)
        {
            var commandLine = new CommandLine(args);

            Assert.Equal(activationId, commandLine.ActivationId);
            Assert.Equal(subscription, commandLine.SubscriptionId);
            Assert.Equal(user, commandLine.UserInfo);
            Assert.Equal(hidden, commandLine.IsHidden);
        }

        /// <summary>
        /// Behind the licence check the start's own steps reach the main window, with the local
        /// cache of the product type under the user's local application data.
        /// </summary>
        [Fact]
        public void RunWorklist_ShowsMainWindowWithMenusAndUploadQueue()
        {
            // XDG_DATA_HOME is pointed into the test's own folder; the final assertion expects the
            // local cache file beneath it.
            string data = Path.Combine(ProductInfoFolder, "data");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            string[] menus = null;
            bool queueShown = false;
            // RunWorklist does not return while the main window is open. A Windows Forms timer
            // therefore ticks every 200 ms on the start's message loop until the window is
            // visible, records the menus and the upload queue panel, then closes the window so
            // RunWorklist can return.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var main = FormManager.I.WLMain;
                if (main == null || !main.Visible)
                    return;
                // Stopping before Close keeps the handler from running again while the window
                // shuts down.
                timer.Stop();
                menus = main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                queueShown = main.UploadQueuePanel.Visible;
                main.Close();
            };
            timer.Start();
            try
            {
                WorklistProgram.RunWorklist(new CommandLine(new string[0]));
            }
            finally
            {
                // Cleanup clears the environment variable and the window reference, and
                // unregisters the WebDrive and cache services the start leaves in ObjectFactory.
                timer.Dispose();
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
                FormManager.I.WLMain = null;
                foreach (var type in new[] { typeof(LocalCacheFolderPathProvider), typeof(ILocalCacheRepository), typeof(AzureController), typeof(MainController), typeof(ConnectionManager), typeof(WebDriveSettingsController), typeof(ClientStateController) })
                    ObjectFactory.UnregisterInstance(type);
            }

            // The five top-level menu texts are compared element by element, so their order is
            // checked too.
            Assert.Equal(new[] { WLStrings.MENU_FILE, WLStrings.MENU_VIEW, WLStrings.MENU_WEBDRIVE, WLStrings.MENU_POCKET_MEMO, WLStrings.MENU_HELP }, menus);
            Assert.True(queueShown);
            // The cache database must sit under the data folder, in a path that includes the PD
            // product type, SpeechDrive and Cache.
            Assert.True(File.Exists(Path.Combine(data, "Zentevik Speech", "SpeechExec", "PD", "SpeechDrive", "Cache", "WebDriveLocalCache86.sdf")));
        }

        /// <summary>
        /// The activation starter's hand-off opens the account wizard on its activation page for
        /// the subscription and id; the broker stand-in refuses, and the page shows it.
        /// </summary>
        [Fact]
        public void ActivationHandOff_WizardChecksIdWithBrokerAndShowsRefusal()
        {
            // Arguments of an activation hand-off: an activation GUID, subscription 4711 and a
            // user e-mail as extra information.
            var commandLine = new CommandLine(new[] { "/activateselive:0b7f3c1e-5a2d-4c8e-9f10-2a3b4c5d6e7f", "/subscription:4711", "/extra1:author@example.com" });
            // The broker registered here answers from a demo state, and the test expects it to
            // refuse the activation id.
            ObjectFactory.RegisterInstance<ISELiveBroker>(new SELiveBrokerStandIn(SELiveServer.Program.CreateDemoState("http://127.0.0.1:9")));
            try
            {
                // The wizard gets the parsed subscription and id, so CommandLine's parsing feeds
                // AccountId and ActivationId on the page.
                var wizard = WebDriveFunctionality.I.ShowActivationWizard(commandLine.SubscriptionId, commandLine.ActivationId);

                var page = Assert.IsType<ActivationVM>(wizard.CurrentPageVM);
                Assert.Equal(ConfigurationWizardPages.Activation, wizard.CurrentPage);
                Assert.Equal(4711, page.AccountId);
                Assert.Equal(new Guid("0b7f3c1e-5a2d-4c8e-9f10-2a3b4c5d6e7f"), page.ActivationId);
                // After the refusal the id stays invalid, the ActivationId field carries the
                // unknown-error text, and no WebDrive settings are produced.
                Assert.False(page.IsActivationIdValid);
                Assert.Equal(SpExec.WebDrive.Client.Properties.Resources.ErrorUnknownError, page.Errors["ActivationId"]);
                Assert.Null(wizard.WebDriveSettings);
            }
            finally
            {
                // Both the broker and the AzureController are removed so the next test starts
                // without them.
                ObjectFactory.UnregisterInstance(typeof(ISELiveBroker));
                ObjectFactory.UnregisterInstance(typeof(AzureController));
            }
        }

        [Fact]
        public void LicensingLibrary_StandInRefusesInitializationAndHandle()
        {
            // Both calls throw FlexNetInitializationFailedException, but with different texts.
            // Initialization reports the service as not available, and opening a handle in
            // application mode reports the licensing service as not found.
            var library = new CommonLibrary();

            var init = Assert.Throws<FlexNetInitializationFailedException>(() => library.InitializeLibrary());
            var open = Assert.Throws<FlexNetInitializationFailedException>(() => library.OpenHandle(NewLic.Enums.ActivationModes.Application));

            Assert.Equal(FlexNetErrorStrings.FlexNetInitResultServiceNotAvailable, init.LocalizedMessage);
            Assert.Equal(Strings.ErrorLicensingServiceNotFound, open.LocalizedMessage);
        }
    }
}
