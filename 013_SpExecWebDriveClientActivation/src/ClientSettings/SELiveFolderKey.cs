/*
 * Pairs a subscription id with a folder GUID and builds a text key of the form "S{id}_F{guid}".
 * GetSELiveFolderIDFromKey turns such a key back into the GUID.
 */
using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveFolderKey
    {
        public System.Guid SELiveFolderID { get; private set; }
        public int SELiveSubscriptionID { get; private set; }
        public string FolderKey { get; private set; }
        
        public SELiveFolderKey(int seLiveSubscriptionID, System.Guid seLiveFolderID)
        {
            Trace.LogEnter("SELiveFolderKey", "SELiveFolderKey", "{0}, {1}", seLiveSubscriptionID, seLiveFolderID);

            SELiveFolderID = seLiveFolderID;
            SELiveSubscriptionID = seLiveSubscriptionID;
            FolderKey = string.Format("S{0}_F{1}", seLiveSubscriptionID, seLiveFolderID);
        }

        /// <summary>
        /// Parses the text after the first "_F". Example: "S7_F" followed by a GUID string gives
        /// that GUID. A null key or text that does not parse returns Guid.Empty instead of
        /// throwing.
        /// </summary>
        public static System.Guid GetSELiveFolderIDFromKey(string key)
        {
            try
            {
                return Guid.Parse(key.Substring(key.IndexOf("_F") + 2));
            }
            catch
            {
                return Guid.Empty;
            }
        }
    }
}
