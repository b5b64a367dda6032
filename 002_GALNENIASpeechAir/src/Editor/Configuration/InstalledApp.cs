/*
 * Plain data record for one installed app: package, version code, version name, display name.
 */
namespace GALNENIA.SpeechAir.Editor.Configuration
{
    internal class InstalledApp
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
        public string DisplayName { get; set; }
    }
}
