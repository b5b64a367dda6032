/*
 * Copies the display settings a user edited in a folder view model into a FOLDERS row, and reads
 * the visibility of the first FOLDERS row. SetFromFolderVM writes only values that differ and
 * gives the row a new SettingVersion when at least one did, so a later comparison can tell an
 * edited row from an untouched one.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Properties;


namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public static class FolderExtensionMethods
    {
        #region FOLDERSRow Extensions


        /// <summary>
        /// The three flags are written as a group whenever any one of them differs; the name is
        /// checked on its own. Example: only FriendlyName differs, so the flags stay as they are,
        /// the name is copied and a new version is issued.
        /// </summary>
        public static void SetFromFolderVM(this DSAPPSETTINGS.FOLDERSRow folderRow, IFolderVM folderToSave)
        {
            Trace.LogEnter("FolderExtensionMethods", "SetFromFolderVM");

            //Change the setting-version of the folder only if the settings were actually changed
            bool changed = false;

            //static settings
            if (folderRow.IsVisible != folderToSave.Visible ||
                folderRow.IsSubfoldersVisible != folderToSave.ShowSubfolders ||
                folderRow.IsSubDictationsVisible != folderToSave.ShowAllFiles)
            {
                changed = true;

                folderRow.IsVisible = folderToSave.Visible;
                folderRow.IsSubfoldersVisible = folderToSave.ShowSubfolders;
                folderRow.IsSubDictationsVisible = folderToSave.ShowAllFiles;
            }

            //dynamic settings
            if (string.Compare(folderRow.FriendlyName, folderToSave.FriendlyName) != 0)
            {
                changed = true;

                folderRow.FriendlyName = folderToSave.FriendlyName;
            }

            //Change VersionGUID only if changed.
            if (changed)
            {
                // The "N" format gives 32 hex digits without hyphens; a fresh value is made on
                // each real change.
                folderRow.SettingVersion = System.Guid.NewGuid().ToString("N");
            }
        }

        #endregion

        #region FOLDERS table extensions

        public static bool IsSELiveToDoVisible(this DSAPPSETTINGS.FOLDERSDataTable table)
        {
            Trace.LogEnter("FolderExtensionMethods", "IsSELiveToDoVisible");

            // A null table, null Rows or an empty table gives false; otherwise only row 0 counts
            // and any further rows are ignored.
            return (table != null && table.Rows != null && table.Rows.Count != 0) ? table[0].IsVisible : default(bool);
        } 
        #endregion
    }
}
