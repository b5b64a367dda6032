/*
 * Drives configuration of a single connected dictation device. It checks that exactly one device
 * is attached, resets a SpeechMike to the defaults held in an embedded XML configuration, reads a
 * foot control's pedal style, opens the modal wizard dialog, and reports firmware, name and serial
 * for display. ResetDevice loads the embedded configuration into the static DeviceConfigDS that
 * DeviceConfiguration exposes, so that property stays null until a reset has got that far. The
 * wizard dialog's hands-free and audio re-initialization requests are relayed through this
 * object's own events to whichever host subscribes. Device counts and settings all go through
 * SpeechMikeManager.I.
 */
#region Using directives

using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using SpExec.Core.UI.Resources;
using SpeechExec.Core.WinAPI;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
  public class DCWizard
  {
    #region Fields

    /// <summary>
    /// Shared by every instance and replaced on each ResetDevice call that gets past device
    /// detection; read through the static DeviceConfiguration property.
    /// </summary>
    private static DeviceConfigDS _DeviceConfiguration;

    #endregion

    /// <summary>
    /// Row of the embedded configuration matching the connected device's LFH number; set and used
    /// by ResetDevice.
    /// </summary>
    private DeviceConfigDS.DeviceRow _SelectedDevice;

    #region Events

    /// <summary>
    /// Raised when the wizard dialog asks to change hands-free mode; the relay returns false when
    /// nobody subscribes.
    /// </summary>
    public event TemplatedDelegate<bool, bool> SetHandsFreeMode;

    public event TemplatedEmptyDelegate<bool> GetHandsFreeMode;

    public event VoidDelegate ReInitializeAudioControl;

    #endregion

    public DCWizard()
    {
    }

    /// <summary>
    /// Restores the connected SpeechMike's buttons and settings from the embedded defaults:
    /// requires exactly one device (with retry prompts), reads its info, looks up its LFH number in
    /// the configuration, applies button mappings and device options, then uploads them. Each
    /// failed check returns its result code at once; exceptions pass through to the caller.
    /// </summary>
    public enDevConfWizResult ResetDevice()
    {
      try
      {
        enDevConfWizResult result;

        // Uses DEVICE_TYPE_ALL, so every connected device of any type counts toward the
        // exactly-one rule.
        result = CheckNumberOfDevices(true);

        if (result != enDevConfWizResult.Success)
        {
          return result;
        }

        bool deviceConfigRead = false;
        int InstanceID = -1;
        int LFHNumber = -1;

        SpeechMikeWizard speechMikeWizard = new SpeechMikeWizard();

        // The wizard shows its own error messages here; any non-Success code is returned
        // unchanged.
        result = speechMikeWizard.GetDeviceInfoShowErrors();

        if (result != enDevConfWizResult.Success)
        {
          return result;
        }

        SpeechMikeDeviceInfo deviceInfo = speechMikeWizard.ConnectedDeviceInfo;

        // A null device info leaves deviceConfigRead false and ends the reset with
        // UnknownLFHNumber.
        if (deviceInfo != null)
        {
          LFHNumber = deviceInfo.LFHNumber;
          InstanceID = deviceInfo.InstanceID;
          Convert.ToInt16(deviceInfo.FirmwareVersion);
          deviceConfigRead = true;
        }

        if (!deviceConfigRead)
        {
          return enDevConfWizResult.UnknownLFHNumber;
        }

        //get _DeviceConfiguration:
        _DeviceConfiguration = new DeviceConfigDS();
        // Reads the defaults from a resource embedded in this assembly, ignoring any inline schema
        // in it.
        Stream deviceConfigStream =
          Assembly.GetAssembly(typeof (DCWizard)).GetManifestResourceStream(
            "Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.DeviceConfiguration.config");
        _DeviceConfiguration.ReadXml(deviceConfigStream, XmlReadMode.IgnoreSchema);
        deviceConfigStream.Close();

        //get SelectedDevice:
        _SelectedDevice = DeviceConfiguration.Device.FindByLFH(LFHNumber);
        // The embedded configuration has no entry for this LFH number, so nothing on the device is
        // changed.
        if (_SelectedDevice == null)
        {
          return enDevConfWizResult.UnknownLFHNumber;
        }

        //set button configuration:
        SpeechMikeButton button;
        SpeechMikeConfigurationEvent eventID;
        // Under terminal services the whole button loop is skipped, and only the general settings
        // below are uploaded.
        if (!ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
        {
          //The device in Citrix Environment is not allowed to change button config.
          foreach (DeviceConfigDS.ButtonConfigurationRow row in _SelectedDevice.GetButtonConfigurationRows())
          {
            // ButtonId and EventId hold enum member names as text; a name matching no member makes
            // Enum.Parse throw, ending the reset before UploadConfiguration runs.
            button = (SpeechMikeButton) Enum.Parse(typeof (SpeechMikeButton), row.ButtonId);
            eventID = (SpeechMikeConfigurationEvent) Enum.Parse(typeof (SpeechMikeConfigurationEvent), row.EventId);

            SpeechMikeManager.I.SetButtonEvent(InstanceID, button, eventID);
            SpeechMikeManager.I.EnableBarcodeTriggerForButton(InstanceID, button, row.MapBarcode);
          }
        }

        //set deviceConfiguration:
        DeviceConfigDS.DeviceConfigurationRow deviceConfigRow = _SelectedDevice.GetDeviceConfigurationRows()[0];

        // Only the first configuration row of the device is used; a null configuration from the
        // manager ends the reset with Error before any setting is written.
        SpeechMikeDeviceConfiguration deviceCfg = SpeechMikeManager.I.GetDeviceConfiguration(InstanceID);
        if (deviceCfg == null)
          return enDevConfWizResult.Error;

        deviceCfg.ScrollWheel = deviceConfigRow.EnableScrollWheel;
        deviceCfg.ScrollWheelVolume = deviceConfigRow.EnableScrollWheelVolumeControl;
        deviceCfg.Trackball = deviceConfigRow.EnableTrackball;
        deviceCfg.SwitchClicks = deviceConfigRow.EnableButtonClickSuppression;
        // The file stores standard power mode and the device stores low power mode, hence the
        // negation: StandardPowerMode true gives LowPowerMode false.
        deviceCfg.LowPowerMode = !(deviceConfigRow.StandardPowerMode);
        deviceCfg.Lock = deviceConfigRow.LockDeviceSettings;
        // Cast by number, so the stored integer must equal a SpeechMikeTrackballSpeed value.
        deviceCfg.TrackballSpeed = (SpeechMikeTrackballSpeed) deviceConfigRow.TrackballSpeed;
        deviceCfg.BarcodeMode = deviceConfigRow.BarcodeScanModeHIDEvent
                                  ? SpeechMikeBarcodeMode.BARCODE_MODE_HIDEVENT
                                  : SpeechMikeBarcodeMode.BARCODE_MODE_WINDOW;

        // The model checks below are independent; PickAndDrop is written by each matching branch
        // with the same value, so overlap changes nothing.
        if (speechMikeWizard.IsAirDevice)
        {
          deviceCfg.DynamicTrackball = deviceConfigRow.EnableDynamicCursor;
          deviceCfg.PickAndDrop = deviceConfigRow.PickAndDropDelay;
          deviceCfg.Haptical = deviceConfigRow.EnableHapticalWarning;
          deviceCfg.AcousticalWarning = deviceConfigRow.EnableAcousticWarning;
          deviceCfg.SleepModeTime = deviceConfigRow.SleepModeTime;
          deviceCfg.SwitchOffTime = deviceConfigRow.PowerOffTime;
          deviceCfg.OORDisconnectTimeoutSec = deviceConfigRow.OORDisconnectTimeoutSec;
        }

        if (speechMikeWizard.IsSpeechMike3Device)
        {
          deviceCfg.PickAndDrop = deviceConfigRow.PickAndDropDelay;
        }

        if (speechMikeWizard.IsSpeechMikePremiumDevice)
        {
          deviceCfg.DynamicTrackball = deviceConfigRow.EnableDynamicCursor;
          deviceCfg.PickAndDrop = deviceConfigRow.PickAndDropDelay;
          if (!ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
          {
            //The display motion control value does not exist for the device under Citrix environment.
            deviceCfg.MotionControl = (SpeechMikeMotionControl) (deviceConfigRow.MicrophoneMotionControl);
          }
        }


        //upload:
        deviceCfg.UploadConfiguration();

        return enDevConfWizResult.Success;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Requires exactly one foot control and throws a plain Exception otherwise, without a retry
    /// prompt. Only LFH 6212, 6220 and 2330 get past the model check.
    /// </summary>
    public enFootControlPedalStyle GetFootControlPedalStyle()
    {
      int NoOfDevices = -1;

      NoOfDevices = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL);

      if (NoOfDevices < 1 || NoOfDevices > 1)
      {
        throw new Exception();
      }

      SpeechMikeDeviceInfo footcontrolDeviceInfo = GetFirstFootControlDeviceInfo();

      // A null info, meaning the scan found no foot control, skips the model check and goes on to
      // the wizard.
      if (footcontrolDeviceInfo != null && 
          footcontrolDeviceInfo.LFHNumber != 6212 && // Zentevik FootControl
          footcontrolDeviceInfo.LFHNumber != 6220 && // Zentevik FootControl USB 
          footcontrolDeviceInfo.LFHNumber != 2330) // FootControl USB
      {
        throw new PedalSettingsNotAvailableException(String.Format("The connected Foot Control (LFH {0}) device does not support pedal style changes.", footcontrolDeviceInfo.LFHNumber));
      }

      FootControlWizard footcontrolwizard = new FootControlWizard();
      // detects the model first: the pedals are read from the detected model
      if (footcontrolwizard.GetDeviceInfoShowErrors() != enDevConfWizResult.Success)
      {
        throw new Exception();
      }
      // gets the device settings from HID
      footcontrolwizard.GetDeviceSettings();
      // PedalStyle reflects the device only after GetDeviceSettings has read the settings above.
      return footcontrolwizard.PedalStyle;
    }

    /// <summary>
    /// Returns the info of the first connected foot control, or null if none is found. Errors are logged
    /// and rethrown.
    /// </summary>
    private SpeechMikeDeviceInfo GetFirstFootControlDeviceInfo()
    {
      int NoOfFootControlDevices = -1;
      SpeechMikeDeviceInfo deviceInfo = null;
      try
      {
        // The index runs over all connected devices; the first foot control among them is taken.
        NoOfFootControlDevices = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.DEVICE_TYPE_ALL);
        // Indexes run over every connected device, so the loop bound comes from the all-types
        // count, not the foot control count.
        for(int inx=0; inx<NoOfFootControlDevices; inx++ )
        {
          deviceInfo = SpeechMikeManager.I.GetDeviceInfo(inx);
          if (deviceInfo != null && deviceInfo.DeviceType == SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL)
          {
            break;
          }
          // Cleared on each non-matching index so a scan with no foot control returns null rather
          // than the last device seen.
          deviceInfo = null;
        }
      }
      catch(Exception exception)
      {
        Trace.LogError("DCWizard.GetFirstFootControlDeviceInfo() failed!");
        Trace.LogError(exception);
        throw;
      }
      return deviceInfo;
    }

    /// <summary>
    /// Blocks on a modal wizard for one device type and returns the dialog's retVal. A foot control
    /// under terminal services, or a failed device count, returns before the dialog opens;
    /// openedFromNewUserWizard is passed on to the dialog.
    /// </summary>
    public enDevConfWizResult ShowWizard(IWin32Window owner,
                                         SpeechMikeDeviceType devType, 
                                         bool openedFromNewUserWizard = false)
    {
      try
      {
        if (ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices && devType == SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL)
        {
          MessageBox.Show(UICommonStrings.MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS, Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return enDevConfWizResult.Error;
        }

        // Counts only devices of devType, unlike ResetDevice, which counts all types.
        enDevConfWizResult result = CheckNumberOfDevices(true, devType);

        if (result != enDevConfWizResult.Success)
        {
          return result;
        }

        FrmDialogWizard dlg = new FrmDialogWizard(devType, openedFromNewUserWizard);

        dlg.StartPosition = FormStartPosition.CenterParent;

        // The dialog's requests are relayed to this object's events, so subscribers of DCWizard
        // answer them.
        dlg.GetHandsFreeMode += DCWizard_GetHandsFreeMode;
        dlg.SetHandsFreeMode += DCWizard_SetHandsFreeMode;
        dlg.ReInitializeAudioControl += DCWizard_ReInitializeAudioControl;

        dlg.ShowDialog(owner);
        return dlg.retVal;
      }
      catch (System.Runtime.InteropServices.COMException)
      {
        throw;
      }
      catch (Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Does nothing when no one subscribes to ReInitializeAudioControl.
    /// </summary>
    private void DCWizard_ReInitializeAudioControl()
    {
      if (ReInitializeAudioControl != null)
      {
        ReInitializeAudioControl();
      }
    }

    /// <summary>
    /// No subscriber reads as false, for both the get and set hands-free relays.
    /// </summary>
    private bool DCWizard_GetHandsFreeMode()
    {
      return GetHandsFreeMode != null && GetHandsFreeMode();
    }

    private bool DCWizard_SetHandsFreeMode(bool bHandsFreeMode)
    {
      return SetHandsFreeMode != null && SetHandsFreeMode(bHandsFreeMode);
     }

    /// <summary>
    /// Counts all device types.
    /// </summary>
    private enDevConfWizResult CheckNumberOfDevices(bool RetryMessageBox)
    {
      return CheckNumberOfDevices(RetryMessageBox, SpeechMikeDeviceType.DEVICE_TYPE_ALL);
    }

    /// <summary>
    /// Loops until exactly one device of devType is connected. Zero or several return
    /// NoDeviceConnected or TooManyDevicesConnected at once when RetryMessageBox is false;
    /// otherwise a Retry/Cancel warning appears, Cancel returns Cancelled and Retry counts again.
    /// DEVICE_TYPE_ALL gets the general wording, any other type the foot control wording.
    /// </summary>
    public static enDevConfWizResult CheckNumberOfDevices(bool RetryMessageBox, SpeechMikeDeviceType devType)
    {
      try
      {
        int NoOfDevices = -1;

        do
        {
          NoOfDevices = SpeechMikeManager.I.GetNumberOfDevices(devType);

          if (NoOfDevices == 0) //no devices connected
          {
            if (!RetryMessageBox)
            {
              return enDevConfWizResult.NoDeviceConnected;
            }
            DialogResult DR;
            DR = MessageBox.Show((devType == SpeechMikeDeviceType.DEVICE_TYPE_ALL)
                                   ? Resources.DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE
                                   : Resources.DevConfWizResources.ERR_MESSAGE_TEXT_NO_FOOTCONTROL_DEVICE,
                                 Resources.DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE,
                                 MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

            if (DR == DialogResult.Cancel)
            {
              return enDevConfWizResult.Cancelled;
            }
          }
          if (NoOfDevices > 1) //more than one device connected
          {
            if (!RetryMessageBox)
            {
              return enDevConfWizResult.TooManyDevicesConnected;
            }
            DialogResult DR;
            DR = MessageBox.Show((devType == SpeechMikeDeviceType.DEVICE_TYPE_ALL)
                                   ? Resources.DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES
                                   : Resources.DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_FOOTCONTROL_DEVICES,
                                 Resources.DevConfWizResources.ERR_MESSAGE_TITLE_TOO_MUCH_DEVICES,
                                 MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

            if (DR == DialogResult.Cancel)
            {
              return enDevConfWizResult.Cancelled;
            }
          }
        } while (NoOfDevices != 1); //continue until only one device is connected or users wants to cancel

        return enDevConfWizResult.Success;
      }
      catch
      {
        throw;
      }
    }

    #region API Calls

    /// <summary>
    /// Null until ResetDevice has loaded the embedded configuration; shared by all instances.
    /// </summary>
    public static DeviceConfigDS DeviceConfiguration
    {
      get { return _DeviceConfiguration; }
    }

    /// <summary>
    /// Fills DeviceData with display strings for the connected SpeechMike. Returns Success even
    /// when no device info is available; DeviceData is then an empty object whose properties are
    /// null. On exception DeviceData is set to null and the exception is rethrown.
    /// </summary>
    public enDevConfWizResult GetDeviceInfo(out DeviceInfo DeviceData)
    {
      try
      {
        SpeechMikeWizard SpeechMikeWizard = new SpeechMikeWizard();

        SpeechMikeWizard.GetDeviceInfo();

        DeviceData = new DeviceInfo();

        SpeechMikeDeviceInfo devInfo = SpeechMikeWizard.ConnectedDeviceInfo;

        if (devInfo != null)
        {
          if (SpeechMikeWizard.IsAirDevice)
          {
            // Wireless models report major and minor separately, e.g. 2 and 14 give "2.14".
            DeviceData.FirmwareVersion = (string.Format("{0}.{1}", devInfo.FirmwareVersionMajor, devInfo.FirmwareVersionMinor));
          }
          else
          {
            // Other models pack the version into one number shown as four hex digits split in
            // pairs: 531 is 0x0213, formatted "0213", shown as "02.13".
            short firmwareVersion = Convert.ToInt16(devInfo.FirmwareVersion);
            string firmwareVersionTmp = firmwareVersion.ToString("x4");
            DeviceData.FirmwareVersion = string.Format("{0}.{1}",
                                               firmwareVersionTmp.Substring(0, 2),
                                               firmwareVersionTmp.Substring(2, 2));
          }
          // E.g. LFH number 3500 yields the model name followed by " (LFH3500)".
          DeviceData.DeviceName = SpeechMikeWizard.GetSpeechMikeDeviceName(devInfo.LFHNumber) + " " + "(LFH" + devInfo.LFHNumber + ")";

          // An encrypted serial is replaced by a localized placeholder text instead of the raw
          // value.
          DeviceData.SerialNumber = devInfo.SerialNumberEncrypted
                                      ? Resources.DevConfWizResources.ENCRYPTED
                                      : devInfo.SerialNumber;
        }

        return enDevConfWizResult.Success;
      }
      catch
      {
        DeviceData = null;
        throw;
      }
    }

    /// <summary>
    /// Each call creates a new wizard just to check the LFH number; the same holds for
    /// IsFootControlDevice.
    /// </summary>
    public bool IsSpeechMikeDevice(int lfhNumber)
    {
      return (new SpeechMikeWizard()).IsSpeechMikeDevice(lfhNumber);
    }

    public bool IsFootControlDevice(int lfhNumber)
    {
      return (new FootControlWizard()).IsFootControlDevice(lfhNumber);
    }
    #endregion
  }
}
