/*
 * Turns WebDrive folder types into display names, decides which folder types the running product
 * may show, and merges folder records from the server into the local LIVEFOLDERS table. Names come
 * from resources keyed by the enum name, and folders owned by someone else get a name formatted
 * with that owner. Server folder types pass through TranslateWebDriveFolderTypeToLocalType before
 * they are stored or named, so a LIVEFOLDERS row holds the client-side type.
 * AddOrUpdateWebDriveFolder reports whether it added or modified a row, and it leaves the
 * visibility flags of existing rows, which SetFromFolderVM manages, untouched.
 */
using System;

using Zentevik.GALNENIA.SpeechExec;

using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Properties;


namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public static class LiveFolderExtensions
    {
        /// <summary>
        /// Uses the stored current-user type, which AddOrUpdateWebDriveFolder has already
        /// translated, so no second translation is applied.
        /// </summary>
        public static string GetFolderTypeName(this DSAPPSETTINGS.LIVEFOLDERSRow folderRow)
        {
            Trace.LogEnter("LiveFolderExtensions", "GetFolderTypeName");

            var folderType = (WebDriveFolderTypes)folderRow.FolderTypeForCurrentUser;

            return GetFolderTypeName(folderType);
        }

        /// <summary>
        /// An own folder gets the plain type name. Another owner's folder takes its type name from
        /// FolderTypeForOtherOwner and puts it, together with OtherOwnerText, into the
        /// WebDriveFolder_FriendlyName_OtherUser format string.
        /// </summary>
        public static string GetFriendlyName(this DSAPPSETTINGS.LIVEFOLDERSRow folderRow)
        {
            Trace.LogEnter("LiveFolderExtensions", "GetFriendlyName");

            WebDriveFolderTypes folderType;

            if (folderRow.IsOwnedByCurrentUser == true)
            {
                folderType = (WebDriveFolderTypes)folderRow.FolderTypeForCurrentUser;
                return GetFolderTypeName(folderType);
            }

            folderType = (WebDriveFolderTypes)folderRow.FolderTypeForOtherOwner;

            string folderTypeName = GetFolderTypeName(folderType);

            return string.Format(Resources.WebDriveFolder_FriendlyName_OtherUser, folderTypeName, folderRow.OtherOwnerText);
        }

        /// <summary>
        /// Same rule for a folder object straight from the server: only the own-folder type is
        /// translated, and the other owner's type is used as sent.
        /// </summary>
        public static string GetFriendlyName(this WebDriveServer.WebDriveFolder folder)
        {
            Trace.LogEnter("LiveFolderExtensions", "GetFriendlyName");

            WebDriveFolderTypes folderType;

            if (folder.IsOwnedByMe == true)
            {
                folderType = (WebDriveFolderTypes)TranslateWebDriveFolderTypeToLocalType(folder.FolderType);
                return GetFolderTypeName(folderType);
            }

            folderType = (WebDriveFolderTypes)folder.FolderTypeByOther;

            string folderTypeName = GetFolderTypeName(folderType);

            return string.Format(Resources.WebDriveFolder_FriendlyName_OtherUser, folderTypeName, folder.OtherOwnerName);
        }

        /// <summary>
        /// Builds the resource key from the enum name, so Pending gives
        /// "WebDriveFolder_TypeName_Pending"; a value with no enum name puts its number into the
        /// key. ResourceManager.GetString returns null when no resource has that key.
        /// </summary>
        public static string GetFolderTypeName(this WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("LiveFolderExtensions", "GetFolderTypeName");

            return Resources.ResourceManager.GetString("WebDriveFolder_TypeName_" + folderType);
        }

        /// <summary>
        /// Unlike the FOLDERS version, the friendly name is not copied here. A new SettingVersion
        /// is set only when one of the three flags differs, and then all three are overwritten.
        /// </summary>
        public static void SetFromFolderVM(this DSAPPSETTINGS.LIVEFOLDERSRow folderRow, IFolderVM folderToSave)
        {
            Trace.LogEnter("LiveFolderExtensions", "SetFromFolderVM");

            //VersionGUID should be changed only if actually some value has changed
            if (folderRow.IsVisible != folderToSave.Visible ||
               folderRow.IsSubfoldersVisible != folderToSave.ShowSubfolders ||
               folderRow.IsSubDictationsVisible != folderToSave.ShowAllFiles)
            {
                folderRow.SettingVersion = System.Guid.NewGuid().ToString("N");

                folderRow.IsVisible = folderToSave.Visible;
                folderRow.IsSubfoldersVisible = folderToSave.ShowSubfolders;
                folderRow.IsSubDictationsVisible = folderToSave.ShowAllFiles;
            }
        }

        public static bool IsRelevantFolder(this DSAPPSETTINGS.LIVEFOLDERSRow folderRow, WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("LiveFolderExtensions", "IsRelevantFolder");

            // Compares the stored, already translated type, so a server RecMade folder shown as
            // Pending matches Pending here.
            return (folderRow.FolderTypeForCurrentUser == (int)folderType);
        }

        public static bool IsValidFolderTypeForProduct(this DSAPPSETTINGS.LIVEFOLDERSRow folderRow)
        {
            Trace.LogEnter("LiveFolderExtensions", "IsValidFolderTypeForProduct");

            var folderType = (WebDriveFolderTypes)folderRow.FolderTypeForCurrentUser;

            return IsValidFolderTypeForProduct(folderType);
        }

        /// <summary>
        /// Reads level and role from ApplicationInfo.I on each call, so the answer follows the
        /// current product settings.
        /// </summary>
        public static bool IsValidFolderTypeForProduct(WebDriveFolderTypes seLiveFolderType)
        {
            Trace.LogEnter("LiveFolderExtensions", "IsValidFolderTypeForProduct");

            var productLevel = ApplicationInfo.I.Level;
            var productRole = ApplicationInfo.I.Role;

            switch (seLiveFolderType)
            {
                case WebDriveFolderTypes.Suspended:
                return (productLevel != ApplicationLevel.RemoteAuthor);

                case WebDriveFolderTypes.Finished:
                // Finished is hidden only when the product is Premium and in the transcriber role;
                // any other level or role shows it.
                return (productLevel != ApplicationLevel.Premium || productRole != Role.ForTranscribers);

                case WebDriveFolderTypes.Pending:
                // Pending is shown to transcribers at any level and to no other role.
                return (productRole == Role.ForTranscribers);

                case WebDriveFolderTypes.General:
                // General needs both conditions: a level other than RemoteAuthor and the
                // transcriber role.
                return (productLevel != ApplicationLevel.RemoteAuthor && productRole == Role.ForTranscribers);

                case WebDriveFolderTypes.Archive:
                return (productLevel != ApplicationLevel.RemoteAuthor);

                // Any other type, RecMade included, is not valid; a RecMade folder can appear only
                // once translation has turned it into Pending.
                default:
                return false;
            }
        }

        /// <summary>
        /// Looks up the row by subscription id and folder id. For an existing row, each differing
        /// field is written and FolderModified is set only if something was written. A missing row
        /// is added with the string "0" and three true values next to the server data, and
        /// FolderAdded is set. At most one of the two flags ends up true.
        /// </summary>
        public static AddOrUpdateResult AddOrUpdateWebDriveFolder(this DSAPPSETTINGS.LIVEFOLDERSDataTable table,
            int subscriptionId, WebDriveServer.WebDriveFolder webDriveFolder)
        {
            Trace.LogEnter("LiveFolderExtensions", "AddOrUpdateWebDriveFolder", "{0}", subscriptionId);

            var result = new AddOrUpdateResult();


            //get existing folder row
            var folderRow = table.FindBySubscriptionIDFolderID(subscriptionId, webDriveFolder.FolderId);

            //translate folder type in order to display the correct folder name on client
            int folderType = TranslateWebDriveFolderTypeToLocalType(webDriveFolder.FolderType);



            if (folderRow != null)
            {
                //row already exists

                //update row with new properties, if changed
                bool folderModified = false;

                if (folderRow.FolderTypeForCurrentUser != folderType)
                {
                    folderRow.FolderTypeForCurrentUser = folderType;
                    folderModified = true;
                }

                if (folderRow.FolderTypeForOtherOwner != webDriveFolder.FolderTypeByOther)
                {
                    folderRow.FolderTypeForOtherOwner = webDriveFolder.FolderTypeByOther;
                    folderModified = true;
                }

                if (folderRow.IsOwnedByCurrentUser != webDriveFolder.IsOwnedByMe)
                {
                    folderRow.IsOwnedByCurrentUser = webDriveFolder.IsOwnedByMe;
                    folderModified = true;
                }

                // OtherOwnerText is filled only while it is null; once set, a different owner name
                // from the server is not written here.
                if (folderRow.IsOtherOwnerTextNull() && webDriveFolder.OtherOwnerName != null)
                {
                    folderRow.OtherOwnerText = webDriveFolder.OtherOwnerName;
                    folderModified = true;
                }

                result.FolderModified = folderModified;
            }
            else
            {
                //row doesn't exist

                //add row
                table.AddLIVEFOLDERSRow(
                    "0",
                    subscriptionId,
                    webDriveFolder.FolderId,
                    webDriveFolder.IsOwnedByMe,
                    folderType,
                    webDriveFolder.FolderTypeByOther,
                    webDriveFolder.OtherOwnerName,
                    true,
                    true,
                    true);

                result.FolderAdded = true;

            }

            return result;
        }

        /// <summary>
        /// Example: a RecMade folder on a standard product in the transcriber role comes back as
        /// Pending; with any other level or role the number is returned unchanged.
        /// </summary>
        private static int TranslateWebDriveFolderTypeToLocalType(int folderTypeAsInt)
        {
            Trace.LogEnter("LiveFolderExtensions", "TranslateWebDriveFolderTypeToLocalType", "{0}", folderTypeAsInt);

            //This code transform recMade folder to a transcribePending folder.
            //This is necressary because the folder is a recMade folder on the server
            //but can be displayed on a client as a transcribePending folder (open folder).
            //The condition that needs to be valid for such transformation is that:
            //1. The recMade folder is really an open folder. This is validated by testing
            //if the product is a standard product.
            //2. The product user role is the transcriber role
            if ((WebDriveFolderTypes)folderTypeAsInt == WebDriveFolderTypes.RecMade &&
                ApplicationInfo.I.IsStandard == true &&
                ApplicationInfo.I.Role == Role.ForTranscribers)
            {
                folderTypeAsInt = (int)WebDriveFolderTypes.Pending;
            }

            return folderTypeAsInt;
        }
    }
}
