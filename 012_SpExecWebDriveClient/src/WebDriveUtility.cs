namespace SpExec.WebDrive.Client
{
    #region using

    using Microsoft.WindowsAzure.Storage;
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Common.Constants;
    using Zentevik.GALNENIA.SpeechExec.Common.Helpers;
    using Zentevik.GALNENIA.SpeechExec.Common.Resources;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.DictController;
    using Zentevik.GALNENIA.SpeechExec.Internal.Common.Constants;
    using Zentevik.GALNENIA.SpeechExec.Internal.Common.ExtensionMethods;
    using Zentevik.GALNENIA.SpeechExec.ServiceProvider;
    using SpExec.WebDrive.Client.Controllers;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.WebDriveServer;
    using SpExec.WebDrive.LocalCache;
    using SpExec.WebDrive.LocalCache.Model;
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using TraceLog = Zentevik.GALNENIA.SpeechExec.Trace;

    #endregion

    /// <summary>
    /// This class can be used to extend WebDrive with additional functionality.
    /// As WebDrive class itself can't be easily extended due to generated proxy,
    /// this class can be used for such purpose.
    /// </summary>
    public class WebDriveUtility
    {
        /// <summary>
        /// Computes the hash of the file specified using SHA256.
        /// </summary>
        /// <param name="filePath">
        /// The file spec.
        /// </param>
        /// <returns>
        /// Hash of the file.
        /// </returns>
        public virtual byte[] ComputeHash(string filePath)
        {
            TraceLog.LogEnter("WebDriveUtility", "ComputeHash", "{0}", filePath);
            // Existence is checked first, so a missing file gives FileNotFoundException carrying
            // its path, not whatever OpenFile would throw.
            if (!ObjectFactory.GetInstance<IOOperation>().FileExists(filePath))
            {
                throw new FileNotFoundException(
                    string.Format(CommonStrings.MESSAGE_ERROR_FILE_CANNOT_BE_FOUND, filePath),
                    filePath);
            }

            // FileShare.Read lets other readers open the file while it is hashed, but not writers.
            // The stream is disposed once the hash is returned.
            using (var fileStream = ObjectFactory.GetInstance<IOOperation>().OpenFile(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                return this.ComputeHash(fileStream);
            }
        }

        /// <summary>
        /// Computes the hash of the stream specified using SHA256.
        /// </summary>
        /// <param name="fileStream">
        /// The file stream.
        /// </param>
        /// <returns>
        /// Hash of the file.
        /// </returns>
        public virtual byte[] ComputeHash(Stream fileStream)
        {
            TraceLog.LogEnter("WebDriveUtility", "ComputeHash");
            var hash = new SHA256Managed();

            // Hashing reads from the stream's current position to its end, so a stream already
            // partly read is hashed only for the rest. The result is always 32 bytes.
            return hash.ComputeHash(fileStream);
        }

        /// <summary>
        /// This method sets the supplied dictation state to the corresponding InProgress state.
        /// This it to mark the status of dictation as being in the middle of transfering, this way we can handle crashes correctly 
        /// </summary>
        /// <param name="dictProp">Dictation properties interface</param>
        /// <exception cref="Exception">If state is not recognized</exception>
        public virtual void SetStateToInProgress(IDictationProperty dictProp)
        {
            TraceLog.LogEnter("WebDriveUtility", "SetStateToInProgress");
            // This starting value is never saved: every case that reaches the save assigns
            // newState, and the default case throws.
            enDictationState newState = enDictationState.eFailedToCreateNewState;
            switch (dictProp.State)
            {
                case enDictationState.eDictationWithNeuance1:
                    newState = enDictationState.eIN_PROGRESSDictationWithNeuance1;
                    break;

                // States that are already in progress, or that are not mapped, are left as they
                // are and nothing is saved. Calling this twice is therefore harmless.
                case enDictationState.eIN_PROGRESSDictationWithNeuance1:
                case enDictationState.eIN_PROGRESSDictationWithSALT:
                case enDictationState.eIN_PROGRESSDictationToBeIgnored:
                case enDictationState.eIN_PROGRESSDictationReceived:
                case enDictationState.eDictationWithOutTemplate:
                case enDictationState.eReadOnlyPatientData:
                case enDictationState.eDeleteProtected:
                case enDictationState.eEdit:
                    return;

                // Several states fold into one in-progress state, so the original cannot be read
                // back from it. Callers must keep the old state for ClearInProgressState.
                case enDictationState.eDictationWithNeuance2:
                case enDictationState.eDictationWithSALT1:
                case enDictationState.eDictationWithSALT2:
                    newState = enDictationState.eIN_PROGRESSDictationWithSALT;
                    break;

                case enDictationState.eDictationToBeIgnored:
                case enDictationState.eDictationWithNeuancePhraseCountBelowThreshold:
                    newState = enDictationState.eIN_PROGRESSDictationToBeIgnored;
                    break;

                case enDictationState.eDictationReceived:
                    newState = enDictationState.eIN_PROGRESSDictationReceived;
                    break;

                // Any state not listed above throws. A new enDictationState value must be added to
                // one of these groups.
                default:
                    throw new Exception("Unexpected dictation state.");
            }

            // The in-progress state is saved at once, so a transfer cut short by a crash leaves
            // the marker in the stored properties.
            dictProp.State = newState;

            // Save the current status to Dictation properties
            dictProp.SaveDictationProperties();
        }

        /// <summary>
        /// Clears the InProgress state and sets it to the provided old state.
        /// </summary>
        /// <param name="dictProp">Dictation properties interface</param>
        /// <param name="oldState">The state to revert to</param>
        public virtual void ClearInProgressState(IDictationProperty dictProp, enDictationState oldState)
        {
            TraceLog.LogEnter("WebDriveUtility", "ClearInProgressState");
            // oldState is written and saved without any check, even if it is itself an in-progress
            // state.
            dictProp.State = oldState;
            dictProp.SaveDictationProperties();
        }

        /// <summary>
        /// Returns whether the supplied dictation state is one of the inprogress states or not.
        /// </summary>
        /// <param name="state">The state to check</param>
        /// <returns>True if state is one of the inprogress states, false otherwise</returns>
        public virtual bool IsInprogressState(enDictationState state)
        {
            // These are exactly the four states SetStateToInProgress can produce; the two lists
            // must be kept in step.
            switch (state)
            {
                case enDictationState.eIN_PROGRESSDictationReceived:
                case enDictationState.eIN_PROGRESSDictationToBeIgnored:
                case enDictationState.eIN_PROGRESSDictationWithNeuance1:
                case enDictationState.eIN_PROGRESSDictationWithSALT:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Shows a browse folder dialog.
        /// </summary>
        /// <param name="selectedPath">
        /// The output for selected path.
        /// </param>
        /// <returns>
        /// Dialog result.
        /// </returns>
        public virtual DialogResult ShowFolderBrowserDialog(out string selectedPath)
        {
            TraceLog.LogEnter("WebDriveUtility", "ShowFolderBrowserDialog");
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                // Rooting at the Desktop lets the user browse the whole shell namespace, not only
                // the file system drives.
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
                DialogResult f = folderBrowserDialog.ShowDialog();
                // SelectedPath is read even after a cancel, so callers must check the returned
                // DialogResult before using it.
                selectedPath = folderBrowserDialog.SelectedPath;

                return f;
            }
        }

        /// <summary>
        /// Method which downloads missing files of dictation from SELive servers.
        /// </summary>
        /// <param name="dictationFilePath">The dictation effective path.</param>
        /// <param name="webDriveViewBase">The web drive view base.</param>
        /// <param name="forceUpdate">Forces the update.</param>
        /// <param name="fileTypes">By default downloads all the dictation files, but can be limited with these parameters.</param>
        /// <returns></returns>
        public virtual string ObtainMissingDictationFiles(string dictationFilePath, IWebDriveViewBase webDriveViewBase, bool forceUpdate, GetWebDriveFileTypes fileTypes = GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document)
        {
            TraceLog.LogEnter("WebDriveUtility", "ObtainMissingDictationFiles", "{0}", dictationFilePath);

            var audioFileMissing = false;
            // A trailing ".xml" is removed so the checks and the returned path use the audio file
            // name; for example, "D1.dss.xml" becomes "D1.dss".
            dictationFilePath = GetAudioFileNameForDictation(dictationFilePath);
            var localCache = ObjectFactory.GetInstance<LocalCacheHelper>();
            // Only the file types asked for in fileTypes are checked locally.
            if ((fileTypes.IsAudioNeeded() == true) && (localCache.IsAudioFileProperlyDownloaded(dictationFilePath, webDriveViewBase) == false))
            {
                audioFileMissing = true;
            }

            if ((fileTypes.IsDocumentNeeded() == true) &&
                (localCache.IsAttachedDocumentProperlyDownloaded(dictationFilePath, webDriveViewBase) == false))
            {
                // A missing attached document sets the same flag, so it also leads to a download.
                audioFileMissing = true;
            }

            // forceUpdate skips the result of the local checks and always goes on to the server
            // step below.
            if (audioFileMissing || forceUpdate)
            {
                var dictationCacheItems = ObjectFactory.GetInstance<MainController>(true).CreateCacheItemsOfDictation(dictationFilePath, webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                var cacheItemChanges = localCache.GetCacheItemsOfDictation(dictationCacheItems.GetDictationId());
                //Prevent call to server if previous run left cache item in an unwanted state for editing. 
                if (localCache.XmlCacheItemHasOperation(cacheItemChanges) == false)
                {
                    // The server is contacted only when the XML cache item has no pending
                    // operation. Otherwise the path is returned unchanged.
                    var paths = ObjectFactory.GetInstance<SynchronizationHelper>(true).SynchronizeDictationFromServer(dictationCacheItems, webDriveViewBase, fileTypes);

                    if (!fileTypes.IsAudioNeeded())
                    {
                        // Without audio, the first returned name is checked next to the dictation;
                        // if no names come back, the path is kept.
                        if (paths.Length > 0 && !ObjectFactory.GetInstance<IOOperation>().FileExists(Path.Combine(Path.GetDirectoryName(dictationFilePath), paths[0])))
                        {
                            dictationFilePath = String.Empty;
                        }
                    }
                    else if (!ObjectFactory.GetInstance<IOOperation>().FileExists(dictationFilePath))
                    {
                        // An empty path after synchronization tells callers the dictation no
                        // longer exists; PlaybackDictationVM shows the deleted error for it.
                        dictationFilePath = String.Empty;
                    }
                }
            }

            // The view is always updated with the final path, and this includes the empty string.
            webDriveViewBase.SetDictationFileSpec(dictationFilePath);
            return dictationFilePath;
        }

        /// <summary>
        /// Constructs the dictation cache item based on the properties of the supplied dictationFilePath and webDriveViewBase
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path from which a dictation cache item will be contrstucted</param>
        /// <param name="webDriveViewBase">The Subscription ID contained within the webDriveViewBase will be used when constructing the DictationCacheItem</param>
        /// <returns>A dictation cache item constructed from the information supplied</returns>
        public virtual CacheItemInfoWithoutId ConstructDictationCacheItem(string dictationFilePath, IWebDriveViewBase webDriveViewBase)
        {
            TraceLog.LogEnter("WebDriveUtility", "ConstructDictationCacheItem", "{0}", dictationFilePath);
            int subscriptionId = webDriveViewBase.SubscriptionId;
            // This is Guid.Empty when the path is not under the cache. If no folder is found for
            // that id, ConstructSubfolderHierarchy throws.
            Guid webDriveFolderId = this.GetWebfolderId(dictationFilePath);
            string hierarchy = this.ConstructSubfolderHierarchy(subscriptionId, webDriveFolderId, dictationFilePath);

            return new CacheItemInfoWithoutId(Path.GetFileName(dictationFilePath), hierarchy, webDriveFolderId, subscriptionId);
        }

        /// <summary>
        /// Based on a supplied dictation file path the corresponding XML name will be returned.
        /// </summary>
        /// <param name="dictationFilePath">The dictation's filepath</param>
        /// <returns>The dictation's corresponding XML file name</returns>
        public virtual string GetXMLFileNameForDictation(string dictationFilePath)
        {
            TraceLog.LogEnter("WebDriveUtility", "GetXMLFileNameForDictation", "{0}", dictationFilePath);
            // The match is case-sensitive. "a.dss" becomes "a.dss.xml", while "a.dss.xml" is
            // returned unchanged.
            if (!dictationFilePath.EndsWith(".xml"))
            {
                return dictationFilePath + ".xml";
            }

            return dictationFilePath;
        }

        /// <summary>
        /// Based on a supplied dictation file path the corresponding audio file name will be returned.
        /// </summary>
        /// <param name="dictationFilePath">The dictation's filepath</param>
        /// <returns>The dictation's corresponding audio file name</returns>
        public virtual string GetAudioFileNameForDictation(string dictationFilePath)
        {
            TraceLog.LogEnter("WebDriveUtility", "GetAudioFileNameForDictation", "{0}", dictationFilePath);
            // The match is case-sensitive, so only a lower-case ".xml" ending is removed.
            if (dictationFilePath.EndsWith(".xml"))
            {
                //Remove XML from XML.XML
                return DirectoryHelper.getFullFileNameWithoutExtension(dictationFilePath);
            }
            
            return dictationFilePath;
        }

        /// <summary>
        /// Based on a supplied dictation file path and a pregenerated Dictation Cache Item, creates the properly cased version of the path to that file
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path to be properly cased</param>
        /// <param name="dictationCacheItems">he dictation cache items from which the path construction will be done</param>
        /// <param name="webDriveViewBase">The subcription ID contained within the webDriveViewBase will be used in the construction of the Path</param>
        /// <returns>A properly cased version of the supplied dictation filepath</returns>
        public virtual string GetProperlyCasedDictationFilePath(string dictationFilePath, CacheItemInfoWithHash[] dictationCacheItems, IWebDriveViewBase webDriveViewBase)
        {
            TraceLog.LogEnter("WebDriveUtility", "GetProperlyCasedDictationFilePath", "{0}", dictationFilePath);
            // At least one item is required, because only the first item's folder id and hierarchy
            // are used; all items are assumed to share them.
            if (dictationCacheItems == null || dictationCacheItems.Length == 0)
            {
                throw new ArgumentOutOfRangeException("There are no cache items for this dictation.");
            }

            // The casing comes from the cache folder path and the stored hierarchy. Only the file
            // name is taken from the input, with its casing unchanged.
            return Path.Combine(this.GetLocalPathForWebfolderId(webDriveViewBase.SubscriptionId, dictationCacheItems[0].WebDriveFolderId),
                dictationCacheItems[0].Hierarchy, Path.GetFileName(dictationFilePath));
        }

        /// <summary>
        /// Figures out if exception caused this is dictation key issue. This should not happend if it happens then we should retry download.
        /// </summary>
        /// <param name="ex">Exception of downloading shared dictation</param>
        /// <returns>True or false</returns>
        internal virtual bool IsSharedAccessSignatureExpiredException(Exception ex)
        {
            TraceLog.LogEnter("WebDriveUtility", "IsSharedAccessSignatureExpiredException");
            // Only the Azure Storage error code "AuthenticationFailed" counts. Any other storage
            // failure, or a missing request or error information, returns false.
            if (ex is StorageException && ((StorageException)ex).RequestInformation != null
                && ((StorageException)ex).RequestInformation.ExtendedErrorInformation != null
                && ((StorageException)ex).RequestInformation.ExtendedErrorInformation.ErrorCode == "AuthenticationFailed")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A helper method to determine if a paths begins with the WebDrive path or not.
        /// </summary>
        /// <param name="path">The path that needs to be  checked.</param>
        /// <returns>True if path starts with WebDrive path, false if not</returns>
        public virtual bool IsWebDrivePath(string path)
        {
            TraceLog.LogEnter("WebDriveUtility", "IsWebDrivePath", "{0}", path);
            // Both sides are lower-cased, so this is a case-insensitive prefix match against the
            // cache dictations root.
            path = path.ToLower();
            return path.StartsWith(ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDictationsRootFolder().ToLower());
        }

        /// <summary>
        /// A helper method to determine if at least one of the supplied paths begin with the WebDrive path.
        /// </summary>
        /// <param name="paths">The paths that require checking</param>
        /// <returns>True if atleast one path starts with the WebDrive path, false if not.</returns>
        public virtual bool IsAnyWebDrivePath(string[] paths)
        {
            TraceLog.LogEnter("WebDriveUtility", "IsAnyWebDrivePath");
            // An empty array returns false, and a null array throws when enumerated.
            foreach (var path in paths)
            {
                if (IsWebDrivePath(path))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the webfolderID by reading the path given from the active dictation.
        /// </summary>
        /// <param name="dictationFilePath">Path to current dictation</param>
        /// <returns>The webfolder ID found in the path; if no ID is found the empty guid is returned</returns>
        public virtual Guid GetWebfolderId(string dictationFilePath)
        {
            TraceLog.LogEnter("WebDriveUtility", "GetWebfolderId", "{0}", dictationFilePath);

            Guid SE_LiveFolderID = Guid.Empty;

            try
            {
                if (IsWebDrivePath(dictationFilePath))
                {
                    // Example: for
                    // "C:\C\SpeechDrive\Dictations\A\3f2504e0-4f89-11d3-9a0c-0305e82c3301\D1.dss",
                    // the subpath is "A\3f25...\D1.dss". The first folder is skipped, and
                    // folders[1] holds the id.
                    int startOfFolderGuid = dictationFilePath.IndexOf("SpeechDrive\\Dictations", StringComparison.InvariantCultureIgnoreCase);
                    if (startOfFolderGuid > -1)
                    {
                        string subpath = dictationFilePath.Substring(startOfFolderGuid + "SpeechDrive\\Dictations".Length);
                        subpath = subpath.TrimStart(Path.DirectorySeparatorChar);
                        if (!String.IsNullOrEmpty(subpath))
                        {
                            //If the second folder is not a GUID then SE_LiveFolderID just remains set to the default value (as originally assigned above)
                            var folders = subpath.Split(Path.DirectorySeparatorChar);
                            if (folders.Length > 1)
                            {
                                subpath = folders[1];
                                // When parsing fails, TryParse leaves the id at Guid.Empty, which
                                // is the value meaning "not found".
                                Guid.TryParse(subpath, out SE_LiveFolderID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the method still returns Guid.Empty.
                TraceLog.LogError(string.Format("Error when getting SELiveFodlerID from path {0}",dictationFilePath), ex);
            }

            return SE_LiveFolderID;
        }

        /// <summary>
        /// Constructs the subfolder hierarchy relative to the webfolder of the dictation.
        /// </summary>
        /// <param name="subscriptionId">The subscription identifier.</param>
        /// <param name="seLiveFolderID">The se live folder identifier.</param>
        /// <param name="dictationFilePath">Path to current dictation</param>
        /// <returns></returns>
        /// <exception cref="WebDriveFolderNotFoundException">Throws if there is no Webfolder with provided SELiveFolderID is found</exception>
        public virtual string ConstructSubfolderHierarchy(int subscriptionId, Guid seLiveFolderID, string dictationFilePath)
        {
            TraceLog.LogEnter("WebDriveUtility", "ConstructSubfolderHierarchy", "{0}", dictationFilePath);
            // The provider returns null when no folder with this subscription and folder id exists
            // locally.
            string webFolderPath = this.GetLocalPathForWebfolderId(subscriptionId, seLiveFolderID);
            if (webFolderPath == null)
            {
                // The message parses the id from the path again, not from seLiveFolderID.
                throw new WebDriveFolderNotFoundException($"No SE Live folder with ID {GetWebfolderId(dictationFilePath)} was found.");
            }

            // Example: the folder is "C:\X\F" and the dictation folder is "C:\X\F\Sub\Inner\".
            // Removing 6 characters leaves "\Sub\Inner\", which is trimmed to "Sub\Inner".
            var resolvedWebFolderPath = DirectoryHelper.resolvePath(webFolderPath);
            var resolvedDictationFilePath = DirectoryHelper.addMissingBackslash(Path.GetDirectoryName(dictationFilePath));

            string hierarchy = String.Empty;
            try
            {
                // If the dictation folder is shorter than the web folder path, Remove throws and
                // the hierarchy stays empty. A dictation directly in the folder also gives empty.
                hierarchy = resolvedDictationFilePath.Remove(0, resolvedWebFolderPath.Length).Trim(Path.DirectorySeparatorChar);
            }
            catch
            {
                //ignore error, we dont seem to be able to deal with / characters gracefully
            }

            return hierarchy;
        }

        /// <summary>
        /// Retrieves the local path with the associated webfolder ID. 
        /// </summary>
        /// <param name="subscriptionId">The subscription ID.</param>
        /// <param name="seLiveFolderID">The folder ID.</param>
        /// <returns>A local path string if the folder with provided subscriptionId and folderId exists, null if it does not</returns>
        public virtual string GetLocalPathForWebfolderId(int subscriptionId, Guid seLiveFolderID)
        {
            TraceLog.LogEnter("WebDriveUtility", "GetLocalPathForWebfolderId", "{0}", seLiveFolderID);
            return ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDictationsFolderForSubscriptionIDFolderId(subscriptionId, seLiveFolderID);
        }

        /// <summary>
        /// Refresh target dictation files if they are missing
        /// </summary>
        /// <param name="sourceDictationCacheItems">The complete set of cacheitems constructed from the Index file</param>
        /// <param name="targetDictationFilePath">The file path of the target dictation</param>
        /// <param name="targetDictationCacheItems">The target dictations Cacheitems</param>
        /// <param name="webDriveViewBase">Access to the current console through an interface</param>
        public virtual void RefreshTargetDictationIfNeeded(CacheItemInfoWithHash[] sourceDictationCacheItems, string targetDictationFilePath, ref CacheItemInfoWithHash[] targetDictationCacheItems, IWebDriveViewBase webDriveViewBase)
        {
            // A refresh happens only when the target has exactly one cache item and the source has
            // more, meaning the other files are not present locally.
            if ((targetDictationCacheItems.Length < sourceDictationCacheItems.Length) && (targetDictationCacheItems.Length == 1))
            {
                // When offline, this throws before any download is tried.
                if (ObjectFactory.GetInstance<ConnectionManager>().IsOffline)
                {
                    throw new OfflineModeException();
                }

                // The returned path is not used; the items are rebuilt from
                // targetDictationFilePath as given, after the download.
                this.ObtainMissingDictationFiles(targetDictationFilePath, webDriveViewBase, true, GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document);
                targetDictationCacheItems = ObjectFactory.GetInstance<MainController>().CreateCacheItemsOfDictation(targetDictationFilePath, webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
            }
        }

        /// <summary>
        /// Adds the new or replace an existing attached document Cache Item into the dictationCacheItem set
        /// </summary>
        /// <param name="dictationCacheItems">The dictationCacheItems to modify</param>
        /// <param name="newAttachedDocCacheItem">The new attachedDocCacheItem to insert or replace</param>
        /// <returns>The dictation cache Items with either the newAttachedDocCacheItem or modified version of an exisiting attached doc cache item</returns>
        public virtual CacheItemInfoWithHash[] AddNewOrReplaceExistingAttachedDocCacheItem(CacheItemInfoWithHash[] dictationCacheItems, CacheItemInfoWithHash newAttachedDocCacheItem)
        {
            var newDictationCacheItems = dictationCacheItems.ToList();
            // The attached document is the one item that is neither XML nor media. SingleOrDefault
            // throws if there is more than one such item.
            var oldAttachedDocCacheItem = dictationCacheItems.SingleOrDefault(x => !x.FileName.EndsWith(".xml") && !x.FileName.fileHasMediaExtension());
            if (oldAttachedDocCacheItem != null)
            {
                // The new item takes the old item's DictationId, so the replacement stays tied to
                // the same dictation.
                newAttachedDocCacheItem.DictationId = oldAttachedDocCacheItem.DictationId;
                newDictationCacheItems.Remove(oldAttachedDocCacheItem);
            }
            // The new or replacing document item is always placed last in the returned array.
            newDictationCacheItems.Add(newAttachedDocCacheItem);

            return newDictationCacheItems.ToArray();
        }

        /// <summary>
        /// This function checks whether the dictation is corrupt or not
        /// Case 1 : Check aduio is missing but dictation xml and attached files are same
        /// </summary>
        /// <param name="filesToDownload">list of files to be downloaded from the server</param>
        /// <param name="filesToDelete">list of files to be deleted from the server</param>
        /// <returns>True if the dictation is corrupt 
        /// False if the dictation is not corrupt</returns>
        public virtual bool IsDictationCorrupt(WebDriveFileInfoWithDictationId[] filesToDownload, WebDriveFileInfoWithHash[] filesToDelete)
        {
            //Check self.audio is missing and cache.xml & cache.doc are same
            //check download is empty and delete contains audio file only
            if (filesToDelete != null && filesToDelete.Length == 1 && !filesToDelete[0].Name.EndsWith(".xml")
                && !filesToDelete[0].Name.fileHasMediaExtension() && filesToDownload != null && filesToDownload.Length == 0)
            {
                // This is reached only when nothing is to be downloaded and exactly one file,
                // neither XML nor media, is to be deleted. Null arrays give false.
                return true;
            }

            return false;
        }
    }
}
