/*
 * Builds a WinForms wizard of stacked panels for the single connected SpeechMike, and writes the
 * user's choices back to that device. GetDeviceInfo stores the found device in
 * m_connectedDeviceInfo. Its LFH number then picks the model, the button rows from the embedded
 * DeviceConfiguration.config, and which settings appear. LoadWizard must run first: it fills
 * m_pages, m_pageTitles and the three control dictionaries that the page navigation and
 * UploadDeviceSettings later read. UploadDeviceSettings reads the controls back under the same
 * setting names AddSettingsPage registered, so the model checks in both methods must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpeechExec.Core.WinAPI;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>
    /// Wizard that configures the one connected SpeechMike: the event of each button, the device
    /// settings, then one upload. It also answers which SpeechMike is connected and what model it is.
    /// </summary>
    public class SpeechMikeWizard : UserControl, IWizardControl
    {
        /// <summary>LFH numbers of the wireless SpeechMike Air models.</summary>
        private static readonly int[] AirLFHNumbers = { 3000 };
        /// <summary>LFH numbers of the SpeechMike 3 models.</summary>
        private static readonly int[] SpeechMike3LFHNumbers = { 5272 };
        /// <summary>LFH numbers of the SpeechMike Premium models.</summary>
        private static readonly int[] PremiumLFHNumbers = { 3500, 3510, 3520, 3600, 3610 };

        /// <summary>
        /// Must equal the manifest name of the embedded config; otherwise GetManifestResourceStream
        /// returns null and KnownDevices has no stream to read.
        /// </summary>
        private const string ConfigResourceName = "Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.DeviceConfiguration.config";

        /// <summary>
        /// Shared by every wizard instance; stays null until KnownDevices first loads the config.
        /// </summary>
        private static DeviceConfigDS m_knownDevices;

        private readonly ComponentResourceManager m_resources = new ComponentResourceManager(typeof(SpeechMikeWizard));
        /// <summary>
        /// m_pages and m_pageTitles are parallel lists: AddPage appends to both, so
        /// m_pageTitles[m_iCurrPage] is the title of the visible panel.
        /// </summary>
        private readonly List<Panel> m_pages = new List<Panel>();
        private readonly List<string> m_pageTitles = new List<string>();
        /// <summary>
        /// Both button dictionaries get the same keys in AddButtonPage, so UploadDeviceSettings can
        /// index m_buttonBarcode with every key of m_buttonEvents; a ButtonId listed twice
        /// overwrites its earlier entry.
        /// </summary>
        private readonly Dictionary<SpeechMikeButton, ComboBox> m_buttonEvents = new Dictionary<SpeechMikeButton, ComboBox>();
        private readonly Dictionary<SpeechMikeButton, CheckBox> m_buttonBarcode = new Dictionary<SpeechMikeButton, CheckBox>();
        /// <summary>
        /// Keyed by setting name such as "Trackball"; Checked, Selected and Minutes cast the
        /// control back, and a name that was never added throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, Control> m_settings = new Dictionary<string, Control>();
        /// <summary>
        /// Reset to null at the start of every GetDeviceInfo call; also kept when the result is
        /// UnknownLFHNumber.
        /// </summary>
        private SpeechMikeDeviceInfo m_connectedDeviceInfo;
        /// <summary>
        /// Index of the visible panel; 0 before LoadWizard, when IsFirstPage and IsLastPage are
        /// both true.
        /// </summary>
        private int m_iCurrPage;

        /// <summary>
        /// Creates the wizard. The pages are built by LoadWizard, once the device is known.
        /// </summary>
        public SpeechMikeWizard()
        {
            Trace.LogEnter("SpeechMikeWizard", "SpeechMikeWizard");
            BackColor = Color.White;
        }

        #region -- device --

        /// <summary>
        /// The info of the connected SpeechMike found by GetDeviceInfo, or null.
        /// </summary>
        public SpeechMikeDeviceInfo ConnectedDeviceInfo
        {
            get { return m_connectedDeviceInfo; }
        }

        /// <summary>
        /// The LFH number of the connected SpeechMike, -1 when none was found.
        /// </summary>
        public int ConnectedDeviceLFHNumber
        {
            // No model list contains -1, so IsAirDevice, IsSpeechMike3Device and
            // IsSpeechMikePremiumDevice are all false without a device.
            get { return m_connectedDeviceInfo == null ? -1 : m_connectedDeviceInfo.LFHNumber; }
        }

        /// <summary>True when the connected SpeechMike is a wireless SpeechMike Air.</summary>
        public bool IsAirDevice
        {
            get { return AirLFHNumbers.Contains(ConnectedDeviceLFHNumber); }
        }

        /// <summary>True when the connected SpeechMike is a SpeechMike 3.</summary>
        public bool IsSpeechMike3Device
        {
            get { return SpeechMike3LFHNumbers.Contains(ConnectedDeviceLFHNumber); }
        }

        /// <summary>True when the connected SpeechMike is a SpeechMike Premium.</summary>
        public bool IsSpeechMikePremiumDevice
        {
            get { return PremiumLFHNumbers.Contains(ConnectedDeviceLFHNumber); }
        }

        /// <summary>
        /// True when the LFH number is a SpeechMike model the wizard knows (one with defaults in
        /// DeviceConfiguration.config).
        /// </summary>
        public bool IsSpeechMikeDevice(int lfhNumber)
        {
            // FindByLFH returns null when no Device row has that LFH; the first call loads the
            // config through KnownDevices.
            return KnownDevices.Device.FindByLFH(lfhNumber) != null;
        }

        /// <summary>
        /// The model name of the LFH number; "SpeechMike" for a model the wizard does not know.
        /// </summary>
        public string GetSpeechMikeDeviceName(int lfhNumber)
        {
            DeviceConfigDS.DeviceRow device = KnownDevices.Device.FindByLFH(lfhNumber);
            return device == null ? "SpeechMike" : device.Name;
        }

        /// <summary>
        /// Finds the one connected SpeechMike: NoDeviceConnected, TooManyDevicesConnected,
        /// UnknownLFHNumber (a SpeechMike of a model the wizard does not know; its info is kept)
        /// or Success.
        /// </summary>
        public enDevConfWizResult GetDeviceInfo()
        {
            Trace.LogEnter("SpeechMikeWizard", "GetDeviceInfo");
            m_connectedDeviceInfo = null;
            // Only SpeechMikes are counted here, so one SpeechMike plus a foot control passes, but
            // two SpeechMikes give TooManyDevicesConnected.
            int numberOfSpeechMikes = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE);
            if (numberOfSpeechMikes == 0)
            {
                return enDevConfWizResult.NoDeviceConnected;
            }
            if (numberOfSpeechMikes > 1)
            {
                return enDevConfWizResult.TooManyDevicesConnected;
            }

            // The device index runs over all connected devices, foot controls included.
            int numberOfDevices = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_ALL);
            // Example: a foot control at index 0 and the SpeechMike at index 1; index 0 is skipped
            // and the loop returns at index 1.
            for (int index = 0; index < numberOfDevices; index++)
            {
                SpeechMikeDeviceInfo info = SpeechMikeManager.I.GetDeviceInfo(index);
                if (info != null && info.DeviceType == SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE)
                {
                    m_connectedDeviceInfo = info;
                    // For UnknownLFHNumber the info stays stored, so ConnectedDeviceLFHNumber
                    // still reports the number, but LoadWizard stops because the result is not
                    // Success.
                    return IsSpeechMikeDevice(info.LFHNumber) ? enDevConfWizResult.Success : enDevConfWizResult.UnknownLFHNumber;
                }
            }
            // Reached when no index gives non-null SpeechMike info, even though the count above
            // was one.
            return enDevConfWizResult.NoDeviceConnected;
        }

        /// <summary>
        /// GetDeviceInfo, with an error box for every result but Success.
        /// </summary>
        public enDevConfWizResult GetDeviceInfoShowErrors()
        {
            enDevConfWizResult result = GetDeviceInfo();
            switch (result)
            {
                case enDevConfWizResult.Success:
                    break;
                case enDevConfWizResult.NoDeviceConnected:
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_NO_RETRY,
                        DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case enDevConfWizResult.TooManyDevicesConnected:
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES,
                        DevConfWizResources.ERR_MESSAGE_TITLE_TOO_MUCH_DEVICES, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                // Covers UnknownLFHNumber and every other result without its own case.
                default:
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION,
                        DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The models, buttons and defaults of DeviceConfiguration.config, read once.
        /// </summary>
        private static DeviceConfigDS KnownDevices
        {
            get
            {
                // Loads once per process; later calls return the cached DataSet.
                if (m_knownDevices == null)
                {
                    DeviceConfigDS devices = new DeviceConfigDS();
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ConfigResourceName))
                    {
                        // IgnoreSchema skips any inline schema and fills the typed tables of
                        // DeviceConfigDS; data that fits none of them is dropped.
                        devices.ReadXml(stream, XmlReadMode.IgnoreSchema);
                    }
                    m_knownDevices = devices;
                }
                return m_knownDevices;
            }
        }

        private static bool IsRunningInTerminalServices
        {
            get { return ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices; }
        }

        #endregion

        #region -- interface IWizardControl --

        public bool IsFirstPage
        {
            get { return m_iCurrPage <= 0; }
        }

        public bool IsLastPage
        {
            // With no pages Count - 1 is -1, so this is true; after LoadWizard the four pages give
            // a last index of 3.
            get { return m_iCurrPage >= m_pages.Count - 1; }
        }

        public bool IsMandatorySelectionPage
        {
            get { return false; }
        }

        /// <summary>
        /// The title of the first page: the connected model and its LFH number.
        /// </summary>
        public string FirstPage
        {
            get { return m_pageTitles.Count == 0 ? "" : m_pageTitles[0]; }
        }

        /// <summary>
        /// Finds the SpeechMike (errors are shown) and builds the pages from its current button
        /// events and settings.
        /// </summary>
        public bool LoadWizard()
        {
            Trace.LogEnter("SpeechMikeWizard", "LoadWizard");
            try
            {
                // The error boxes were already shown by GetDeviceInfoShowErrors, so this only
                // returns false.
                if (GetDeviceInfoShowErrors() != enDevConfWizResult.Success)
                {
                    return false;
                }
                // The current configuration is read before any page exists; it fills the settings
                // page, and a null result returns before any page is added.
                SpeechMikeDeviceConfiguration configuration = SpeechMikeManager.I.GetDeviceConfiguration(m_connectedDeviceInfo.InstanceID);
                if (configuration == null)
                {
                    return false;
                }

                // Layout is suspended while the four panels and their controls are added, and
                // resumed once at the end.
                SuspendLayout();
                // Pages are added in order welcome, buttons, settings, completed (indexes 0 to 3);
                // the title looks like "<model name> (LFH3500)".
                AddPage(GetSpeechMikeDeviceName(ConnectedDeviceLFHNumber) + " (LFH" + ConnectedDeviceLFHNumber + ")",
                    ResText("lblWelcome.Text"));
                AddButtonPage();
                AddSettingsPage(configuration);
                AddPage(ResText("tpCompleted.Text"), ResText("lblCompleted.Text"));
                // All panels are docked Fill in the same area; showing index 0 hides the other
                // three.
                ShowPage(0);
                ResumeLayout(true);
                return true;
            }
            catch (Exception ex)
            {
                // Catches failures from device calls and page building, for example an Enum.Parse
                // of an unknown ButtonId in AddButtonPage.
                MessageBox.Show(ex.Message, DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public string ShowNextPage()
        {
            if (!IsLastPage)
            {
                ShowPage(m_iCurrPage + 1);
            }
            // Needs LoadWizard to have run, since an empty title list makes this index throw; on
            // the last page the index is unchanged and the same title comes back.
            return m_pageTitles[m_iCurrPage];
        }

        public string ShowPreviousPage()
        {
            if (!IsFirstPage)
            {
                ShowPage(m_iCurrPage - 1);
            }
            return m_pageTitles[m_iCurrPage];
        }

        /// <summary>
        /// Finds the SpeechMike again, then writes the button events (not under terminal
        /// services, where the buttons can't be changed) and the settings, and uploads them.
        /// </summary>
        public enDevConfWizResult UploadDeviceSettings()
        {
            Trace.LogEnter("SpeechMikeWizard", "UploadDeviceSettings");
            // Looks the device up again, so the instance ID used below comes from the current
            // connection.
            enDevConfWizResult result = GetDeviceInfoShowErrors();
            if (result != enDevConfWizResult.Success)
            {
                // Every other failure, UnknownLFHNumber included, is reported as Error after its
                // message box.
                return result == enDevConfWizResult.WirelessOutOfRange ? result : enDevConfWizResult.Error;
            }
            int instanceID = m_connectedDeviceInfo.InstanceID;

            // Button writes are skipped under terminal services, matching the disabled table in
            // AddButtonPage.
            if (!IsRunningInTerminalServices)
            {
                foreach (KeyValuePair<SpeechMikeButton, ComboBox> button in m_buttonEvents)
                {
                    // The combo items are boxed SpeechMikeConfigurationEvent values from
                    // Enum.GetValues, so the selected item casts straight back.
                    SpeechMikeManager.I.SetButtonEvent(instanceID, button.Key, (SpeechMikeConfigurationEvent)button.Value.SelectedItem);
                    SpeechMikeManager.I.EnableBarcodeTriggerForButton(instanceID, button.Key, m_buttonBarcode[button.Key].Checked);
                }
            }

            // A fresh configuration is read after the button writes; the settings are copied onto
            // it and sent in one upload.
            SpeechMikeDeviceConfiguration deviceCfg = SpeechMikeManager.I.GetDeviceConfiguration(instanceID);
            if (deviceCfg == null)
            {
                return enDevConfWizResult.Error;
            }
            deviceCfg.ScrollWheel = Checked("ScrollWheel");
            deviceCfg.ScrollWheelVolume = Checked("ScrollWheelVolume");
            deviceCfg.Trackball = Checked("Trackball");
            deviceCfg.SwitchClicks = Checked("SwitchClicks");
            // The check box shows standard power, so a checked box means LowPowerMode false.
            deviceCfg.LowPowerMode = !Checked("StandardPowerMode");
            deviceCfg.Lock = Checked("Lock");
            // Selected turns the boxed enum into its int value, and the cast restores the enum.
            deviceCfg.TrackballSpeed = (SpeechMikeTrackballSpeed)Selected("TrackballSpeed");
            deviceCfg.BarcodeMode = (SpeechMikeBarcodeMode)Selected("BarcodeMode");
            // These model checks mirror AddSettingsPage; a mismatch would look up a name never
            // added to m_settings. Example: a Premium gets PickAndDrop, DynamicTrackball and
            // MotionControl, but no Air-only settings.
            if (IsAirDevice || IsSpeechMike3Device || IsSpeechMikePremiumDevice)
            {
                deviceCfg.PickAndDrop = (int)((NumericUpDown)m_settings["PickAndDrop"]).Value;
            }
            if (IsAirDevice || IsSpeechMikePremiumDevice)
            {
                deviceCfg.DynamicTrackball = Checked("DynamicTrackball");
            }
            if (IsAirDevice)
            {
                deviceCfg.Haptical = Checked("Haptical");
                deviceCfg.AcousticalWarning = Checked("AcousticalWarning");
                // Minutes maps the first entry to 0 and parses the other entries as whole minutes.
                deviceCfg.SleepModeTime = Minutes("SleepModeTime");
                deviceCfg.SwitchOffTime = Minutes("SwitchOffTime");
                deviceCfg.OORDisconnectTimeoutSec = (int)((NumericUpDown)m_settings["OORDisconnectTimeoutSec"]).Value;
            }
            if (IsSpeechMikePremiumDevice && !IsRunningInTerminalServices)
            {
                deviceCfg.MotionControl = (SpeechMikeMotionControl)Selected("MotionControl");
            }
            deviceCfg.UploadConfiguration();
            return enDevConfWizResult.Success;
        }

        #endregion

        #region -- pages --

        private string ResText(string key)
        {
            // Falls back to the key itself, so a missing resource shows text such as
            // "chkHaptical.Text" instead of null.
            return m_resources.GetString(key) ?? key;
        }

        private Panel AddPage(string title, string text)
        {
            Panel page = new Panel();
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            page.AutoScroll = true;
            // The button and settings pages pass null and get no label.
            if (text != null)
            {
                ExecUltraLabelCommonStyle label = new ExecUltraLabelCommonStyle();
                label.Text = text;
                label.Dock = DockStyle.Top;
                label.Height = 60;
                label.Padding = new Padding(10, 10, 10, 0);
                page.Controls.Add(label);
            }
            m_pages.Add(page);
            m_pageTitles.Add(title);
            Controls.Add(page);
            return page;
        }

        private void ShowPage(int index)
        {
            // Only the panel at index stays visible; callers keep the index in range through
            // IsFirstPage and IsLastPage.
            for (int i = 0; i < m_pages.Count; i++)
            {
                m_pages[i].Visible = i == index;
            }
            m_iCurrPage = index;
        }

        /// <summary>
        /// One row per button of the model: its event and whether it triggers the barcode scanner.
        /// Under terminal services the rows are shown but can't be changed.
        /// </summary>
        private void AddButtonPage()
        {
            Panel page = AddPage(ResText("tpButtons.Text"), null);
            // Three columns per row: button name, event combo, barcode check box; the controls are
            // added in that order so each button fills one row.
            TableLayoutPanel table = NewTable(3);
            // Under terminal services the table is disabled, not hidden, so the current values
            // stay readable.
            table.Enabled = !IsRunningInTerminalServices;
            int instanceID = m_connectedDeviceInfo.InstanceID;
            // LoadWizard reaches this only after Success, so this row exists for the connected
            // LFH.
            DeviceConfigDS.DeviceRow device = KnownDevices.Device.FindByLFH(ConnectedDeviceLFHNumber);
            // Rows are shown by ListPosition; positions 2 and 1 are shown as 1, then 2.
            foreach (DeviceConfigDS.DeviceButtonRow row in device.GetDeviceButtonRows().OrderBy(r => r.ListPosition))
            {
                // ButtonId must match a SpeechMikeButton member name; Enum.Parse throws otherwise,
                // and LoadWizard catches it.
                SpeechMikeButton button = (SpeechMikeButton)Enum.Parse(typeof(SpeechMikeButton), row.ButtonId);
                // Offers every event and preselects the button's current one; NewCombo falls back
                // to the first entry if it is not in the list.
                ComboBox events = NewCombo(Enum.GetValues(typeof(SpeechMikeConfigurationEvent)).Cast<object>(),
                    SpeechMikeManager.I.GetButtonEvent(instanceID, button));
                CheckBox barcode = new CheckBox();
                barcode.Text = ResText("chkBarcodeTrigger.Text");
                barcode.AutoSize = true;
                barcode.Checked = SpeechMikeManager.I.IsBarcodeTriggerEnabledForButton(instanceID, button);
                table.Controls.Add(NewLabel(row.ButtonName));
                table.Controls.Add(events);
                table.Controls.Add(barcode);
                m_buttonEvents[button] = events;
                m_buttonBarcode[button] = barcode;
            }
            page.Controls.Add(table);
        }

        /// <summary>
        /// The settings the model has, filled with the device's current values.
        /// </summary>
        private void AddSettingsPage(SpeechMikeDeviceConfiguration cfg)
        {
            Panel page = AddPage(ResText("tpSettings.Text"), null);
            // Two columns: check boxes span both, and each other setting is a label followed by
            // its input.
            TableLayoutPanel table = NewTable(2);
            AddCheck(table, "ScrollWheel", cfg.ScrollWheel);
            AddCheck(table, "ScrollWheelVolume", cfg.ScrollWheelVolume);
            AddCheck(table, "Trackball", cfg.Trackball);
            AddCheck(table, "SwitchClicks", cfg.SwitchClicks);
            AddCheck(table, "StandardPowerMode", !cfg.LowPowerMode);
            AddCheck(table, "Lock", cfg.Lock);
            AddSetting(table, "TrackballSpeed", NewCombo(Enum.GetValues(typeof(SpeechMikeTrackballSpeed)).Cast<object>(), cfg.TrackballSpeed));
            AddSetting(table, "BarcodeMode", NewCombo(Enum.GetValues(typeof(SpeechMikeBarcodeMode)).Cast<object>(), cfg.BarcodeMode));
            if (IsAirDevice || IsSpeechMike3Device || IsSpeechMikePremiumDevice)
            {
                // NewNumber limits this to 0 to 10; a device value of 12 is shown, and uploaded,
                // as 10.
                AddSetting(table, "PickAndDrop", NewNumber(cfg.PickAndDrop, 10));
            }
            if (IsAirDevice || IsSpeechMikePremiumDevice)
            {
                AddCheck(table, "DynamicTrackball", cfg.DynamicTrackball);
            }
            if (IsAirDevice)
            {
                AddCheck(table, "Haptical", cfg.Haptical);
                AddCheck(table, "AcousticalWarning", cfg.AcousticalWarning);
                // MinutesText gives null for 0 minutes, so NewCombo picks the first entry; any
                // other value is selected only if its text, such as "30", is an entry of the list.
                AddSetting(table, "SleepModeTime", NewCombo(Properties.Resources.SleepModeValues.Split(';'), MinutesText(cfg.SleepModeTime)));
                AddSetting(table, "SwitchOffTime", NewCombo(Properties.Resources.PowerOffModeValues.Split(';'), MinutesText(cfg.SwitchOffTime)));
                // Limited to 0 to 600 seconds by NewNumber.
                AddSetting(table, "OORDisconnectTimeoutSec", NewNumber(cfg.OORDisconnectTimeoutSec, 600));
            }
            // The same condition guards the upload of MotionControl.
            if (IsSpeechMikePremiumDevice && !IsRunningInTerminalServices)
            {
                AddSetting(table, "MotionControl", NewCombo(Enum.GetValues(typeof(SpeechMikeMotionControl)).Cast<object>(), cfg.MotionControl));
            }
            page.Controls.Add(table);
        }

        private static TableLayoutPanel NewTable(int columns)
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = columns;
            table.AutoSize = true;
            table.Dock = DockStyle.Top;
            table.Padding = new Padding(10);
            return table;
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
            return label;
        }

        /// <summary>
        /// SelectedItem matches by Equals, so a boxed enum value finds its boxed item; with no
        /// match SelectedIndex stays -1 and the first item is chosen, while an empty list leaves
        /// SelectedItem null.
        /// </summary>
        private static ComboBox NewCombo(IEnumerable<object> items, object selected)
        {
            ExecComboBoxCommonStyle combo = new ExecComboBoxCommonStyle();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Width = 160;
            combo.Items.AddRange(items.ToArray());
            combo.SelectedItem = selected;
            if (combo.SelectedIndex < 0 && combo.Items.Count > 0)
            {
                combo.SelectedIndex = 0;
            }
            return combo;
        }

        private static NumericUpDown NewNumber(int value, int maximum)
        {
            NumericUpDown number = new NumericUpDown();
            // Maximum is set before Value, and the value is clamped, because NumericUpDown throws
            // for a Value outside Minimum (0 by default) to Maximum. Example with maximum 600: -5
            // becomes 0 and 700 becomes 600.
            number.Maximum = maximum;
            number.Value = Math.Max(0, Math.Min(maximum, value));
            return number;
        }

        private void AddCheck(TableLayoutPanel table, string name, bool value)
        {
            CheckBox check = new CheckBox();
            // The resource key is built from the name, such as "chkTrackball.Text"; the same name
            // keys m_settings.
            check.Text = ResText("chk" + name + ".Text");
            check.AutoSize = true;
            check.Checked = value;
            check.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
            table.Controls.Add(check);
            table.SetColumnSpan(check, 2);
            m_settings[name] = check;
        }

        private void AddSetting(TableLayoutPanel table, string name, Control input)
        {
            // The label key is "lbl" plus the name, such as "lblTrackballSpeed.Text".
            table.Controls.Add(NewLabel(ResText("lbl" + name + ".Text")));
            table.Controls.Add(input);
            m_settings[name] = input;
        }

        private bool Checked(string name)
        {
            // Throws if the name was never added or was added with another kind of control.
            return ((CheckBox)m_settings[name]).Checked;
        }

        private int Selected(string name)
        {
            // Convert.ToInt32 on a boxed enum gives its underlying value.
            return Convert.ToInt32(((ComboBox)m_settings[name]).SelectedItem);
        }

        /// <summary>
        /// Minutes of a sleep / switch-off combo; its first entry ("Never") is 0.
        /// </summary>
        private int Minutes(string name)
        {
            ComboBox combo = (ComboBox)m_settings[name];
            // Index -1 or 0 gives 0; any other entry is parsed, so "30" gives 30, and text that is
            // not a number makes Int32.Parse throw.
            return combo.SelectedIndex <= 0 ? 0 : Int32.Parse((string)combo.SelectedItem);
        }

        private static object MinutesText(int minutes)
        {
            // Returns null for zero or less, so NewCombo falls back to the first entry; 30 gives
            // "30", which matches a list entry of the same text.
            return minutes <= 0 ? null : minutes.ToString();
        }

        #endregion
    }
}
