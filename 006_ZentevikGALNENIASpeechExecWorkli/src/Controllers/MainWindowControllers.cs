using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using DPMDevices;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The controller of the list shown in the main window's grid.
    /// </summary>
    public class MainGridController
    {
        /// <summary>The controller of the list shown now (null when none is).</summary>
        public static MainGridController ActiveController { get; set; }

        /// <summary>The grid of the list.</summary>
        public UltraGrid Grid { get; set; }
    }

    /// <summary>
    /// The dictation file list of the main window: the selected dictations and the functions that
    /// depend on the selected rows.
    /// </summary>
    public class FileListController : MainGridController
    {
        private static FileListController _instance;

        /// <summary>The file list of the program.</summary>
        public static FileListController Instance => _instance ?? (_instance = new FileListController());

        /// <summary>The files of the selected dictations.</summary>
        public string[] SelectedDictationFileSpecs { get; set; } = new string[0];

        /// <summary>The folder whose dictations the list shows (null when none is chosen).</summary>
        public string FolderPath { get; private set; }

        /// <summary>
        /// Lists the dictations of the folder in the grid (name and date of each audio file, or of
        /// its XML where only that came down from the cloud drive) and selects again the ones that
        /// were selected.
        /// </summary>
        public void ShowFolder(string folderPath)
        {
            Trace.LogEnter(nameof(FileListController), nameof(ShowFolder), "{0}", folderPath);
            FolderPath = folderPath;
            var table = new DataTable("Dictations");
            table.PrimaryKey = new[] { table.Columns.Add(FileSpecColumn) };
            table.Columns.Add("Name");
            table.Columns.Add("Date", typeof(DateTime));
            if (Directory.Exists(folderPath))
            {
                var utility = Core.ObjectFactory.GetInstance<SpExec.WebDrive.Client.WebDriveUtility>(false);
                foreach (string file in Directory.GetFiles(folderPath).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    string dictation = utility.GetAudioFileNameForDictation(file);
                    if (ExtensionConstants.MediaExtensions.Contains(Path.GetExtension(dictation).ToLowerInvariant()) && table.Rows.Find(dictation) == null)
                        table.Rows.Add(dictation, Path.GetFileName(dictation), File.GetLastWriteTime(File.Exists(dictation) ? dictation : file));
                }
            }
            string[] selected = SelectedDictationFileSpecs;
            Grid.DataSource = table;
            ColumnsCollection columns = Grid.DisplayLayout.Bands[0].Columns;
            columns[FileSpecColumn].Hidden = true;
            columns["Name"].Header.Caption = WLStrings.COLUMN_NAME;
            columns["Date"].Header.Caption = WLStrings.COLUMN_DATE;
            Grid.Selected.Rows.Clear();
            foreach (UltraGridRow row in Grid.Rows)
                row.Selected = selected.Contains((string)row.Cells[FileSpecColumn].Value);
            UpdateSelection();
        }

        /// <summary>Takes the selected rows as the selected dictations.</summary>
        public void UpdateSelection()
        {
            SelectedDictationFileSpecs = Grid.Selected.Rows.Cast<UltraGridRow>().Select(r => (string)r.Cells[FileSpecColumn].Value).ToArray();
            updateRowRelatedFunctionality();
        }

        private const string FileSpecColumn = "FileSpec";

        /// <summary>Raised when the functions of the selected rows are to be updated.</summary>
        public event Action RowRelatedFunctionalityUpdated;

        /// <summary>Updates the functions that depend on the selected rows.</summary>
        public void updateRowRelatedFunctionality()
        {
            Trace.LogEnter(nameof(FileListController), nameof(updateRowRelatedFunctionality));
            RowRelatedFunctionalityUpdated?.Invoke();
        }
    }

    /// <summary>
    /// The folder trees of the main window.
    /// </summary>
    public static class FolderTreeController
    {
        /// <summary>The tree in use.</summary>
        public static FolderTree SelectedTree { get; } = new FolderTree();
    }

    /// <summary>
    /// A folder tree and its selected folder.
    /// </summary>
    public class FolderTree
    {
        /// <summary>The selected folder's node (null when none is selected).</summary>
        public object SelectedFolderNode { get; set; }
    }

    /// <summary>
    /// The pocket memo: device connection, settings dialog, text for the about box.
    /// </summary>
    public class DPMController
    {
        private static DPMController _instance;

        /// <summary>The controller of the program.</summary>
        public static DPMController I => _instance ?? (_instance = new DPMController());

        private PocketMemoBus _bus;

        /// <summary>The pocket memo connection.</summary>
        public DpmDevice DPM { get; } = new DpmDevice();

        /// <summary>The pocket memo models a user can choose from, in list order.</summary>
        public EnumValueCollection DpmModels
        {
            get
            {
                var models = new EnumValueCollection();
                foreach (DpmDeviceType type in Enum.GetValues(typeof(DpmDeviceType)))
                {
                    if (type != DpmDeviceType.Unknown)
                        models.Add(new EnumValue((int)type, type.ToString(), type.ToString()));
                }
                return models;
            }
        }

        /// <summary>
        /// Watches the pocket memos plugged in (every <paramref name="intervalMs"/> milliseconds): a
        /// recorder plugged in makes the connection ready with its model and runs the automatic
        /// download, one pulled out disconnects.
        /// </summary>
        public void StartDeviceWatch(int intervalMs)
        {
            Trace.LogEnter(nameof(DPMController), nameof(StartDeviceWatch));
            StopDeviceWatch();
            _bus = new PocketMemoBus();
            _bus.Connected += device =>
            {
                ConnectedDevice = device;
                DpmDeviceType type;
                DPM.OnDeviceReady(device.Id, Enum.TryParse(device.Model, true, out type) ? type : DpmDeviceType.Unknown);
                FunctionalityHandlers.performDPMAutoDownload();
            };
            _bus.Disconnected += id =>
            {
                ConnectedDevice = null;
                DPM.OnDeviceDisconnected(id);
            };
            _bus.Start(intervalMs);
        }

        /// <summary>Looks at the pocket memos plugged in now.</summary>
        public void PollDevices()
        {
            _bus?.Poll();
        }

        /// <summary>Stops watching the pocket memos.</summary>
        public void StopDeviceWatch()
        {
            _bus?.Dispose();
            _bus = null;
        }

        /// <summary>
        /// Lets the user choose the model of the pocket memo (the connected one is chosen and
        /// locked); null when cancelled.
        /// </summary>
        public virtual DpmDeviceType? SelectDpmDeviceType(IWin32Window owner)
        {
            Trace.LogEnter(nameof(DPMController), nameof(SelectDpmDeviceType));
            using (var form = new FrmDPMDeviceList())
            {
                form.DataSource = DpmModels;
                if (form.ShowDialog(owner) != DialogResult.OK || form.SelectedItem == null)
                    return null;
                return (DpmDeviceType)((EnumValue)form.SelectedItem).Value.Id;
            }
        }

        /// <summary>The pocket memo text of the about box.</summary>
        public string DPMInfoForAboutBox => DPM.DpmDeviceType == DpmDeviceType.Unknown ? string.Empty : DPM.DpmDeviceType.ToString();

        /// <summary>The pocket memo plugged in (null when none is).</summary>
        public PocketMemo ConnectedDevice { get; private set; }

        /// <summary>
        /// Opens the pocket memo settings on the page; the wizard first lets the user confirm the
        /// model. Throws when no pocket memo is connected.
        /// </summary>
        public virtual void showSettingsDialog(bool showWizard, DPMAdvancedSettingsPage page)
        {
            Trace.LogEnter(nameof(DPMController), nameof(showSettingsDialog), "{0}, {1}", showWizard, page);
            PocketMemo device = ConnectedDevice;
            if (device == null)
                throw new InvalidOperationException("No pocket memo is connected.");
            if (showWizard && SelectDpmDeviceType(FormManager.I.WLMain) == null)
                return;
            using (var settings = new FrmDPMSettings(device, DPMAutoDownloadHelper.I, page))
                settings.ShowDialog(FormManager.I.WLMain);
        }
    }

    /// <summary>
    /// Downloads from the pocket memo.
    /// </summary>
    public class DPMAutoDownloadHelper
    {
        private static DPMAutoDownloadHelper _instance;

        /// <summary>The helper of the program.</summary>
        public static DPMAutoDownloadHelper I => _instance ?? (_instance = new DPMAutoDownloadHelper());

        /// <summary>The folder the recordings are downloaded to.</summary>
        public string DownloadFolder { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Zentevik Speech", "Download");

        /// <summary>The automatic download (when a recorder asks for it) is on.</summary>
        public bool AutoDownloadEnabled { get; set; } = true;

        /// <summary>The recordings removed from the recorder after their download.</summary>
        public bool DeleteAfterDownload { get; set; }

        /// <summary>The files written by the last download.</summary>
        public string[] LastDownloadedFiles { get; private set; } = new string[0];

        /// <summary>Downloads all dictations now.</summary>
        public virtual void performDPMManualDownload()
        {
            performDPMAutoDownload(enDPMDownloadType.Manual);
        }

        /// <summary>
        /// Downloads the recordings of the connected pocket memo that the download folder does not
        /// hold yet (from the recorder: only when the automatic download is on).
        /// </summary>
        public virtual void performDPMAutoDownload(enDPMDownloadType type)
        {
            Trace.LogEnter(nameof(DPMAutoDownloadHelper), nameof(performDPMAutoDownload), "{0}", type);
            PocketMemo device = DPMController.I.ConnectedDevice;
            if (DPMController.I.DPM.DpmDeviceType == DpmDeviceType.Unknown || device == null)
                throw new InvalidOperationException("No pocket memo is connected.");
            if (type == enDPMDownloadType.FromDPM && !AutoDownloadEnabled)
                return;
            System.IO.Directory.CreateDirectory(DownloadFolder);
            var written = new List<string>();
            foreach (string recording in device.Recordings())
            {
                string target = System.IO.Path.Combine(DownloadFolder, System.IO.Path.GetFileName(recording));
                if (!System.IO.File.Exists(target))
                {
                    System.IO.File.Copy(recording, target);
                    written.Add(target);
                }
                if (DeleteAfterDownload)
                    System.IO.File.Delete(recording);
            }
            LastDownloadedFiles = written.ToArray();
        }
    }

    /// <summary>
    /// Playback and recording of the worklist: the dictation engine and its enterprise licensing.
    /// </summary>
    public class PlayRecController
    {
        private static PlayRecController _instance;

        /// <summary>The controller of the program.</summary>
        public static PlayRecController I => _instance ?? (_instance = new PlayRecController());

        /// <summary>The dictation engine.</summary>
        public DictationEngine Dictation { get; } = new DictationEngine();
    }

    /// <summary>
    /// The dictation engine as far as licensing goes.
    /// </summary>
    public class DictationEngine
    {
        /// <summary>The enterprise (smart-key) licensing.</summary>
        public object EnterpriseLicensing { get; } = new LicenseController();
    }

    /// <summary>
    /// The delivery plug-ins (e-mail, FTP, ...) and their self test.
    /// </summary>
    public class DeliveryController
    {
        private static DeliveryController _instance;

        /// <summary>The controller of the program.</summary>
        public static DeliveryController I => _instance ?? (_instance = new DeliveryController());

        /// <summary>
        /// Adds one log item per delivery plug-in test to the list: the e-mail delivery, whose mails
        /// go to the desktop's mail program (found or not).
        /// </summary>
        public virtual void TestPlugins(ArrayList results)
        {
            Trace.LogEnter(nameof(DeliveryController), nameof(TestPlugins));
            string mailProgram = new MailManager().FindMailProgram();
            results.Add(new LogItem
            {
                ItemName = WLStrings.DELIVERY_SIMPLE_MAPI,
                Result = mailProgram != null ? string.Format(WLStrings.DELIVERY_MAIL_PROGRAM_FOUND, mailProgram) : WLStrings.DELIVERY_MAIL_PROGRAM_NOT_FOUND
            });
        }
    }

    /// <summary>
    /// The site licence of the program (text for the about box).
    /// </summary>
    public class SiteLicHelper
    {
        private static SiteLicHelper _instance;

        /// <summary>The helper of the program.</summary>
        public static SiteLicHelper I => _instance ?? (_instance = new SiteLicHelper());

        /// <summary>The site licence text (empty without one).</summary>
        public string SiteLicInfo => string.Empty;

        /// <summary>The days the site licence still works offline (empty without one).</summary>
        public string RemainingOfflineDayText => string.Empty;
    }

    /// <summary>
    /// The connected SpeechMike (text for the about box).
    /// </summary>
    public class SpeechMike2ConfigHelper
    {
        private static SpeechMike2ConfigHelper _instance;

        /// <summary>The helper of the program.</summary>
        public static SpeechMike2ConfigHelper I => _instance ?? (_instance = new SpeechMike2ConfigHelper());

        /// <summary>The connected SpeechMike's model, firmware and serial number (empty when none is connected).</summary>
        public string ConnectedSpeechMikeInfo
        {
            get
            {
                DeviceInfo info;
                new DCWizard().GetDeviceInfo(out info);
                return info.DeviceName == null ? string.Empty : string.Format(WLStrings.TEXT_DEVICE_INFO, info.DeviceName, info.FirmwareVersion, info.SerialNumber);
            }
        }
    }

    /// <summary>
    /// The connected SpeechAir (text for the about box).
    /// </summary>
    public class SpeechAirController
    {
        private static SpeechAirController _instance;

        /// <summary>The controller of the program.</summary>
        public static SpeechAirController I => _instance ?? (_instance = new SpeechAirController());

        /// <summary>
        /// The connected SpeechAir's name, firmware and serial number as the device reported them
        /// (empty when none is connected).
        /// </summary>
        public string SpeechAirInfoForAboutBox
        {
            get
            {
                string file = SpeechAirDevice.SpeechAirDeviceStore.CurrentFile;
                if (string.IsNullOrEmpty(file))
                    return string.Empty;
                var device = new SpeechAirDevice.SpeechAirDeviceStore(file);
                string name, firmware, serial;
                if (!device.TryGetLastKnownValue("OS.DeviceName", out name))
                    return string.Empty;
                device.TryGetLastKnownValue("OS.Firmware", out firmware);
                device.TryGetLastKnownValue("OS.SerialNumber", out serial);
                return string.Format(WLStrings.TEXT_DEVICE_INFO, name, firmware, serial);
            }
        }
    }
}
