/*
 * Decides whether the client settings dataset differs between two snapshots, so callers can react
 * only to relevant changes. Initialize stores both datasets and must run before Compare, which
 * checks LIVEFOLDERS, APPSETTINGS and FOLDERS in turn and gathers the three outcomes into one
 * SELiveClientSettingsCompareResult. Each table check reports any relevant difference through
 * LiveFoldersCountChanged, not only a change in row count. The row checks and CompareLiveFolders
 * are virtual, so a subclass can change what counts as a change.
 */
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveClientSettingsChangeComparer
    {
        /// <summary>
        /// Both fields stay null until Initialize is called, and Compare then reports no change.
        /// </summary>
        private DSAPPSETTINGS _oldSett;
        private DSAPPSETTINGS _newSett;

        public SELiveClientSettingsChangeComparer()
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "SELiveClientSettingsChangeComparer");
        }

        public void Initialize(DSAPPSETTINGS oldSett, DSAPPSETTINGS newSett)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "Initialize");
            _oldSett = oldSett;
            _newSett = newSett;
        }

        public virtual SELiveClientSettingsCompareResult Compare()
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "Compare");

            var result = new SELiveClientSettingsCompareResult();

            #region Compare tables

            // Two missing datasets count as equal.
            if (_oldSett == null && _newSett == null)
            {
                result.CompleteDatasetChanged = false;
                return result;
            }

            // When exactly one dataset is missing, the whole dataset is flagged as changed and the
            // table results keep their default false.
            if (_oldSett == null || _newSett == null)
            {
                result.CompleteDatasetChanged = true;
                return result;
            }

            // Compare LIVEFOLDERS table
            result.LiveFoldersCompareResult = CompareLiveFolders(_oldSett.LIVEFOLDERS, _newSett.LIVEFOLDERS);

            // Compare APPSETTINGS table
            result.AppSettingsCompareResult = CompareAppSettings(_oldSett.APPSETTINGS, _newSett.APPSETTINGS);

            // Compare FOLDERS table
            result.FoldersCompareResult = CompareFolders(_oldSett.FOLDERS, _newSett.FOLDERS);

            #endregion

            return result;
        }

        /// <summary>
        /// Only the row count and the value of one setting decide the outcome, so other settings
        /// can change without being reported. A setting missing from a table reads as the empty
        /// string, so when it is missing from both tables the values are equal.
        /// </summary>
        private SELiveFolderSettingsCompareResult CompareAppSettings(DSAPPSETTINGS.APPSETTINGSDataTable oldTable,
            DSAPPSETTINGS.APPSETTINGSDataTable newTable)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "CompareAppSettings");

            var result = new SELiveFolderSettingsCompareResult();

            if (oldTable == null && newTable == null)
            {
                result.LiveFoldersCountChanged = false;
                return result;
            }

            if (oldTable == null || newTable == null)
            {
                result.LiveFoldersCountChanged = true;
                return result;
            }

            if (oldTable.Rows.Count != newTable.Rows.Count)
            {
                result.LiveFoldersCountChanged = true;
                return result;
            }

            // Two empty tables count as equal.
            if (oldTable.Rows.Count == 0)
            {
                result.LiveFoldersCountChanged = false;
                return result;
            }

            // Compare Settings
            const string settingName = "WebDrive_TranscribePendingFolder";

            string oldSettingVal = AppSettingsExtensions.GetSettingValue(oldTable, settingName, "");
            string newSettingVal = AppSettingsExtensions.GetSettingValue(newTable, settingName, "");

            result.LiveFoldersCountChanged = oldSettingVal != newSettingVal;

            return result;
        }

        /// <summary>
        /// Only the first row of each table is compared; rows after it are not examined.
        /// </summary>
        private SELiveFolderSettingsCompareResult CompareFolders(DSAPPSETTINGS.FOLDERSDataTable oldTable,
            DSAPPSETTINGS.FOLDERSDataTable newTable)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "CompareFolders");

            var result = new SELiveFolderSettingsCompareResult();

            if (oldTable == null && newTable == null)
            {
                result.LiveFoldersCountChanged = false;
                return result;
            }

            if (oldTable == null || newTable == null)
            {
                result.LiveFoldersCountChanged = true;
                return result;
            }

            if (oldTable.Rows.Count != newTable.Rows.Count)
            {
                result.LiveFoldersCountChanged = true;
                return result;
            }

            if (oldTable.Rows.Count == 0)
            {
                result.LiveFoldersCountChanged = false;
                return result;
            }

            var oldRow = oldTable.Rows[0] as DSAPPSETTINGS.FOLDERSRow;
            var newRow = newTable.Rows[0] as DSAPPSETTINGS.FOLDERSRow;

            result.LiveFoldersCountChanged = IsRowChanged(oldRow, newRow);

            return result;
        }

        /// <summary>
        /// A FOLDERS row counts as changed when a visibility flag or the friendly name differs; the
        /// name uses the ordinal string operator.
        /// </summary>
        protected virtual bool IsRowChanged(DSAPPSETTINGS.FOLDERSRow oldRow, DSAPPSETTINGS.FOLDERSRow sameRowInNew)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "IsRowChanged");

            return (oldRow.IsVisible != sameRowInNew.IsVisible ||
                    oldRow.IsSubfoldersVisible != sameRowInNew.IsSubfoldersVisible ||
                    oldRow.IsSubDictationsVisible != sameRowInNew.IsSubDictationsVisible ||
                    oldRow.FriendlyName != sameRowInNew.FriendlyName);
        }

        /// <summary>
        /// Compares liveFolders and finds the folders that have been added 
        /// meanwhile, the folders that have been removed and the folders whose 
        /// type or settings have been modified, for example a change from work 
        /// folder to cancelling folder and vice versa.
        /// </summary>
        /// <param name="oldTable">Old version of live folders table.</param>
        /// <param name="newTable">New version of live folders table.</param>
        /// <returns>Result telling whether something has been changed</returns>
        public virtual SELiveFolderSettingsCompareResult CompareLiveFolders(DSAPPSETTINGS.LIVEFOLDERSDataTable oldTable,
            DSAPPSETTINGS.LIVEFOLDERSDataTable newTable)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "CompareLiveFolders");

            var result = new SELiveFolderSettingsCompareResult();

            if (oldTable == null && newTable == null)
            {
                result.LiveFoldersCountChanged = false;
                return result;
            }

            if (oldTable == null || newTable == null)
            {
                result.LiveFoldersCountChanged = true;
                return result;
            }
            // This value is replaced by the assignment at the end, which sets the result from the
            // lists.
            if (oldTable.Rows.Count != newTable.Rows.Count)
            {
                result.LiveFoldersCountChanged = true;
            }

            // Find all new rows both from one table in other
            var listOfNewRows = newTable.Where(newRow => oldTable.FindBySubscriptionIDFolderID(newRow.SubscriptionID, newRow.FolderID) == null)
                .ToList();

            // Rows are matched by subscription id and folder id; a key found only in the new table
            // is an added folder, and one found only in the old table is a deleted folder.
            var listOfDeletedRows = oldTable.Where(oldRow => newTable.FindBySubscriptionIDFolderID(oldRow.SubscriptionID, oldRow.FolderID) == null)
                .ToList();

            //check all rows in both directions
            var changedRows = oldTable.Where(oldRow =>
            {
                // This lambda fills the lists as a side effect. The query is lazy, so the ToArray
                // call runs it before the lists are counted. A row whose current-user type
                // changed, for example from Pending to Finished, is counted as both removed and
                // added because it now shows as a different folder kind.
                var sameRowInNew = newTable.FindBySubscriptionIDFolderID(oldRow.SubscriptionID, oldRow.FolderID);
                if (sameRowInNew != null)
                {
                    if (IsFolderTypeChanged(oldRow, sameRowInNew))
                    {
                        listOfNewRows.Add(sameRowInNew);
                        listOfDeletedRows.Add(oldRow);
                    }

                    return IsRowChanged(oldRow, sameRowInNew);
                }

                listOfDeletedRows.Add(oldRow);
                return false;
            }
            ).ToArray();

            // Any entry in either list, or any changed row, makes the result true.
            result.LiveFoldersCountChanged = listOfNewRows.Count != 0 || listOfDeletedRows.Count != 0 ||
                                             changedRows.Length != 0;
            return result;
        }

        /// <summary>
        /// The folder type is left out here because IsFolderTypeChanged handles it. Owner text
        /// differs when only one side is null, or when both are set and unequal; two nulls count as
        /// equal.
        /// </summary>
        protected virtual bool IsRowChanged(DSAPPSETTINGS.LIVEFOLDERSRow oldRow, DSAPPSETTINGS.LIVEFOLDERSRow sameRowInNew)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "IsRowChanged");

            return (oldRow.IsVisible != sameRowInNew.IsVisible ||
                    oldRow.IsSubfoldersVisible != sameRowInNew.IsSubfoldersVisible ||
                    oldRow.IsSubDictationsVisible != sameRowInNew.IsSubDictationsVisible ||
                    oldRow.IsOtherOwnerTextNull() != sameRowInNew.IsOtherOwnerTextNull() ||
                    (!oldRow.IsOtherOwnerTextNull() && !sameRowInNew.IsOtherOwnerTextNull() &&
                     oldRow.OtherOwnerText != sameRowInNew.OtherOwnerText));
        }

        private bool IsFolderTypeChanged(DSAPPSETTINGS.LIVEFOLDERSRow oldRow, DSAPPSETTINGS.LIVEFOLDERSRow newRow)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "IsFolderTypeChanged");
            // Two missing rows count as unchanged and one missing row counts as changed; only the
            // current-user type is compared.
            if (oldRow == null && newRow == null) return false;
            if (oldRow == null || newRow == null) return true;
            return !(oldRow.FolderTypeForCurrentUser == newRow.FolderTypeForCurrentUser);
        }


    }

}
