/*
 * Plain holder for the firmware, name and serial display strings filled by DCWizard.GetDeviceInfo;
 * all stay null when no device info was available.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
  public class DeviceInfo
  {
    private string firmwareVersion;
    private string deviceName;
    private string serialNumber;

    public string FirmwareVersion
    {
      get { return firmwareVersion; }
      set { firmwareVersion = value; }
    }

    public string DeviceName
    {
      get { return deviceName; }
      set { deviceName = value; }
    }

    public string SerialNumber
    {
      get { return serialNumber; }
      set { serialNumber = value; }
    }
  }
}
