/*
 * Describes a pending change to a folder's display properties, where null means leave the property
 * as it is. HasChanges turns true once any property has a value, even false or an empty name.
 */
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveFolderPropertiesChangeInfo
    {
        public bool? IsVisible { get; set; }
        public bool? IsSubfoldersVisible { get; set; }
        public bool? IsSubDictationsVisible { get; set; }
        public string FriendlyName { get; set; }

        public bool HasChanges
        {
            get
            {
                return IsVisible.HasValue ||
                       IsSubfoldersVisible.HasValue ||
                       IsSubDictationsVisible.HasValue ||
                       FriendlyName != null;
            }
        }

        public SELiveFolderPropertiesChangeInfo()
        {
            Trace.LogEnter("SELiveFolderPropertiesChangeInfo", "SELiveFolderPropertiesChangeInfo");

            IsVisible = null;
            IsSubfoldersVisible = null;
            IsSubDictationsVisible = null;
        }
    }
}
