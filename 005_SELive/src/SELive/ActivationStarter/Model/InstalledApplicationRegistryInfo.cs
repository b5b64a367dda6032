/*
 * Registry-derived description of an installed application: its type and installation folder.
 * Construction is traced.
 */
using SELive.ActivationStarter.Enums;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Model
{
    public class InstalledApplicationRegistryInfo
    {
        public SEAppType ApplicationType { get; set; }
        public string InstallationFolder { get; set; }

        public InstalledApplicationRegistryInfo()
        {
			Trace.LogEnter("InstalledApplicationRegistryInfo", "InstalledApplicationRegistryInfo");
        }
    }
}
