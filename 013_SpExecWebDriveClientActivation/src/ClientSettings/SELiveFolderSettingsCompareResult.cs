/*
 * Holds one table's comparison outcome. LiveFoldersCountChanged is set for any relevant
 * difference, and Changed simply returns it.
 */
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveFolderSettingsCompareResult
    {
        public bool LiveFoldersCountChanged { get; set; }

        public SELiveFolderSettingsCompareResult()
        {
            Trace.LogEnter("SELiveFolderSettingsCompareResult", "SELiveFolderSettingsCompareResult");
        }

        public bool Changed
        {
            get { return LiveFoldersCountChanged; }
        }
    }
}
