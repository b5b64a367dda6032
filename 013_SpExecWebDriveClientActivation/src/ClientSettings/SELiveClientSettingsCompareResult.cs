/*
 * Holds the outcome of one Compare call of SELiveClientSettingsChangeComparer. The constructor
 * creates all three table results, so Changed can read them without null checks, and a comparison
 * that stops early leaves them at false.
 */
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveClientSettingsCompareResult
    {
        // these are allways set

        public SELiveFolderSettingsCompareResult LiveFoldersCompareResult { get; set; }
        public SELiveFolderSettingsCompareResult FoldersCompareResult { get; set; }
        public SELiveFolderSettingsCompareResult AppSettingsCompareResult { get; set; }

        public bool CompleteDatasetChanged { get; set; }

        public SELiveClientSettingsCompareResult()
        {
            Trace.LogEnter("SELiveClientSettingsCompareResult", "SELiveClientSettingsCompareResult");

            LiveFoldersCompareResult = new SELiveFolderSettingsCompareResult();
            FoldersCompareResult = new SELiveFolderSettingsCompareResult();
            AppSettingsCompareResult = new SELiveFolderSettingsCompareResult();
        }

        /// <summary>
        /// True when the whole dataset changed or any table result reports a change.
        /// </summary>
        public bool Changed
        {
            get
            {
                return CompleteDatasetChanged || 
                    LiveFoldersCompareResult.Changed ||
                    FoldersCompareResult.Changed ||
                    AppSettingsCompareResult.Changed;
            }
        }
    }
}
