/*
 * Reads the pedal assignment of one connected foot control, shows it either as a preset style or
 * as per-pedal combo choices inside a tabbed wizard, and writes the user's choice back to the
 * device. LoadWizard drives startup: GetDeviceInfoShowErrors finds the device and stores its LFH
 * number in m_iCurrLFHNumber, InitControlStrings titles the first page, GetDeviceSettings decodes
 * the pedal events into a style and a checked radio, and SetTabs drops the page for the other
 * pedal count. LFH number 2330 selects the four-pedal page and code paths, and the other known
 * numbers select the three-pedal ones. The host steps through pages with ShowNextPage and
 * ShowPreviousPage, then calls UploadDeviceSettings, which detects the device again before
 * writing. Author or transcriptionist mode, read from SystemSettings.AppType, decides the combo
 * contents, the visible radios, the texts and the events each preset writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using SystemSettings = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    public partial class FootControlWizard : SettingsPanelBase, IWizardControl
    {
        /// <summary>
        /// GetDeviceInfo compares this vendor ID against devices whose LFH number is not in
        /// m_htFootControlDevices. A match stops the search with VECDeviceConnected.
        /// </summary>
        public const int VECVendorID = 0x5F3;
        /// <summary>
        /// All start at -1 until GetDeviceInfo succeeds. m_iCurrLFHNumber then picks the three- or
        /// four-pedal path everywhere. m_iCurrTabIndex is the page position that ShowNextPage and
        /// ShowPreviousPage move and that IsFirstPage and IsLastPage test.
        /// </summary>
        int m_iDeviceID = -1, m_iCurrLFHNumber = -1, m_iFirmwareVersion = -1, m_iCurrTabIndex = 0;
        /// <summary>
        /// Holds the style decoded from the device by GetDeviceSettings and exposed through
        /// PedalStyle. Later radio changes do not update it.
        /// </summary>
        enFootControlPedalStyle m_pedalStyle;
        /// <summary>
        /// Maps each supported LFH number (an int key) to the display name used as the first tab's
        /// text. InitDeviceNames fills it in the constructor, and membership here is what makes a
        /// device count as a foot control.
        /// </summary>
        Hashtable m_htFootControlDevices = new Hashtable();
        /// <summary>
        /// Set only after SetHandsFreeMode reports a successful reset in
        /// btnResetHandsFreeMode_Click.
        /// </summary>
        bool deviceResetPerformed = false;

        #region -- events --

        /// <summary>
        /// Raised by both radio handlers before they update images or combo visibility, so a host
        /// sees every check change on either pedal page, including changes made by
        /// GetDeviceSettings while loading.
        /// </summary>
        public event EventHandler RadioButtonCheckedChanged;
        /// <summary>
        /// Invoked with false by btnResetHandsFreeMode_Click. A true return counts as a successful
        /// reset.
        /// </summary>
        public event Zentevik.GALNENIA.SpeechExec.Common.EventHandling.TemplatedDelegate<bool, bool> SetHandsFreeMode;
        public event Zentevik.GALNENIA.SpeechExec.Common.EventHandling.TemplatedEmptyDelegate<bool> GetHandsFreeMode;
        /// <summary>
        /// Raised after each upload and after a successful reset, so the host can rebuild its audio
        /// control around the new pedal events.
        /// </summary>
        public event VoidDelegate ReInitializeAudioControl;

        #endregion

        #region -- Construction --

        /// <summary>
        /// Builds the designer controls, fills the device name table, and binds every pedal combo
        /// to a list chosen by the application type. The combos must be filled here because
        /// GetDeviceSettings later selects items from them by casting DataSource back to
        /// List&lt;FootControlPedalItem&gt;.
        /// </summary>
        public FootControlWizard()
        {
            InitializeComponent();

            // Must run before LoadWizard, because GetDeviceInfo and InitControlStrings both look
            // up m_htFootControlDevices.
            InitDeviceNames();

            // Offers only Play and PlayStopToggle. getPLAYPedalSetting selects one of these with
            // Single, so the decode code passes it only those two values.
            this.cmbPlayPedalBehavior.DataSource = new List<FootControlPedalItem>
            {
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlay, DevConfWizResources.FCPlayPedalBehaviorPlay),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlayStopToggle, DevConfWizResources.FCPlayPedalBehaviorPlayStopToggle),
            };

            // In author mode the two transcriptionist-only four-pedal presets are hidden and the
            // author text is used for the hands-free radio.
            if (SystemSettings.AppType.I.IsAuthor)
            {
                radPedalTranscriptionHandsFreeMode.Text = DevConfWizResources.TEXT_HANDS_FREE_RECORDING_MODE;
                radPedalInternationalWithoutEOL.Visible = false;
                radPedalAdvanced2.Visible = false;
                // Each combo gets its own new list rather than sharing one instance. In WinForms,
                // combos bound to the same list in one binding context share a single current
                // position, so picking an event for one pedal would change them all.
                cmb3ButtonPedal1.DataSource = CreatePedalItemsForAuthor();
                cmb3ButtonPedal2.DataSource = CreatePedalItemsForAuthor();
                cmb3ButtonPedal3.DataSource = CreatePedalItemsForAuthor();
                cmbPedal1.DataSource = CreatePedalItemsForAuthor();
                cmbPedal2.DataSource = CreatePedalItemsForAuthor();
                cmbPedal3.DataSource = CreatePedalItemsForAuthor();
                cmbPedal4.DataSource = CreatePedalItemsForAuthor();
            }
            else
            {
                // The author-only three-pedal preset is hidden, and the custom radio moves up 24
                // pixels into the gap it leaves.
                radPedalNormalModeWORec.Visible = false;
                radPedalCustom3Button.Top -= 24;

                cmb3ButtonPedal1.DataSource = CreatePedalItemsForTranscriptionist();
                cmb3ButtonPedal2.DataSource = CreatePedalItemsForTranscriptionist();
                cmb3ButtonPedal3.DataSource = CreatePedalItemsForTranscriptionist();
                cmbPedal1.DataSource = CreatePedalItemsForTranscriptionist();
                cmbPedal2.DataSource = CreatePedalItemsForTranscriptionist();
                cmbPedal3.DataSource = CreatePedalItemsForTranscriptionist();
                cmbPedal4.DataSource = CreatePedalItemsForTranscriptionist();
            }
        }

        /// <summary>
        /// Gives the 12 events offered to authors. These are the transcriptionist list plus Record,
        /// Insert, Priority, Command and Trigger, with NoEvent last.
        /// </summary>
        List<FootControlPedalItem> CreatePedalItemsForAuthor()
        {
            return new List<FootControlPedalItem>
            {
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskStop, DevConfWizResources.FCPedalStop),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlay, DevConfWizResources.FCPedalPlay),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlayStopToggle, DevConfWizResources.FCPedalPlayStopToggle),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskForward, DevConfWizResources.FCPedalEOL),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskRewind, DevConfWizResources.FCPedalFastRewind),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskFastForward, DevConfWizResources.FCPedalFastForward),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskRecord, DevConfWizResources.FCPedalRecord),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskIns, DevConfWizResources.FCPedalInsert),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPriority, DevConfWizResources.FCPedalPriority),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskCommand, DevConfWizResources.FCPedalCommand),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskTrigger, DevConfWizResources.FCPedalTrigger),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.NoEvent, DevConfWizResources.FCPedalNoEvent)
            };
        }

        /// <summary>
        /// Gives the 7 events offered to transcriptionists. Because Record is not among them,
        /// selecting a device value of MaskRecord from this list with Single throws, which sends
        /// the decode methods to their fallback defaults.
        /// </summary>
        List<FootControlPedalItem> CreatePedalItemsForTranscriptionist()
        {
            return new List<FootControlPedalItem>
            {
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskStop, DevConfWizResources.FCPedalStop),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlay, DevConfWizResources.FCPedalPlay),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskPlayStopToggle, DevConfWizResources.FCPedalPlayStopToggle),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskForward, DevConfWizResources.FCPedalEOL),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskRewind, DevConfWizResources.FCPedalFastRewind),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.MaskFastForward, DevConfWizResources.FCPedalFastForward),
                new FootControlPedalItem(SpeechMikeControlDeviceEvent.NoEvent, DevConfWizResources.FCPedalNoEvent)
            };
        }

        #endregion

        #region -- interface IWizardControl --

        /// <summary>
        /// True at index 0 and also for any negative index, so ShowPreviousPage never decrements
        /// past the first tab.
        /// </summary>
        public bool IsFirstPage
        {
            get { return m_iCurrTabIndex <= 0; }
        }

        /// <summary>
        /// Uses the live tab count. After SetTabs removes one page, three tabs remain, so index 2
        /// is the last page.
        /// </summary>
        public bool IsLastPage
        {
            get { return m_iCurrTabIndex >= tcWizardPages.Tabs.Count - 1; }
        }

        /// <summary>
        /// True only when the welcome tab is active and none of the preset or custom radios shown
        /// for this device and application type is checked. The host can use it to block leaving
        /// the page without a style. Radios hidden in the current mode are not tested.
        /// </summary>
        public bool IsMandatorySelectionPage
        {
            get
            {
                if (m_iCurrLFHNumber != 2330)
                {
                    // Three-pedal device: the hands-free radio and the custom radio count for both
                    // modes. Authors also have the NormalModeWORec radio, which stays hidden for
                    // transcriptionists.
                    if (!radPedalTranscriptionHandsFreeMode.Checked && !radPedalCustom3Button.Checked && tcWizardPages.Tabs[m_iCurrTabIndex].Key == tpWelcome.Name)
                    {
                        if (SystemSettings.AppType.I.IsAuthor)
                        {
                            if (!radPedalNormalModeWORec.Checked)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Four-pedal device: Classic, International, Advanced and Custom count for
                    // both modes. Transcriptionists also have the two extra presets, which stay
                    // hidden for authors.
                    if (!radPedalClassic.Checked && !radPedalInternational.Checked && !radPedalAdvanced.Checked && !radPedalCustom4Button.Checked && tcWizardPages.Tabs[m_iCurrTabIndex].Key == tpWelcome.Name)
                    {
                        if (SystemSettings.AppType.I.IsAuthor)
                        {
                            return true;
                        }
                        else
                        {
                            if (!radPedalInternationalWithoutEOL.Checked && !radPedalAdvanced2.Checked)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// After LoadWizard this is the device name that InitControlStrings put on tab 0. For LFH
        /// number 2330 it is the FOOTCONTROL string followed by " 2330".
        /// </summary>
        public string FirstPage
        {
            get { return tcWizardPages.Tabs[0].Text; }
        }
        #endregion

        #region -- Derived from UserControlBase --

        /// <summary>
        /// Hands the wizard tab control to the base class, which works with the pages through this
        /// property.
        /// </summary>
        protected override Infragistics.Win.UltraWinTabControl.UltraTabControl TabCtrl
        {
            get { return tcWizardPages; }
        }
        #endregion

        #region -- Public interface --

        /// <summary>
        /// Reports the style decoded at load time. A style the user picks afterwards is not
        /// reflected here.
        /// </summary>
        public enFootControlPedalStyle PedalStyle
        {
            get { return m_pedalStyle; }
        }

        /// <summary>
        /// Runs the startup steps in an order each step depends on. The device must be found first,
        /// because the other three read m_iCurrLFHNumber. Any failed step returns false, and an
        /// exception is shown in a message box and also returns false. SetTabs sets a page field to
        /// null, so this should run once per instance.
        /// </summary>
        public bool LoadWizard()
        {
            try
            {
                // GetDeviceInfoShowErrors has already shown the reason to the user, so this only
                // stops the load.
                if (enDevConfWizResult.Success != GetDeviceInfoShowErrors())
                {
                    return false;
                }

                // Safe to index the table here because success guarantees that m_iCurrLFHNumber is
                // one of its keys.
                InitControlStrings();

                // Reads the pedal events from the device and checks the matching radio. Checking
                // the radio fires the CheckedChanged handlers, which set the pedal images and
                // combo visibility.
                if (enDevConfWizResult.Success != GetDeviceSettings())
                {
                    return false;
                }

                // Runs last, so that both pages exist while GetDeviceSettings fills controls on
                // either of them.
                SetTabs();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Advances one tab and returns its caption. On the last page it stays put and returns the
        /// active tab's caption. Example: with 3 tabs, index 0 moves to 1, then to 2, and further
        /// calls stay at 2.
        /// </summary>
        public string ShowNextPage()
        {
            if (IsLastPage)
            {
                return tcWizardPages.ActiveTab.Text;
            }

            // The index is incremented before indexing, so the field and the selected tab stay in
            // step.
            tcWizardPages.SelectedTab = tcWizardPages.Tabs[++m_iCurrTabIndex];

            return tcWizardPages.SelectedTab.Text;
        }

        /// <summary>
        /// Mirror of ShowNextPage: moves back one tab unless already on the first one, and returns
        /// the caption now shown.
        /// </summary>
        public string ShowPreviousPage()
        {
            if (IsFirstPage)
            {
                return tcWizardPages.ActiveTab.Text;
            }

            tcWizardPages.SelectedTab = tcWizardPages.Tabs[--m_iCurrTabIndex];

            return tcWizardPages.SelectedTab.Text;
        }
        #endregion

        #region -- private --

        /// <summary>
        /// Sets the device name on the first tab and the texts of the three shared four-pedal
        /// radios. The style resource numbers run in opposite directions: STYLE_1 goes to Advanced
        /// for authors but to Classic for transcriptionists.
        /// </summary>
        private void InitControlStrings()
        {
            // The Hashtable returns object, hence the cast. LoadWizard calls this only after a
            // successful lookup, so the key is present.
            tcWizardPages.Tabs[0].Text = (string)m_htFootControlDevices[m_iCurrLFHNumber];

            if (SystemSettings.AppType.I.IsAuthor)
            {
                radPedalAdvanced.Text = DevConfWizResources.TEXT_PEDAL_STYLE_1_AUTHOR;
                radPedalInternational.Text = DevConfWizResources.TEXT_PEDAL_STYLE_2_AUTHOR;
                radPedalClassic.Text = DevConfWizResources.TEXT_PEDAL_STYLE_3_AUTHOR;
            }
            else
            {
                radPedalClassic.Text = DevConfWizResources.TEXT_PEDAL_STYLE_1_TRANSCRIPTIONIST;
                radPedalInternational.Text = DevConfWizResources.TEXT_PEDAL_STYLE_2_TRANSCRIPTIONIST;
                radPedalAdvanced.Text = DevConfWizResources.TEXT_PEDAL_STYLE_3_TRANSCRIPTIONIST;
            }
        }

        /// <summary>
        /// Leaves only the style page that fits the detected pedal count. The removed page field is
        /// set to null afterwards, so a second call would dereference null when it reads that
        /// page's Name.
        /// </summary>
        private void SetTabs()
        {
            if (m_iCurrLFHNumber != 2330)
            {
                // Removes the four-pedal page, because LFH numbers 6212 and 6220 have three
                // pedals.
                tcWizardPages.Tabs.Remove(getUltraTabByName(tpPedalStyle4Button.Name));
                tpPedalStyle4Button = null;
            }
            else
            {
                tcWizardPages.Tabs.Remove(getUltraTabByName(tpPedalStyle3Button.Name));
                tpPedalStyle3Button = null;
            }
        }

        /// <summary>
        /// Both three-pedal LFH numbers share one caption naming the 2310 and 2320 models. 2330
        /// gets its own caption.
        /// </summary>
        private void InitDeviceNames()
        {
            m_htFootControlDevices.Add(6212, string.Format("{0} 2310, 2320", CommonStrings.FOOTCONTROL));
            m_htFootControlDevices.Add(6220, string.Format("{0} 2310, 2320", CommonStrings.FOOTCONTROL));
            m_htFootControlDevices.Add(2330, string.Format("{0} 2330", CommonStrings.FOOTCONTROL));
        }

        /// <summary>
        /// Classifies what is connected. It needs exactly one device of the foot control type. It
        /// then scans device indices until it finds an LFH number from the table and records the
        /// number, instance ID and firmware version. Returns NoDeviceConnected,
        /// TooManyDevicesConnected, Success, VECDeviceConnected or UnknownLFHNumber. Exceptions
        /// from the manager are rethrown unchanged.
        /// </summary>
        private enDevConfWizResult GetDeviceInfo()
        {
            try
            {
                // The count check comes before the scan, so two foot controls are reported as too
                // many even if the scan would find one of them.
                int iNumberOfFCs = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL);
                if (0 == iNumberOfFCs)
                {
                    return enDevConfWizResult.NoDeviceConnected;
                }
                else if (1 < iNumberOfFCs)
                {
                    return enDevConfWizResult.TooManyDevicesConnected;
                }

                int iNumberOfMicrophones = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_ALL);
                int iNumberOfSpeechMikes = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_SPEECHMIKE);

                SpeechMikeDeviceInfo deviceInfo = null;

                // The bound is the sum of two device counts plus one. For example, 3 devices of
                // type DEVICE_TYPE_ALL and 1 DEVICE_TYPE_SPEECHMIKE give indices 0 to 4. The first index whose
                // LFH number is in m_htFootControlDevices wins, and null infos are skipped.
                for (int iDev = 0; iDev < iNumberOfMicrophones + iNumberOfSpeechMikes + 1; iDev++)
                {
                    deviceInfo = SpeechMikeManager.I.GetDeviceInfo(iDev);
                    // A known LFH number wins immediately. Later indices are not examined.
                    if (null != deviceInfo && this.m_htFootControlDevices.Contains(deviceInfo.LFHNumber))
                    {
                        m_iCurrLFHNumber = deviceInfo.LFHNumber;
                        m_iDeviceID = deviceInfo.InstanceID;
                        // Convert.ToInt16 needs a value that fits a 16-bit integer. Anything
                        // larger or non-numeric throws, and the exception propagates out of this
                        // method.
                        m_iFirmwareVersion = Convert.ToInt16(deviceInfo.FirmwareVersion);
                        return enDevConfWizResult.Success;
                    }
                    else
                    {
                        // A device with an unknown LFH number but a matching vendor ID ends the
                        // scan at once, even if a later index holds a known foot control.
                        if (null != deviceInfo && deviceInfo.VendorID == VECVendorID)
                        {
                            return enDevConfWizResult.VECDeviceConnected;
                        }
                    }
                }

                // Reached when the scan found no known LFH number and no vendor match.
                return enDevConfWizResult.UnknownLFHNumber;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps GetDeviceInfo and shows one error box per failure kind, then returns the same
        /// result so callers can branch on it. UnknownLFHNumber and any other non-success value
        /// share the generic "no device information" message.
        /// </summary>
        public enDevConfWizResult GetDeviceInfoShowErrors()
        {
            enDevConfWizResult devInfoResult;

            try
            {
                devInfoResult = GetDeviceInfo();
            }
            catch
            {
                throw;
            }

            // Success shows nothing, so callers that see Success can continue without further
            // checks.
            if (devInfoResult != enDevConfWizResult.Success)
            {
                if (devInfoResult == enDevConfWizResult.NoDeviceConnected)
                {
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_FOOTCONTROL_NO_RETRY,
                        DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (devInfoResult == enDevConfWizResult.TooManyDevicesConnected)
                {
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES,
                        DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (devInfoResult == enDevConfWizResult.VECDeviceConnected)
                {
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_FOOTCONTROL,
                        DevConfWizResources.ERR_MESSAGE_TITLE_NO_FOOTCONTROL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION,
                        DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return devInfoResult;
        }

        /// <summary>
        /// Dispatches on the detected LFH number to the three- or four-pedal decoder and turns any
        /// non-success result into Error. It needs GetDeviceInfo to have set m_iCurrLFHNumber
        /// first.
        /// </summary>
        public enDevConfWizResult GetDeviceSettings()
        {
            if (m_iCurrLFHNumber != 2330)
            {
                if (enDevConfWizResult.Success != GetPedalSettingsFor3ButtonDevice())
                {
                    return enDevConfWizResult.Error;
                }
            }
            else
            {
                if (enDevConfWizResult.Success != GetPedalSettingsFor4ButtonDevice())
                {
                    return enDevConfWizResult.Error;
                }
            }

            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Reads pedals 1 to 3 and matches them against two known triples, falling back to Custom.
        /// It then checks a radio and selects each pedal's event in the custom combos. Example:
        /// Rewind, Play, FastForward on LFH 6220 gives AuthHandsFreeModeWithAux and checks
        /// NormalModeWORec for authors or the hands-free radio for transcriptionists.
        /// </summary>
        private enDevConfWizResult GetPedalSettingsFor3ButtonDevice()
        {
            // Only 6220 maps to the 2320 ID. Every other three-pedal number, which means 6212,
            // uses the 2310 ID.
            SpeechMikeDeviceID deviceID = SpeechMikeDeviceID.FootControl2310;
            if (m_iCurrLFHNumber == 6220)
            {
                deviceID = SpeechMikeDeviceID.FootControl2320;
            }

            // Pedal indices 1 to 3 here are the same numbers that
            // UploadPedalSettingsFor3ButtonDevice writes to, so an upload and a later load agree.
            SpeechMikeControlDeviceEvent button1 = SpeechMikeManager.I.GetFootControlPedalMessage(deviceID, 1);
            SpeechMikeControlDeviceEvent button2 = SpeechMikeManager.I.GetFootControlPedalMessage(deviceID, 2);
            SpeechMikeControlDeviceEvent button3 = SpeechMikeManager.I.GetFootControlPedalMessage(deviceID, 3);

            // This triple is what authors write with NormalModeWORec and transcriptionists write
            // with the hands-free preset. The radio checked therefore depends on the application
            // type.
            if (button1 == SpeechMikeControlDeviceEvent.MaskRewind && button2 == SpeechMikeControlDeviceEvent.MaskPlay && button3 == SpeechMikeControlDeviceEvent.MaskFastForward)
            {
                m_pedalStyle = deviceID == SpeechMikeDeviceID.FootControl2310 ? enFootControlPedalStyle.AuthHandsFreeModeNoRec : enFootControlPedalStyle.AuthHandsFreeModeWithAux;
                
                if (SystemSettings.AppType.I.IsAuthor)
                {
                    radPedalNormalModeWORec.Checked = true;
                }
                else
                {
                    radPedalTranscriptionHandsFreeMode.Checked = true;
                }
            }
            else if (button1 == SpeechMikeControlDeviceEvent.MaskRewind && button2 == SpeechMikeControlDeviceEvent.MaskPlay && button3 == SpeechMikeControlDeviceEvent.MaskRecord)
            {
                // Rewind, Play, Record is what authors write with the hands-free preset. The
                // hands-free radio is checked in both modes.
                m_pedalStyle = deviceID == SpeechMikeDeviceID.FootControl2310 ? enFootControlPedalStyle.TranHandsFreeModeNoAux : enFootControlPedalStyle.TranHandsFreeModeWithAux;
                radPedalTranscriptionHandsFreeMode.Checked = true;
            }
            else
            {
                // Any other combination, including partial matches, shows the custom combos.
                m_pedalStyle = enFootControlPedalStyle.Custom;
                radPedalCustom3Button.Checked = true;
            }

            // Single throws when the device event is missing from the combo's list, for example
            // MaskRecord on the 7-item transcriptionist list. It would also throw if a value
            // appeared twice.
            try
            {
                cmb3ButtonPedal1.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal1.DataSource).Single(x => x.Key == button1);
                cmb3ButtonPedal2.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal2.DataSource).Single(x => x.Key == button2);
                cmb3ButtonPedal3.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal3.DataSource).Single(x => x.Key == button3);
            }
            catch
            {
                // Fallback when a read event cannot be shown: check the hands-free radio and
                // preselect Rewind, Play and FastForward, which exist in both lists. m_pedalStyle
                // keeps the decoded value.
                radPedalTranscriptionHandsFreeMode.Checked = true;
                cmb3ButtonPedal1.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal1.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskRewind);
                cmb3ButtonPedal2.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal2.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskPlay);
                cmb3ButtonPedal3.SelectedItem = ((List<FootControlPedalItem>)cmb3ButtonPedal3.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskFastForward);
            }

            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Reads the four pedals by position and matches them against eight known layouts. The play
        /// pedal may hold either Play or PlayStopToggle, and the matched value preselects the play
        /// behaviour combo. It then checks a radio for the style and fills the four custom combos.
        /// Exceptions are rethrown to LoadWizard, which shows them.
        /// </summary>
        private enDevConfWizResult GetPedalSettingsFor4ButtonDevice()
        {
            try
            {
                // Index-to-position mapping used throughout: 3 is left, 1 is right, 4 is middle
                // and 2 is center. The upload method writes the same indices.
                SpeechMikeControlDeviceEvent _leftButton = SpeechMikeManager.I.GetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3);
                SpeechMikeControlDeviceEvent _rightButton = SpeechMikeManager.I.GetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1);
                SpeechMikeControlDeviceEvent _middleButton = SpeechMikeManager.I.GetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4);
                SpeechMikeControlDeviceEvent _centerButton = SpeechMikeManager.I.GetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2);

                // Example: left Rewind, center PlayStopToggle, middle Forward, right Record
                // matches AuthAdvanced and selects PlayStopToggle as the play behaviour.
                if (_leftButton == SpeechMikeControlDeviceEvent.MaskRewind && (_centerButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle || _centerButton == SpeechMikeControlDeviceEvent.MaskPlay) && _middleButton == SpeechMikeControlDeviceEvent.MaskForward && _rightButton == SpeechMikeControlDeviceEvent.MaskRecord)
                {
                    m_pedalStyle = enFootControlPedalStyle.AuthAdvanced;
                    // Only Play or PlayStopToggle reach here, because each branch tests for
                    // exactly those two. Single therefore finds one item in the two-item behaviour
                    // list.
                    getPLAYPedalSetting(_centerButton);
                }
                else if (_leftButton == SpeechMikeControlDeviceEvent.MaskRewind && (_centerButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle || _centerButton == SpeechMikeControlDeviceEvent.MaskPlay) && _middleButton == SpeechMikeControlDeviceEvent.MaskRecord && _rightButton == SpeechMikeControlDeviceEvent.MaskForward)
                {
                    m_pedalStyle = enFootControlPedalStyle.AuthInternational;
                    getPLAYPedalSetting(_centerButton);
                }
                else if (_leftButton == SpeechMikeControlDeviceEvent.MaskRewind && (_rightButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle || _rightButton == SpeechMikeControlDeviceEvent.MaskPlay) && _middleButton == SpeechMikeControlDeviceEvent.MaskRecord && _centerButton == SpeechMikeControlDeviceEvent.NoEvent)
                {
                    m_pedalStyle = enFootControlPedalStyle.AuthClassic;
                    getPLAYPedalSetting(_rightButton);
                }
                else if (_leftButton == SpeechMikeControlDeviceEvent.MaskRewind && (_rightButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle || _rightButton == SpeechMikeControlDeviceEvent.MaskPlay) && _middleButton == SpeechMikeControlDeviceEvent.MaskFastForward && _centerButton == SpeechMikeControlDeviceEvent.NoEvent)
                {
                    m_pedalStyle = enFootControlPedalStyle.TranClassic;
                    getPLAYPedalSetting(_rightButton);
                }
                else if (_middleButton == SpeechMikeControlDeviceEvent.MaskForward && (_centerButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle || _centerButton == SpeechMikeControlDeviceEvent.MaskPlay) && _leftButton == SpeechMikeControlDeviceEvent.MaskFastForward && _rightButton == SpeechMikeControlDeviceEvent.MaskRewind)
                {
                    m_pedalStyle = enFootControlPedalStyle.TranInternational;
                    getPLAYPedalSetting(_centerButton);
                }
                else if (_middleButton == SpeechMikeControlDeviceEvent.NoEvent && (_centerButton == SpeechMikeControlDeviceEvent.MaskPlay || _centerButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle) && _leftButton == SpeechMikeControlDeviceEvent.MaskFastForward && _rightButton == SpeechMikeControlDeviceEvent.MaskRewind)
                {
                    m_pedalStyle = enFootControlPedalStyle.TranInternationalWithoutEOL;
                    getPLAYPedalSetting(_centerButton);
                }
                else if (_middleButton == SpeechMikeControlDeviceEvent.MaskForward && (_centerButton == SpeechMikeControlDeviceEvent.MaskPlay || _centerButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle) && _leftButton == SpeechMikeControlDeviceEvent.MaskRewind && _rightButton == SpeechMikeControlDeviceEvent.MaskFastForward)
                {
                    m_pedalStyle = enFootControlPedalStyle.TranAdvancedA;
                    getPLAYPedalSetting(_centerButton);
                }
                else if (_leftButton == SpeechMikeControlDeviceEvent.MaskRewind && (_rightButton == SpeechMikeControlDeviceEvent.MaskPlay || _rightButton == SpeechMikeControlDeviceEvent.MaskPlayStopToggle) && _middleButton == SpeechMikeControlDeviceEvent.MaskForward && _centerButton == SpeechMikeControlDeviceEvent.MaskFastForward)
                {
                    m_pedalStyle = enFootControlPedalStyle.TranAdvancedB;
                    getPLAYPedalSetting(_rightButton);
                }
                else
                {
                    // No layout matched. The play behaviour combo keeps its current selection.
                    m_pedalStyle = enFootControlPedalStyle.Custom;
                }

                // Picks the radio for the decoded style. A style that belongs to the other
                // application type is shown as Classic, and Custom checks the custom radio in both
                // modes.
                switch (m_pedalStyle)
                {
                    // Both branches check Classic, so AuthClassic shows as Classic whatever the
                    // application type.
                    case enFootControlPedalStyle.AuthClassic:
                        if (SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalClassic.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.AuthInternational:
                        if (SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalInternational.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.AuthAdvanced:
                        if (SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalAdvanced.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.TranClassic:
                        if (!SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalClassic.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.TranInternational:
                        if (!SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalInternational.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.TranAdvancedA:
                        if (!SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalAdvanced.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.TranInternationalWithoutEOL:
                        if (!SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalInternationalWithoutEOL.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    case enFootControlPedalStyle.TranAdvancedB:
                        if (!SystemSettings.AppType.I.IsAuthor)
                        {
                            radPedalAdvanced2.Checked = true;
                        }
                        else
                        {
                            radPedalClassic.Checked = true;
                        }
                        break;
                    // Checking the custom radio makes the four pedal combos visible and hides the
                    // play behaviour panel.
                    case enFootControlPedalStyle.Custom:
                        radPedalCustom4Button.Checked = true;
                        break;
                }

                // cmbPedalN receives pedal index N: right goes to 1, center to 2, left to 3,
                // middle to 4. This matches the indices the custom upload writes from these
                // combos.
                try
                {
                    cmbPedal1.SelectedItem = ((List<FootControlPedalItem>)cmbPedal1.DataSource).Single(x => x.Key == _rightButton);
                    cmbPedal2.SelectedItem = ((List<FootControlPedalItem>)cmbPedal2.DataSource).Single(x => x.Key == _centerButton);
                    cmbPedal3.SelectedItem = ((List<FootControlPedalItem>)cmbPedal3.DataSource).Single(x => x.Key == _leftButton);
                    cmbPedal4.SelectedItem = ((List<FootControlPedalItem>)cmbPedal4.DataSource).Single(x => x.Key == _middleButton);
                }
                catch
                {
                    // Fallback when some event is missing from the combo lists, for example Record
                    // on the transcriptionist list. Classic is checked, and pedals 1 to 4 are
                    // preset to Play, NoEvent, Rewind and FastForward, which both lists contain.
                    radPedalClassic.Checked = true;
                    cmbPedal1.SelectedItem = ((List<FootControlPedalItem>)cmbPedal1.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskPlay);
                    cmbPedal2.SelectedItem = ((List<FootControlPedalItem>)cmbPedal2.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.NoEvent);
                    cmbPedal3.SelectedItem = ((List<FootControlPedalItem>)cmbPedal3.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskRewind);
                    cmbPedal4.SelectedItem = ((List<FootControlPedalItem>)cmbPedal4.DataSource).Single(x => x.Key == SpeechMikeControlDeviceEvent.MaskFastForward);
                }
            }
            catch
            {
                throw;
            }
            // Return Result
            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Selects the behaviour item whose key equals the decoded play pedal event. Single throws
        /// unless the event is Play or PlayStopToggle.
        /// </summary>
        void getPLAYPedalSetting(SpeechMikeControlDeviceEvent playButton)
        {
            cmbPlayPedalBehavior.SelectedItem = ((List<FootControlPedalItem>)cmbPlayPedalBehavior.DataSource).Single(x => x.Key == playButton);
        }

        /// <summary>
        /// Detects the device again before writing, so an unplugged or swapped device is reported
        /// with the usual message boxes and nothing is written. Success dispatches to the three- or
        /// four-pedal writer by LFH number. WirelessOutOfRange passes through unchanged, and every
        /// other result becomes Error.
        /// </summary>
        public enDevConfWizResult UploadDeviceSettings()
        {
            try
            {
                switch (GetDeviceInfoShowErrors())
                {
                    case enDevConfWizResult.Success:
                    {
                        // m_iCurrLFHNumber has just been refreshed by GetDeviceInfo, so a
                        // different model connected since load takes the matching path.
                        if (m_iCurrLFHNumber != 2330)
                        {
                            if (enDevConfWizResult.Success != UploadPedalSettingsFor3ButtonDevice())
                            {
                                return enDevConfWizResult.Error;
                            }
                        }
                        else
                        {
                            if (enDevConfWizResult.Success != UploadPedalSettingsFor4ButtonDevice())
                            {
                                return enDevConfWizResult.Error;
                            }
                        }
                        break;
                    }
                    // Kept apart from the default case so callers can tell this result from a
                    // general Error.
                    case enDevConfWizResult.WirelessOutOfRange:
                        return enDevConfWizResult.WirelessOutOfRange;
                    default:
                        return enDevConfWizResult.Error;
                }
            }
            catch
            {
                throw;
            }

            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Writes pedals 1 to 3 from the checked radio or from the custom combos, then raises
        /// ReInitializeAudioControl. The preset triples are the ones
        /// GetPedalSettingsFor3ButtonDevice recognises, so reloading shows the same radio again. If
        /// no handled radio is checked, nothing is written but Success is still returned.
        /// </summary>
        private enDevConfWizResult UploadPedalSettingsFor3ButtonDevice()
        {
            SpeechMikeDeviceID deviceID = SpeechMikeDeviceID.FootControl2310;
            if (m_iCurrLFHNumber == 6220)
            {
                deviceID = SpeechMikeDeviceID.FootControl2320;
            }

            // The same hands-free radio writes different third-pedal events: Record for authors
            // and FastForward for transcriptionists.
            if (SystemSettings.AppType.I.IsAuthor)
            {
                if (radPedalTranscriptionHandsFreeMode.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 1, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 2, SpeechMikeControlDeviceEvent.MaskPlay);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 3, SpeechMikeControlDeviceEvent.MaskRecord);
                }
                else if (radPedalNormalModeWORec.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 1, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 2, SpeechMikeControlDeviceEvent.MaskPlay);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 3, SpeechMikeControlDeviceEvent.MaskFastForward);
                }
                else if (radPedalCustom3Button.Checked)
                {
                    // Each combo's SelectedItem is cast and read without a null check, so the
                    // custom combos need a selection. GetPedalSettingsFor3ButtonDevice always sets
                    // one.
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 1, ((FootControlPedalItem)cmb3ButtonPedal1.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 2, ((FootControlPedalItem)cmb3ButtonPedal2.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 3, ((FootControlPedalItem)cmb3ButtonPedal3.SelectedItem).Key);
                }
            }
            else
            {
                // Transcriptionists have no NormalModeWORec radio, because the constructor hides
                // it for them.
                if (radPedalTranscriptionHandsFreeMode.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 1, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 2, SpeechMikeControlDeviceEvent.MaskPlay);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 3, SpeechMikeControlDeviceEvent.MaskFastForward);
                }
                else if (radPedalCustom3Button.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 1, ((FootControlPedalItem)cmb3ButtonPedal1.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 2, ((FootControlPedalItem)cmb3ButtonPedal2.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(deviceID, 3, ((FootControlPedalItem)cmb3ButtonPedal3.SelectedItem).Key);
                }
            }

            // Raised even when no radio branch wrote anything.
            if (ReInitializeAudioControl != null)
            {
                ReInitializeAudioControl();
            }

            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Writes all four pedals for the checked preset or custom choices, then raises
        /// ReInitializeAudioControl. Each preset writes a layout that
        /// GetPedalSettingsFor4ButtonDevice decodes back to the same radio. Example: author
        /// Advanced writes left Rewind, right Record, middle Forward and the center play behaviour,
        /// which decodes as AuthAdvanced.
        /// </summary>
        private enDevConfWizResult UploadPedalSettingsFor4ButtonDevice()
        {
            if (SystemSettings.AppType.I.IsAuthor)
            {
                // Preset layouts place the play event at center pedal 2, except the Classic
                // layouts and transcriptionist Advanced2, which use right pedal 1.
                if (radPedalAdvanced.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, SpeechMikeControlDeviceEvent.MaskRecord);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskForward);
                    // Writes the Play or PlayStopToggle choice from the behaviour combo to the
                    // center pedal.
                    setPLAYPedalSetting(2);
                }
                else if (radPedalInternational.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, SpeechMikeControlDeviceEvent.MaskForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskRecord);
                    setPLAYPedalSetting(2);
                }
                else if (radPedalClassic.Checked)
                {
                    // In Classic the center pedal is cleared to NoEvent. The decoder requires this
                    // to recognise AuthClassic and TranClassic.
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    setPLAYPedalSetting(1);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskRecord);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2, SpeechMikeControlDeviceEvent.NoEvent);
                }
                else if (radPedalCustom4Button.Checked)
                {
                    // Custom writes combo N to pedal index N, the same mapping the decoder used to
                    // fill them.
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, ((FootControlPedalItem)cmbPedal1.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2, ((FootControlPedalItem)cmbPedal2.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, ((FootControlPedalItem)cmbPedal3.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, ((FootControlPedalItem)cmbPedal4.SelectedItem).Key);
                }
            }
            else
            {
                // Transcriptionist presets. The two extra radios, InternationalWithoutEOL and
                // Advanced2, exist only here, since the constructor hides them for authors.
                if (radPedalClassic.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    setPLAYPedalSetting(1);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskFastForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2, SpeechMikeControlDeviceEvent.NoEvent);
                }
                else if (radPedalInternational.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskFastForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskForward);
                    setPLAYPedalSetting(2);
                }
                else if (radPedalInternationalWithoutEOL.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskFastForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.NoEvent);
                    setPLAYPedalSetting(2);
                }
                else if (radPedalAdvanced.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, SpeechMikeControlDeviceEvent.MaskFastForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskForward);
                    setPLAYPedalSetting(2);
                }
                else if (radPedalAdvanced2.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, SpeechMikeControlDeviceEvent.MaskRewind);
                    setPLAYPedalSetting(1);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2, SpeechMikeControlDeviceEvent.MaskFastForward);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, SpeechMikeControlDeviceEvent.MaskForward);
                }
                else if (radPedalCustom4Button.Checked)
                {
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 1, ((FootControlPedalItem)cmbPedal1.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 2, ((FootControlPedalItem)cmbPedal2.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 3, ((FootControlPedalItem)cmbPedal3.SelectedItem).Key);
                    SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, 4, ((FootControlPedalItem)cmbPedal4.SelectedItem).Key);
                }
            }

            if (ReInitializeAudioControl != null)
            {
                ReInitializeAudioControl();
            }

            return enDevConfWizResult.Success;
        }

        /// <summary>
        /// Copies the behaviour combo's current key to the given pedal index on the four-pedal
        /// device. The panel holding this combo is hidden while custom is chosen, but the custom
        /// branches never call this method.
        /// </summary>
        private void setPLAYPedalSetting(int playButton)
        {
            // The cast assumes a selection exists. The combo is bound to a two-item list in the
            // constructor.
            SpeechMikeControlDeviceEvent playParam = ((FootControlPedalItem)cmbPlayPedalBehavior.SelectedItem).Key;
            SpeechMikeManager.I.SetFootControlPedalMessage(SpeechMikeDeviceID.FootControl2330, playButton, playParam);
        }

        /// <summary>
        /// True only for the three LFH numbers registered in InitDeviceNames.
        /// </summary>
        internal bool IsFootControlDevice(int lfhNumber)
        {
            return m_htFootControlDevices.ContainsKey(lfhNumber);
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles every radio on the three-pedal page. It forwards the event first, then sets the
        /// combo visibility and the images for both model panels. The branch is chosen by comparing
        /// the sender with each radio, so it runs when a radio is unchecked as well as when it is
        /// checked.
        /// </summary>
        private void radPedal3Button_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioButtonCheckedChanged != null)
            {
                RadioButtonCheckedChanged(sender, e);
            }

            // A sender that is not a RadioButton becomes null and matches no branch, so only the
            // forwarded event happens.
            RadioButton uiControlRadio = sender as RadioButton;
            if (SystemSettings.AppType.I.IsAuthor)
            {
                if (uiControlRadio == radPedalTranscriptionHandsFreeMode)
                {
                    SetCustomPedalCombosVisibilityFor3ButtonDevice(false);
                    panPedalStyle2310.BackgroundImage = DevConfWizResources.AuthAdvanced;
                    panPedalStyle2320.BackgroundImage = DevConfWizResources.AuthHandsFreeRec2320;
                }
                else if (uiControlRadio == radPedalNormalModeWORec)
                {
                    SetCustomPedalCombosVisibilityFor3ButtonDevice(false);
                    panPedalStyle2310.BackgroundImage = DevConfWizResources.TranClassic;
                    panPedalStyle2320.BackgroundImage = DevConfWizResources.TranTrancriptionMode2320;
                }
                else if (uiControlRadio == radPedalCustom3Button)
                {
                    SetCustomPedalCombosVisibilityFor3ButtonDevice(true);
                }
            }
            else
            {
                if (uiControlRadio == radPedalTranscriptionHandsFreeMode)
                {
                    SetCustomPedalCombosVisibilityFor3ButtonDevice(false);
                    panPedalStyle2310.BackgroundImage = DevConfWizResources.TranClassic;
                    panPedalStyle2320.BackgroundImage = DevConfWizResources.TranTrancriptionMode2320;
                }
                else if (uiControlRadio == radPedalCustom3Button)
                {
                    SetCustomPedalCombosVisibilityFor3ButtonDevice(true);
                }
            }
        }

        /// <summary>
        /// Shows or hides the three pedal labels and combos together. Showing them also switches
        /// both panels to the custom images. Hiding leaves the images for the caller to set
        /// afterwards.
        /// </summary>
        private void SetCustomPedalCombosVisibilityFor3ButtonDevice(bool value)
        {
            lblPedal1.Visible = lblPedal2.Visible = lblPedal3.Visible = value;
            cmb3ButtonPedal1.Visible = cmb3ButtonPedal2.Visible = cmb3ButtonPedal3.Visible = value;

            // When false, both callers set the preset images themselves right after this call.
            if (value)
            {
                panPedalStyle2310.BackgroundImage = DevConfWizResources.Custom2310;
                panPedalStyle2320.BackgroundImage = DevConfWizResources.Custom2320;
            }
        }

        /// <summary>
        /// Handles every radio on the four-pedal page in the same way as the three-pedal handler,
        /// with a single image panel and the play behaviour panel in place of labels.
        /// </summary>
        private void radPedal4Button_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioButtonCheckedChanged != null)
            {
                RadioButtonCheckedChanged(sender, e);
            }

            RadioButton uiControlRadio = sender as RadioButton;
            if (SystemSettings.AppType.I.IsAuthor)
            {
                if (uiControlRadio == radPedalAdvanced)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.AuthClassic;
                }
                else if (uiControlRadio == radPedalInternational)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.AuthInternational;
                }
                else if (uiControlRadio == radPedalClassic)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.AuthAdvanced;
                }
                else if (uiControlRadio == radPedalCustom4Button)
                {
                    SetCustomPedalCombosVisibility(true);
                }
            }
            else
            {
                if (uiControlRadio == radPedalClassic)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.TranClassic;
                }
                else if (uiControlRadio == radPedalInternational)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.TranInternational;
                }
                else if (uiControlRadio == radPedalAdvanced)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.TranAdvancedA;
                }
                else if (uiControlRadio == radPedalInternationalWithoutEOL)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.TranInternationalWithoutEOL;
                }
                else if (uiControlRadio == radPedalAdvanced2)
                {
                    SetCustomPedalCombosVisibility(false);
                    panPedalStyle.BackgroundImage = DevConfWizResources.TranAdvancedB;
                }
                else if (uiControlRadio == radPedalCustom4Button)
                {
                    SetCustomPedalCombosVisibility(true);
                }
            }
        }

        /// <summary>
        /// Custom shows the four pedal combos and hides the play behaviour panel, because in custom
        /// each pedal's combo chooses its own play event. Presets show the panel and hide the
        /// combos.
        /// </summary>
        private void SetCustomPedalCombosVisibility(bool value)
        {
            cmbPedal1.Visible = cmbPedal2.Visible = cmbPedal3.Visible = cmbPedal4.Visible = value;
            // Visible is set to the inverse of value.
            panPlayPedalBehavior.Visible = value ? false : true;

            if (value)
            {
                panPedalStyle.BackgroundImage = DevConfWizResources.Custom4Button;
            }
        }

        /// <summary>
        /// Asks the host to switch hands-free mode off. On success it records the reset, confirms
        /// it to the user and asks the host to reinitialise audio. With no SetHandsFreeMode handler
        /// attached, nothing happens.
        /// </summary>
        private void btnResetHandsFreeMode_Click(object sender, EventArgs e)
        {
            if (SetHandsFreeMode != null)
            {
                // The host's bool result decides whether the reset counts as done. A false result
                // shows no message.
                if (SetHandsFreeMode(false))
                {
                    deviceResetPerformed = true;

                    MessageBox.Show(UICommonStrings.MESSAGE_RESET_DEVICE_SUCCESSFUL,
                    UICommonStrings.FORM_TITLE_RESET_DEVICE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    if (ReInitializeAudioControl != null)
                    {
                        ReInitializeAudioControl();
                    }
                }
            }
        }
        #endregion
    }
}
