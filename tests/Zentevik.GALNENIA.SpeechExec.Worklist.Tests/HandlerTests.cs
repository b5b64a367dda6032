/*
 * Drives the main window's menu handlers, the pocket memo device list and cloud-drive work items
 * with a real WLMainForm shown, answering modal dialogs from a 50 ms timer. The timer records each
 * modal form in _shown and passes it to _answer, which by default closes it. Tests replace _answer
 * before the call that opens dialogs and assert on _shown afterward. A pocket memo is plugged in
 * or out by rewriting the XML file DPMDevices.PocketMemoBus reads and then polling. The cloud
 * drive is controllers registered in ObjectFactory and removed by UnregisterCloud. The constructor
 * points device files and folders into a per-test temp folder; Dispose resets them and deletes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The menu handlers and the pocket memo device list, with the main window open; modal
    /// dialogs are answered by <see cref="Answer"/>.
    /// </summary>
    public class HandlerTests : WorklistTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder under the
        /// temp path.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "wlhandlers-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _shown = new List<string>();
        /// <summary>
        /// Forms already handled are kept here so a form still open on the next tick is not
        /// recorded again. A form for which _answer returns false stays out of this set, so it is
        /// recorded and answered again on every tick while it is open.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread through the message loop, so it keeps firing
        /// while a modal dialog's own loop runs inside the handler under test.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };
        /// <summary>
        /// The default answer closes the form and marks it handled.
        /// </summary>
        private Func<Form, bool> _answer = form => { form.Close(); return true; };

        public HandlerTests()
        {
            Directory.CreateDirectory(_folder);
            // The main window is created and shown before the timer starts, so handlers that use
            // FormManager.I.WLMain find it.
            FormManager.I.WLMain = new WLMainForm();
            FormManager.I.WLMain.Show();
            // Each modal dialog opened is noted (the text of a message box, else the form's name).
            _timer.Tick += (s, e) =>
            {
                // The open forms are copied first because answering a form closes it, which
                // changes Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || _answered.Contains(form))
                        continue;
                    // Message boxes are read through a private field; for forms without it,
                    // GetField returns null and the form's name is recorded instead.
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    _shown.Add(text ?? form.Name);
                    if (_answer(form))
                        _answered.Add(form);
                }
            };
            // Tests then run their steps; each dialog is noted and answered as the handler under
            // test opens it.
            _timer.Start();
            // Getter-only auto-property, assignable only here in the constructor; Dispose and
            // PlugIn rely on it.
            PocketMemoFile = Path.Combine(_folder, "pocketmemos.xml");
            DPMDevices.PocketMemoBus.FilePath = PocketMemoFile;
            // A recorder plugged in downloads automatically: into the test's folder.
            DPMAutoDownloadHelper.I.DownloadFolder = Path.Combine(_folder, "auto");
        }

        private string PocketMemoFile { get; }

        /// <summary>
        /// The timer stops first so nothing is answered during teardown. PlugIn(null) still writes
        /// into the test folder, so it runs before the folder is deleted.
        /// </summary>
        public override void Dispose()
        {
            _timer.Dispose();
            // An empty device list plus a poll leaves the controller with no recorder before the
            // device watch stops.
            PlugIn(null);
            DPMController.I.StopDeviceWatch();
            DPMDevices.PocketMemoBus.FilePath = null;
            ObjectFactory.UnregisterInstance(typeof(SpExec.WebDrive.LocalCache.LocalCacheFolderPathProvider));
            ObjectFactory.UnregisterInstance(typeof(SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController));
            // XDG_DATA_HOME is process-wide; it is cleared so a later test does not inherit this
            // test's cache location.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            UnregisterCloud();
            SpeechMikeDevices.DeviceBus.FilePath = null;
            SpeechAirDevice.SpeechAirDeviceStore.FilePath = null;
            MainGridController.ActiveController = null;
            FormManager.I.CurrentlyOpenFormTypes = OpenFormTypes.None;
            // The main window is disposed and the reference cleared, so the next test's
            // constructor starts with a fresh one.
            FormManager.I.WLMain.Dispose();
            FormManager.I.WLMain = null;
            // Restores the download folder the constructor replaced: Documents, then the two
            // subfolders.
            DPMAutoDownloadHelper.I.DownloadFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Zentevik Speech", "Download");
            // Recursive delete removes everything tests wrote, including the cloud cache under the
            // data folder.
            Directory.Delete(_folder, true);
            base.Dispose();
        }

        /// <summary>
        /// Null writes a list with no device. A model writes one device with id 7 and serial P1.
        /// PollDevices makes DPMController read the file straight away, and the tests assert right
        /// after it.
        /// </summary>
        private void PlugIn(string model)
        {
            File.WriteAllText(PocketMemoFile, model == null ? "<pocketmemos />" : "<pocketmemos><device id=\"7\" model=\"" + model + "\" serial=\"P1\" /></pocketmemos>");
            DPMController.I.PollDevices();
        }

        /// <summary>
        /// The header text is the whole file content. The selection and the active grid controller
        /// are set directly, not through the grid.
        /// </summary>
        private string Dictation(string header)
        {
            string path = Path.Combine(_folder, "letter.dss");
            File.WriteAllText(path, header);
            FileListController.Instance.SelectedDictationFileSpecs = new[] { path };
            MainGridController.ActiveController = FileListController.Instance;
            return path;
        }

        /// <summary>
        /// A finished folder of the cloud drive (kept under XDG_DATA_HOME) with these files (a
        /// DSS file holds a 3-minute dictation), selected in the main window's folder list.
        /// </summary>
        private string ShowCloudFolder(params string[] files)
        {
            // Set before the path provider is built, so the cache folders it computes fall under
            // the test folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_folder, "data"));
            var paths = new SpExec.WebDrive.LocalCache.LocalCacheFolderPathProvider(Common.Enums.WorklistAppType.Author, true);
            ObjectFactory.RegisterInstance(paths);
            var settings = new SpExec.WebDrive.Client.Activation.ClientSettings.DSAPPSETTINGS();
            settings.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, new SpExec.WebDrive.Client.WebDriveServer.WebDriveFolder { FolderId = Guid.Empty, FolderType = 2, IsOwnedByMe = true });
            var controller = new SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController();
            controller.LoadSettings(settings);
            ObjectFactory.RegisterInstance(controller);
            string folder = paths.GetLocalCacheDictationsFolderForSubscriptionIDFolderId(7, Guid.Empty);
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), file.EndsWith(".dss") ? "DSS vendor=Zentevik length=180000 encrypted=false state=Dictated" : file);
            // The lists are refreshed so the tree shows the new folder; selecting its first node
            // fills the file list.
            FormManager.I.WLMain.RefreshLists();
            var tree = (TreeView)FormManager.I.WLMain.Controls.Find("folderTree", true)[0];
            tree.SelectedNode = tree.Nodes[0];
            return folder;
        }

        /// <summary>
        /// Names in the grid's row order, so assertions on the result also check the order.
        /// </summary>
        private static string[] ListedNames() =>
            FileListController.Instance.Grid.Rows.Cast<UltraGridRow>().Select(r => (string)r.Cells["Name"].Value).ToArray();

        /// <summary>
        /// Single throws when no row or more than one row has the name.
        /// </summary>
        private static void SelectListed(string name) =>
            FileListController.Instance.Grid.Rows.Cast<UltraGridRow>().Single(r => (string)r.Cells["Name"].Value == name).Selected = true;

        /// <summary>
        /// Menus and items are found by their displayed resource text; Single throws unless exactly
        /// one matches at each level.
        /// </summary>
        private static void ClickMenu(string menu, string item) =>
            FormManager.I.WLMain.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == menu)
                .DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();

        [Fact]
        public void MainWindow_ListsTheDictationsOfTheSelectedCloudFolder()
        {
            string folder = ShowCloudFolder("b.wav", "a.dss.xml", "notes.txt");

            SelectListed("b.wav");

            // The .dss.xml file is expected to be listed as a.dss and notes.txt not at all.
            // Selecting a row maps it back to the full path in the cache folder.
            Assert.Equal(new[] { "a.dss", "b.wav" }, ListedNames());
            Assert.Equal(new[] { Path.Combine(folder, "b.wav") }, FileListController.Instance.SelectedDictationFileSpecs);
        }

        [Fact]
        public void MainWindow_SplitFromTheMenuListsTheTwoParts()
        {
            ShowCloudFolder("memo.dss");
            SelectListed("memo.dss");
            // The split wizard is answered by its split button with its default position.
            _answer = form =>
            {
                ((Button)form.Controls.Find("btnSplit", true)[0]).PerformClick();
                return true;
            };

            ClickMenu(WLStrings.MENU_FILE, WLStrings.MENU_FILE_SPLIT);

            // The original stays listed, followed by the two parts with _1 and _2 appended.
            Assert.Equal(new[] { "memo.dss", "memo_1.dss", "memo_2.dss" }, ListedNames());
        }

        [Fact]
        public void MainWindow_RenameFromTheListQueuesTheDictationUnderItsNewName()
        {
            string folder = ShowCloudFolder("rec.dss");
            var main = RegisterCloud(new DocumentMainController());
            SelectListed("rec.dss");
            _answer = form =>
            {
                if (form is Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms.TransparentProgress)
                    return false;
                if (form.Name == "FrmAskText")
                    form.Controls.Find("txtValue", true)[0].Text = "jones";
                form.AcceptButton.PerformClick();
                return true;
            };

            ClickMenu(WLStrings.MENU_WEBDRIVE, WLStrings.MENU_WEBDRIVE_RENAME);

            Assert.Equal(new[] { "FrmAskText" }, _shown.Where(f => f != "TransparentProgress").ToArray());
            // The rename moves the file: the new name is listed, the old file is gone, and the new
            // XML name is queued.
            Assert.Contains("jones.dss", ListedNames());
            Assert.False(File.Exists(Path.Combine(folder, "rec.dss")));
            Assert.Contains("jones.dss.xml", main.QueuedWithNewName);
        }

        [Fact]
        public void MainWindow_OpenInRecorderWithoutItsWindowCancelsTheCheckOutEveryTime()
        {
            ShowCloudFolder("rec.dss");
            int uploads = 0;
            RegisterCloud(new DocumentMainController { Upload = () => uploads++ });
            SelectListed("rec.dss");
            _answer = form =>
            {
                if (form is Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms.TransparentProgress)
                    return false;
                form.Close();
                return true;
            };

            // Mono has no WPF: the first try misses the assembly, the second the recorder's types.
            ClickMenu(WLStrings.MENU_WEBDRIVE, WLStrings.MENU_WEBDRIVE_RECORD);
            ClickMenu(WLStrings.MENU_WEBDRIVE, WLStrings.MENU_WEBDRIVE_RECORD);

            Assert.DoesNotContain(_shown, f => f != "TransparentProgress");
            // Each click is expected to upload twice, so two clicks give 2 × 2 = 4.
            Assert.Equal(4, uploads); // the check-out and its cancellation, twice
        }

        [Fact]
        public void DeviceList_SelectsAndLocksTheConnectedModelUntilUnplugged()
        {
            // The list starts empty before the watch begins, so the later plug-in is seen as a
            // change.
            PlugIn(null);
            DPMController.I.StartDeviceWatch(60000);
            using (var form = new FrmDPMDeviceList { DataSource = DPMController.I.DpmModels })
            {
                form.Show();
                var list = (ListBox)form.Controls.Find("listBox", true)[0];

                PlugIn("DPM7000");
                // Captured before unplugging, so this value describes the plugged-in state while
                // the assertions below describe the state after.
                bool lockedOnDpm7000 = !list.Enabled && ((EnumValue)list.SelectedItem).Value.Id == (int)DpmDeviceType.DPM7000;
                PlugIn(null);

                Assert.True(lockedOnDpm7000);
                Assert.True(list.Enabled);
                Assert.Equal(DpmDeviceType.Unknown, DPMController.I.DPM.DpmDeviceType);
            }
        }

        [Theory]
        [InlineData("DSS vendor=Zentevik length=300000 encrypted=false state=InProgress", "MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_INPROGRESS_DICTATION")]
        [InlineData("DSS vendor=Zentevik length=300000 encrypted=true state=Dictated", "MESSAGE_ERROR_CANNOT_SPLIT_ENCRYPTED_DICTATION")]
        [InlineData("DSS vendor=Other length=300000 encrypted=false state=Dictated", "MESSAGE_ERROR_CANNOT_SPLIT_NON_ZENTEVIK_DSS_FILE")]
        [InlineData("DSS vendor=Zentevik length=119999 encrypted=false state=Dictated", "MESSAGE_ERROR_CANNOT_SPLIT_TOO_SHORT_DICTATION")]
        public void SplitDictation_RefusalsAreWarnings(string header, string warning)
        {
            Dictation(header);

            FunctionalityHandlers.SplitDictation();

            // Each header is expected to give exactly one warning. The last row, 119999, is 1
            // below the 120000 the next test splits, so the length limit lies between them.
            Assert.Equal(new[] { WLStrings.ResourceManager.GetString(warning) }, _shown.ToArray());
        }

        [Fact]
        public void SplitDictation_WizardWritesTheTwoParts()
        {
            string path = Dictation("DSS vendor=Zentevik length=120000 encrypted=false state=Dictated");
            // The wizard is set to 45 seconds before its split button is pressed.
            _answer = form =>
            {
                ((FrmDictSplitWiz)form).SplitPositionSeconds = 45;
                ((Button)form.Controls.Find("btnSplit", true)[0]).PerformClick();
                return true;
            };

            FunctionalityHandlers.SplitDictation();

            Assert.Equal(new[] { "FrmDictSplitWiz" }, _shown.ToArray());
            // A 120000 ms file split at 45 s gives 45000 ms and 120000 − 45000 = 75000 ms, written
            // beside the original with _1 and _2.
            Assert.Equal(45000, DssAudio.DssFile.Open(Path.Combine(_folder, "letter_1.dss")).LengthMs);
            Assert.Equal(75000, DssAudio.DssFile.Open(Path.Combine(_folder, "letter_2.dss")).LengthMs);
        }

        [Fact]
        public void AboutBox_ShowsTheConnectedPocketMemo()
        {
            // The watch starts before the plug-in so the recorder is known when the About box
            // reads it.
            DPMController.I.StartDeviceWatch(60000);
            PlugIn("DPM8000");
            string info = null;
            _answer = form => { info = ((FrmAboutBoxBase)form).DPMInfo; form.Close(); return true; };

            FunctionalityHandlers.showAboutBox();

            Assert.Equal(new[] { "FrmAboutBoxBase" }, _shown.ToArray());
            Assert.Equal("DPM8000", info);
        }

        [Fact]
        public void AboutBox_ShowsTheConnectedSpeechMikeAndSpeechAir()
        {
            // Both device files are pointed into the test folder; Dispose sets both paths back to
            // null.
            SpeechMikeDevices.DeviceBus.FilePath = Path.Combine(_folder, "speechmikes.xml");
            File.WriteAllText(SpeechMikeDevices.DeviceBus.FilePath, "<devices><device kind=\"SpeechMike\" lfh=\"3500\" vendor=\"0x911\" firmware=\"532\" serial=\"SM1\" /></devices>");
            SpeechAirDevice.SpeechAirDeviceStore.FilePath = Path.Combine(_folder, "speechair.txt");
            File.WriteAllText(SpeechAirDevice.SpeechAirDeviceStore.FilePath, "[Device]\nOS.DeviceName=SpeechAir\nOS.Firmware=2.1.7\nOS.SerialNumber=SA1\n");
            string[] info = null;
            _answer = form => { info = new[] { ((FrmAboutBoxBase)form).SpeechMikeInfo, ((FrmAboutBoxBase)form).SpeechAirInfo }; form.Close(); return true; };

            FunctionalityHandlers.showAboutBox();

            Assert.Equal(new[] { "SpeechMike Premium (LFH3500), firmware 02.14, serial number SM1", "SpeechAir, firmware 2.1.7, serial number SA1" }, info);
        }

        [Fact]
        public void SystemInfo_ShowsTheSummaryWithTheMailProgram()
        {
            // An empty script named as the desktop opener is placed first on PATH, so the dialog
            // reports this path.
            string mailProgram = Path.Combine(_folder, "xdg-open");
            File.WriteAllText(mailProgram, "#!/bin/sh");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", _folder + Path.PathSeparator + path);
            string title = null;
            object[] items = null;
            _answer = form => { title = form.Text; items = ((ListBox)form.Controls.Find("lstItems", true)[0]).Items.Cast<object>().ToArray(); form.Close(); return true; };

            // PATH is restored in finally even if the dialog throws, since it is process-wide.
            try
            {
                FunctionalityHandlers.showSystemInfoDialog();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }

            Assert.Equal(WLStrings.FORM_TITLE_SYSTEM_INFO, title);
            // The summary is expected to hold one line: the delivery label followed by the
            // found-program text with the script's path.
            Assert.Equal(new object[] { WLStrings.DELIVERY_SIMPLE_MAPI + ": " + string.Format(WLStrings.DELIVERY_MAIL_PROGRAM_FOUND, mailProgram) }, items);
        }

        [Fact]
        public void SearchPanel_WarnsOnAnEmptyListElseOpensOnceAndSelectsTheRowsFound()
        {
            var table = new DataTable("Dictations");
            table.Columns.Add("Name");
            var grid = new UltraGrid { DataSource = table };
            FileListController.Instance.Grid = grid;
            MainGridController.ActiveController = FileListController.Instance;

            // The first call runs on an empty table and only warns. The second opens the panel.
            // The third, with two rows, must reuse the same panel.
            FunctionalityHandlers.showSearchPanel();
            table.Rows.Add("letter");
            FunctionalityHandlers.showSearchPanel();
            table.Rows.Add("memo");
            var panel = DictSearchHelper.SearchPanel;
            FunctionalityHandlers.showSearchPanel();
            // "ETT" is expected to match "letter" and not "memo", so the search is expected to
            // ignore case.
            panel.Controls.Find("txtSearch", true)[0].Text = "ETT";
            ((Button)panel.Controls.Find("btnFind", true)[0]).PerformClick();

            // The panel is expected not to be recorded; only the empty-list warning appears.
            Assert.Equal(new[] { WLStrings.MESSAGE_NO_DICTATION_IN_THE_LIST }, _shown.ToArray());
            Assert.NotNull(panel);
            Assert.Same(panel, DictSearchHelper.SearchPanel);
            Assert.Equal("letter", Assert.Single(grid.Selected.Rows.Cast<UltraGridRow>()).Cells["Name"].Value);
            // The timer does not close the panel, so the test closes it itself.
            panel.Close();
        }

        [Fact]
        public void SmartKeyLicence_RequestAndTransferAreRefusedWithoutAKey()
        {
            // With no key connected, a request throws, while a transfer reports it in a message
            // and makes no elevated call.
            Assert.Throws<DongleBaseException>(() => FunctionalityHandlers.RequestLicense());

            FunctionalityHandlers.TransferLicense(true, false);

            Assert.Equal(new[] { string.Format(WLStrings.MESSAGE_ERROR_NO_RECOVERY_LICENSE_DONGLE_CONNECTED, "ProDictate") }, _shown.ToArray());
            Assert.Empty(Worker.ElevatedArguments);
        }

        [Fact]
        public void ConsentAndPrivacy_ErasingRegistrationMailsTheRequest()
        {
            // A product key in the registry and the written registration data supply what the
            // erase request is built from.
            SetRegistryKey(ProductType.PD, "PD", ProDictateDemoKey);
            UseStorage();
            var info = new EULAProductInfo { RegInfo = new Dictionary<string, string> { { "Email", "ann@example.com" }, { "LastName", "Smith" } } };
            new UserDemographicsHelper().WriteUserDemographicsFile(info);
            // Mails are captured instead of being handed to the desktop.
            var mails = new MailRecorder();
            ObjectFactory.RegisterInstance<ProcessHelper>(mails);
            // btnOption1 on the dialog chooses the erase request.
            _answer = form => { ((Button)form.Controls.Find("btnOption1", true)[0]).PerformClick(); return true; };

            FunctionalityHandlers.ShowUpdateConsentAndPrivacyDialog();

            // The URL is unescaped before its subject and the key are checked.
            string mail = Uri.UnescapeDataString(Assert.Single(mails.Started));
            Assert.StartsWith("mailto:info@privacy-info.example?subject=" + WLStrings.TEXT_EMAIL_SUBJECT_ERASE_REGISTRATION_INFO, mail);
            Assert.Contains(ProDictateDemoKey, mail);
        }

        [Fact]
        public void ConsentAndPrivacy_InvalidRegistryKeyShowsTheLocalizedText()
        {
            SetRegistryKey(ProductType.PD, "PD", "PDCO-100-NOT-A-KEY");
            UseStorage();

            // The invalid registry key is expected to stop the menu item at a single localized
            // message from the licence resources.
            ClickMenu(WLStrings.MENU_HELP, WLStrings.MENU_HELP_CONSENT);

            Assert.Equal(new[] { Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.Strings.ErrorInvalidKeyFoundAtStartup }, _shown.ToArray());
        }

        [Fact]
        public void Eula_ShowsTheAgreementReadOnly()
        {
            TextBox text = null;
            _answer = form => { text = (TextBox)form.Controls.Find("txtEula", true)[0]; form.Close(); return true; };

            FunctionalityHandlers.ShowEULA();

            Assert.Equal(new[] { "FrmEula" }, _shown.ToArray());
            Assert.True(text.ReadOnly);
            Assert.StartsWith("PLACEHOLDER LICENSE AGREEMENT", text.Text);
        }

        [Fact]
        public void PocketMemoSettingsAndDownload_NeedARecorderAndWaitForTheLicenceWindow()
        {
            // With no recorder connected, these three calls are expected to give two messages in
            // total, so one of them shows none. The main window's cursor must end as the default.
            FunctionalityHandlers.showDPMAdvSettings();
            FormManager.I.CurrentlyOpenFormTypes = OpenFormTypes.FlexNetLicenseWindow;
            FunctionalityHandlers.performDPMManualDownload();
            FormManager.I.CurrentlyOpenFormTypes = OpenFormTypes.None;
            FunctionalityHandlers.performDPMAutoDownload();

            Assert.Equal(new[] { "No pocket memo is connected.", "No pocket memo is connected." }, _shown.ToArray());
            Assert.Equal(Cursors.Default, FormManager.I.WLMain.Cursor);
        }

        [Fact]
        public void PocketMemoDownloadSettings_ThenManualDownloadCopiesTheNewRecordings()
        {
            string recorder = Directory.CreateDirectory(Path.Combine(_folder, "recorder")).FullName;
            string download = Path.Combine(_folder, "download");
            File.WriteAllText(Path.Combine(recorder, "DPM0001.dss"), "DSS vendor=Zentevik length=5000 encrypted=false state=Dictated");
            File.WriteAllText(Path.Combine(recorder, "notes.txt"), "no recording");
            // The device entry names a folder for the recorder's files.
            File.WriteAllText(PocketMemoFile, "<pocketmemos><device id=\"7\" model=\"DPM8000\" serial=\"P1\" folder=\"" + recorder + "\" /></pocketmemos>");
            DPMController.I.StartDeviceWatch(60000);
            string page = null;
            _answer = form =>
            {
                // The settings dialog is expected to open on the download page; the test enters
                // the target folder and confirms with OK.
                page = ((FrmDPMSettings)form).SelectedPageName;
                ((TextBox)form.Controls.Find("txtDownloadFolder", true)[0]).Text = download;
                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                return true;
            };

            FunctionalityHandlers.showDPMAdvSettingsDownloadSettingsPage();
            FunctionalityHandlers.performDPMManualDownload();

            Assert.Equal("pageDownloadSettings", page);
            // Only the .dss recording is copied; notes.txt is not.
            Assert.Equal(new[] { "DPM0001.dss" }, Directory.GetFiles(download).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void PocketMemoPluggedIn_DownloadsItsRecordingsAutomatically()
        {
            string recorder = Directory.CreateDirectory(Path.Combine(_folder, "recorder")).FullName;
            File.WriteAllText(Path.Combine(recorder, "DPM0001.dss"), "DSS vendor=Zentevik length=5000 encrypted=false state=Dictated");
            File.WriteAllText(Path.Combine(recorder, "DPM0002.dss"), "DSS vendor=Zentevik length=9000 encrypted=false state=Dictated");
            // The recorder starts unplugged so the later rewrite plus poll is seen as a plug-in.
            PlugIn(null);
            DPMController.I.StartDeviceWatch(60000);

            File.WriteAllText(PocketMemoFile, "<pocketmemos><device id=\"7\" model=\"DPM8000\" serial=\"P1\" folder=\"" + recorder + "\" /></pocketmemos>");
            DPMController.I.PollDevices();

            // Sorted because Directory.GetFiles returns no guaranteed order.
            Assert.Equal(new[] { "DPM0001.dss", "DPM0002.dss" }, Directory.GetFiles(DPMAutoDownloadHelper.I.DownloadFolder).Select(Path.GetFileName).OrderBy(f => f).ToArray());
        }

        [Fact]
        public void RefreshWorkItem_ShowsTheClientsErrorOverTheMainWindowAndEnds()
        {
            // The exception thrown by GoOnline is expected to appear as a dialog text over the
            // main window.
            RegisterCloud(new TestMainController { GoOnline = () => throw new InvalidOperationException("The cloud drive cannot be reached.") });

            RunWorkItem(WebDrive.WebDriveThreadFunctions.RefreshFolder,
                new SpExec.WebDrive.Client.ThreadParams.RefreshFolderThreadParam(new[] { _folder }, true, true));

            Assert.Contains("The cloud drive cannot be reached.", _shown);
        }

        [Fact]
        public void BackupWorkItem_ToAMissingTargetShowsTheClientsErrorAndBacksUpNothing()
        {
            // Starting at -1 makes the assertion of 0 prove the work item wrote the count.
            var param = new SpExec.WebDrive.Client.ThreadParams.BackupWebDriveFolderThreadParam(_folder, Path.Combine(_folder, "missing")) { NumberOfBackedUpDictations = -1 };

            RunWorkItem(WebDrive.WebDriveThreadFunctions.BackupWebDriveFolder, param);

            Assert.Contains("The backup target folder does not exist.", _shown);
            Assert.Equal(0, param.NumberOfBackedUpDictations);
        }

        [Fact]
        public void AttachWorkItem_PutsTheDocumentBesideTheDictationAndQueuesIt()
        {
            string audio = Path.Combine(_folder, "letter.dss");
            File.WriteAllText(audio, "audio");
            string document = Path.Combine(_folder, "typed.docx");
            File.WriteAllText(document, "the letter");
            var main = RegisterCloud(new DocumentMainController());

            RunWorkItem(WebDrive.WebDriveThreadFunctions.AttachDetachDocument,
                new SpExec.WebDrive.Client.ThreadParams.AttachDetachDocumentThreadParam(audio, document, null, SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.DocumentOperationType.Attach));

            // The document is copied beside the audio as the audio's name plus .docx. The XML
            // records that name, and the XML and then the document are queued.
            Assert.Equal("the letter", File.ReadAllText(audio + ".docx"));
            Assert.Equal("letter.dss.docx", SpExec.WebDrive.Client.WebDriveDictationProperty.CreateFromXml(audio + ".xml").MainDocumentFileName);
            Assert.Equal(new[] { "letter.dss.xml", "letter.dss.docx" }, main.Queued.Select(i => i.FileName).ToArray());
        }

        [Fact]
        public void CheckOutWorkItem_RefusedUploadStopsTheCheckOutAndShowsTheError()
        {
            string audio = Path.Combine(_folder, "letter.dss");
            File.WriteAllText(audio, "audio");
            RegisterCloud(new DocumentMainController { Upload = () => throw new InvalidOperationException("The dictation is checked out by another user.") });
            var param = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(audio, SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.CheckOut);

            RunWorkItem(WebDrive.WebDriveThreadFunctions.RecordOrTranscribeDictation, param);

            // An upload that throws must stop the check-out and show the exception's message.
            Assert.True(param.IsCheckOutStopped);
            Assert.Contains("The dictation is checked out by another user.", _shown);
        }

        /// <summary>
        /// The controller is registered under the base MainController type. The same object is
        /// returned typed as T so tests can read what it recorded.
        /// </summary>
        private T RegisterCloud<T>(T main) where T : SpExec.WebDrive.Client.Controllers.MainController
        {
            ObjectFactory.RegisterInstance<SpExec.WebDrive.Client.Controllers.MainController>(main);
            ObjectFactory.RegisterInstance(new SpExec.WebDrive.Client.Controllers.ConnectionManager());
            ObjectFactory.RegisterInstance<SpExec.WebDrive.Client.WebDriveUtility>(new LocalUtility());
            return main;
        }

        /// <summary>
        /// The progress form is left open while every other dialog is closed. Assertions follow at
        /// once, so Start is expected to finish the work item before returning.
        /// </summary>
        private void RunWorkItem(System.Threading.ParameterizedThreadStart threadFunction, SpExec.WebDrive.Client.ThreadParams.WebDriveThreadParamBase param)
        {
            _answer = form =>
            {
                if (form is Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms.TransparentProgress)
                    return false;
                form.Close();
                return true;
            };
            try
            {
                new WebDrive.WebDriveProcess().Start(threadFunction, param);
            }
            finally
            {
                // Unregistered in finally so a throwing work item does not leave the cloud
                // registered for the next call.
                UnregisterCloud();
            }
        }

        /// <summary>
        /// Also called from Dispose, covering tests that register the cloud without RunWorkItem.
        /// </summary>
        private static void UnregisterCloud()
        {
            ObjectFactory.UnregisterInstance(typeof(SpExec.WebDrive.Client.Controllers.MainController));
            ObjectFactory.UnregisterInstance(typeof(SpExec.WebDrive.Client.Controllers.ConnectionManager));
            ObjectFactory.UnregisterInstance(typeof(SpExec.WebDrive.Client.WebDriveUtility));
        }

        /// <summary>The cloud drive online: the dictation's files as its cache items, the upload queue and XML upload recorded.</summary>
        private class DocumentMainController : TestMainController
        {
            public List<SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash> Queued { get; } = new List<SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash>();

            /// <summary>
            /// No-op by default; tests count calls or throw from it.
            /// </summary>
            public Action Upload { get; set; } = () => { };

            /// <summary>
            /// Reads the file's bytes at once, so the file must exist; every item carries the same
            /// dictation id.
            /// </summary>
            private static SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash Item(string file) =>
                new SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash(Path.GetFileName(file), "", Guid.Empty, 0, File.ReadAllBytes(file), DictationId);

            private static readonly Guid DictationId = new Guid("00000000-0000-0000-0000-0000000000d1");

            /// <summary>
            /// Writes an empty dataset XML if none exists, then returns only that XML item.
            /// </summary>
            public override SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash[] CreateCacheItemsOfDictation(string dictationFilePath, SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase webDriveViewBase, SpExec.WebDrive.Client.Controllers.RecalculateHashFileTypes recalculateHashFileTypes)
            {
                if (!File.Exists(dictationFilePath + ".xml"))
                    File.WriteAllText(dictationFilePath + ".xml", "<NewDataSet />");
                return new[] { Item(dictationFilePath + ".xml") };
            }

            public override SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash GetCacheItemOfAttachedDocumentFromXMLFile(string dictationFilePath, SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase webDriveViewBase)
            {
                string name = webDriveViewBase.CreateWebDriveDictationFromXml(dictationFilePath + ".xml").MainDocumentFileName;
                // An empty main document name means no document is attached, so null is returned.
                return name == "" ? null : Item(Path.Combine(Path.GetDirectoryName(dictationFilePath), name));
            }

            public override void AddDictationToUploadQueue(SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash[] dictationCacheItems, string accountName, SpExec.WebDrive.LocalCache.Model.UploadPriority priority, bool setNewlyArrivedFlag, bool isBackgroundProcessed)
            {
                // Records every item queued, in order, for the tests to inspect.
                Queued.AddRange(dictationCacheItems);
            }

            public List<string> QueuedWithNewName { get; } = new List<string>();

            public override void AddDictationToUploadQueueWithNewName(Guid sourceDictationId, string accountName, SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash[] dictationCacheItems, SpExec.WebDrive.LocalCache.Model.UploadPriority priority)
            {
                // Only the file names of items queued under a new name are kept.
                QueuedWithNewName.AddRange(dictationCacheItems.Select(i => i.FileName));
            }

            public override void UploadModifiedXML(SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash[] dictationCacheItems, SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase commonWebDriveView, bool needToSaveWork)
            {
                // Each XML upload calls Upload, which is how tests count check-outs or make them
                // fail.
                Upload();
            }
        }

        /// <summary>Dictations already where the cloud drive keeps them locally.</summary>
        private class LocalUtility : SpExec.WebDrive.Client.WebDriveUtility
        {
            /// <summary>
            /// Both overrides return the given path unchanged, so work items treat the local file
            /// as present and fetch nothing.
            /// </summary>
            public override string GetProperlyCasedDictationFilePath(string dictationFilePath, SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash[] dictationCacheItems, SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase webDriveViewBase) => dictationFilePath;

            public override string ObtainMissingDictationFiles(string dictationFilePath, SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase webDriveViewBase, bool forceUpdate, SpExec.WebDrive.Client.GetWebDriveFileTypes fileTypes) => dictationFilePath;
        }

        /// <summary>Records what is handed to the desktop (mails).</summary>
        private class MailRecorder : ProcessHelper
        {
            public List<string> Started { get; } = new List<string>();

            /// <summary>
            /// Records the file or URL instead of starting a process.
            /// </summary>
            public override void Start(string fileOrUrl) => Started.Add(fileOrUrl);
        }
    }
}
