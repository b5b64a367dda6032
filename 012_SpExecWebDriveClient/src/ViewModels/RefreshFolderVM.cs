/*
 * Brings the local copies of web folders in line with the server. For each folder, the folder id
 * and the local path stored for it are resolved, and FileTransferController is asked which
 * dictations changed, given the XML files found locally. Removed files go to LocalCacheHelper for
 * deletion. New or changed files are downloaded unless they sit in the upload queue or their path
 * is too long. Refresh serves explicit folder paths and always ends with
 * ConnectionManager.OnFolderRefreshFinished, while GetFoldersForBackgroundSynchronization followed
 * by RefreshFolder per folder serves a background pass that reports an abort or a canceled
 * subscription through its bool result. Progress text, percent, the abort flag and error display
 * all go through the IRefreshFolderView given to the constructor, and per-file failures are logged
 * and skipped, except a subscription-canceled fault, which escapes the download loop.
 */
using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Model;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using System.ServiceModel;
using SpExec.WebDrive.Client.Properties;

namespace SpExec.WebDrive.Client.ViewModels
{
    public class RefreshFolderVM
    {
        #region Private members

        /// <summary>
        /// The single channel for progress text, percent, the abort flag, the subscription id, the
        /// local XML file list and error display of this instance.
        /// </summary>
        private IRefreshFolderView _refreshFolderView;
        /// <summary>
        /// Transfer controller whose TextAndPercentTransferProgress event is subscribed only while
        /// DownloadNewAndChangedFiles runs, so this view receives progress only during downloads.
        /// </summary>
        private FileTransferController _FileTransferController = ObjectFactory.GetInstance<FileTransferController>(false);
        /// <summary>
        /// Helper whose DeleteDictationWithCacheRegistrationIfItHasNoOperation and
        /// DownloadFileWithCacheRegistrationIfLocalFileHasNoOperation calls do the per-file work
        /// and decide whether anything is actually changed on disk.
        /// </summary>
        private LocalCacheHelper _LocalCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

        #endregion Private members

        public RefreshFolderVM(IRefreshFolderView refreshFolderView)
        {
            Trace.LogEnter("RefreshFolderVM", "RefreshFolderVM");
            _refreshFolderView = refreshFolderView;
        }

        #region Internal methods

        /// <summary>
        /// Hands each removed file to LocalCacheHelper, building the cache key from its name and
        /// hierarchy plus the folder and subscription ids. The abort flag is not read here, so the
        /// whole list is walked; an empty array does nothing.
        /// </summary>
        internal virtual void DeleteRemovedFilesWithNoOperation(WebDriveFileInfoWithHash[] filesToDelete, Guid folderId, int subscriptionId, string localFolderPath)
        {
            Trace.LogEnter("RefreshFolderVM", "DeleteRemovedFilesWithNoOperation");
            foreach (WebDriveFileInfoWithHash fileInfo in filesToDelete)
            {
                // The try sits inside the loop so that a failure on one file is logged and the
                // remaining files are still processed.
                try
                {
                    CacheItemInfoWithoutId cacheItemInfo = new CacheItemInfoWithoutId(fileInfo.Name, fileInfo.Hierarchy, folderId, subscriptionId);

                    //delete the dictation locally if needed
                    _LocalCacheHelper.DeleteDictationWithCacheRegistrationIfItHasNoOperation(cacheItemInfo, localFolderPath, _refreshFolderView);
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    //continue with the next file
                }
            }
        }

        /// <summary>
        /// Downloads each listed file into its hierarchy subfolder under localFolderPath. Returns
        /// true only when the view reports an abort before a file starts; finishing the list,
        /// skipping files or logging errors all give false. The abort flag is read at the top of
        /// each iteration, so a download already running completes before the abort takes effect.
        /// </summary>
        internal virtual bool DownloadNewAndChangedFiles(WebDriveFileInfoWithDictationId[] filesToDownload, Guid folderId, int subscriptionId, string localFolderPath)
        {
            Trace.LogEnter("RefreshFolderVM", "DownloadNewAndChangedFiles");
            try
            {
                // The finally block removes this handler on every exit, including the early return
                // on abort and a rethrown fault, so repeated calls never stack handlers on the
                // controller.
                _FileTransferController.TextAndPercentTransferProgress += OnTransferProgress;

                foreach (WebDriveFileInfoWithDictationId fileInfo in filesToDownload)
                {
                    if (_refreshFolderView.IsProgressAborted)
                        return true;

                    try
                    {
                        CacheItemInfo cacheItemInfo = new CacheItemInfo(fileInfo.DictationId, fileInfo.Name, fileInfo.Hierarchy, folderId, subscriptionId);

                        // Files are placed by their server hierarchy, e.g. localFolderPath
                        // "C:\WD\Inbox" and Hierarchy "Archive\Smith" give
                        // "C:\WD\Inbox\Archive\Smith"; an empty hierarchy leaves the folder path
                        // unchanged.
                        string fileFolderPath = Path.Combine(localFolderPath, fileInfo.Hierarchy);

                        //skip this file if it is in the upload queue
                        if (_LocalCacheHelper.IsDictationInUploadQueue(cacheItemInfo))
                            continue;

                        // The upload-queue check above runs first, so a queued dictation is
                        // skipped without a log entry even if its path would also be too long; a
                        // too-long path is logged with the full target path and the file is
                        // skipped instead of attempted.
                        if (_LocalCacheHelper.IsFilePathTooLongForDownload(cacheItemInfo, fileFolderPath))
                        {
                            Trace.LogError("File path is too long for download: " + Path.Combine(fileFolderPath, cacheItemInfo.FileName));
                            continue;
                        }

                        //download the dictation if needed
                        _LocalCacheHelper.DownloadFileWithCacheRegistrationIfLocalFileHasNoOperation(cacheItemInfo, fileFolderPath,
                            _refreshFolderView, _FileTransferController);
                    }
                    catch (FaultException<SubscriptionCanceledFault>)
                    {
                        // A canceled subscription is rethrown unchanged so the caller can stop the
                        // whole refresh; any other exception only ends the current file.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        //continue with the next file
                    }
                }
            }
            finally
            {
                _FileTransferController.TextAndPercentTransferProgress -= OnTransferProgress;
            }
            return false;
        }

        /// <summary>
        /// Fills the DownloadingFile resource format with the file name and forwards the
        /// controller's percent value to the view unchanged.
        /// </summary>
        private void OnTransferProgress(string fileName, int progress)
        {
            Trace.LogEnter("RefreshFolderVM", "OnTransferProgress");
            string text = string.Format(Resources.DownloadingFile, fileName);
            _refreshFolderView.UpdateProgressText(text);
            _refreshFolderView.UpdateProgressPercent(progress);
        }

        /// <summary>
        /// Collects the XML file paths the view finds in localFolderPath and passes them, together
        /// with the view, to GetDictationXmlChangesForFolder; the result carries the FilesToDelete
        /// and FilesToDownload lists the callers use. The START and END trace lines bracket both
        /// calls so their duration shows in the log.
        /// </summary>
        private DictationChangesResult GetDictationXmlChanges(Guid folderId, string localFolderPath, bool excludeItemsWithLocalOperation)
        {
            Trace.LogEnter("RefreshFolderVM", "GetDictationXmlChanges");
            Trace.Log("GetXmlFilesInFolder START");
            string[] xmlFilesInFolder = _refreshFolderView.GetXmlFilesInFolder(localFolderPath);
            Trace.Log("GetXmlFilesInFolder END");
            DictationChangesResult dictationChangesResult = _FileTransferController.GetDictationXmlChangesForFolder(folderId, xmlFilesInFolder, _refreshFolderView);
            Trace.Log("GetDictationXmlChangesForFolder END");
            return dictationChangesResult;
        }

        /// <summary>
        /// Asks MainController.TryGoOnline to connect and returns the user settings it gives. In
        /// every mode except DoNotShowErrorsAndIgnoreConnectionErrors, a ConnectionManager still
        /// offline afterwards becomes an OfflineModeException, which the public callers catch
        /// silently; in that mode the caller carries on with whatever TryGoOnline returned.
        /// </summary>
        private UserSettingsContext ConnectToWebDrive(ErrorHandlingType errorHandlingType, bool synchronizeFromClient)
        {
            Trace.LogEnter("RefreshFolderVM", "ConnectToWebDrive");
            MainController mainController = ObjectFactory.GetInstance<MainController>();
            UserSettingsContext userSettings = mainController.TryGoOnline(_refreshFolderView, errorHandlingType, synchronizeFromClient);
            if (errorHandlingType != ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors && ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                throw new OfflineModeException();
            return userSettings;
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Single-folder overload; wraps the path into a one-element array.
        /// </summary>
        public void Refresh(string localFolderPath)
        {
            Trace.LogEnter("RefreshFolderVM", "Refresh");
            Refresh(new string[] { localFolderPath });
        }

        /// <summary>
        /// Uses showError false, so the connect ignores connection errors and other errors are only
        /// logged.
        /// </summary>
        public void Refresh(string[] localFolderPaths)
        {
            Trace.LogEnter("RefreshFolderVM", "Refresh");
            Refresh(localFolderPaths, false);
        }

        /// <summary>
        /// With showError true the connect uses AlwaysShowErrors and unexpected errors go to the
        /// view; with false it uses DoNotShowErrorsAndIgnoreConnectionErrors and errors are only
        /// traced. A subscription-canceled fault is shown in either case, and an
        /// OfflineModeException ends the refresh without a message.
        /// </summary>
        public void Refresh(string[] localFolderPaths, bool showError)
        {
            Trace.LogEnter("RefreshFolderVM", "Refresh");
            try
            {
                _refreshFolderView.UpdateProgressText(Resources.ConnectingToWebDrive);
                UserSettingsContext userSettings = ConnectToWebDrive(showError ? ErrorHandlingType.AlwaysShowErrors : ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors, true);

                // A null list still connects and still triggers OnFolderRefreshFinished, but
                // refreshes nothing.
                if (localFolderPaths != null)
                {
                    _refreshFolderView.UpdateProgressText(Resources.CollectingDictationChanges);
                    WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
                    int subscriptionId = _refreshFolderView.SubscriptionId;

                    // Folders are processed in array order; an exception that escapes one folder
                    // leaves the loop, so the folders after it are not refreshed.
                    foreach (string localFolderPath in localFolderPaths)
                    {
                        Guid folderId = webDriveUtility.GetWebfolderId(localFolderPath);
                        // The working path is looked up again from the subscription and the
                        // resolved folder id, so the rest of the loop uses the stored path rather
                        // than the string the caller passed in.
                        string localFolderPathProperCaseCorrected = webDriveUtility.GetLocalPathForWebfolderId(subscriptionId, folderId);
                        DictationChangesResult dictationChangesResult = GetDictationXmlChanges(folderId, localFolderPathProperCaseCorrected, false);
                        // Deletions are applied before downloads for the same folder.
                        DeleteRemovedFilesWithNoOperation(dictationChangesResult.FilesToDelete, folderId, subscriptionId, localFolderPathProperCaseCorrected);
                        DownloadNewAndChangedFiles(dictationChangesResult.FilesToDownload, folderId, subscriptionId, localFolderPathProperCaseCorrected);
                    }
                }
            }
            catch (OfflineModeException)
            {
                //continue with offline mode
            }
            catch (FaultException<SubscriptionCanceledFault> fced)
            {
                _refreshFolderView.HandleExceptions(fced);
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    _refreshFolderView.HandleExceptions(ex);
                }
                else
                {
                    Trace.LogError(ex);
                }
            }
            finally
            {
                // Runs on every exit path, including the handled exceptions, so ConnectionManager
                // learns the refresh ended even when it failed.
                ObjectFactory.GetInstance<ConnectionManager>().OnFolderRefreshFinished();
            }
        }

        /// <summary>
        /// First step of the background pass: reports progress 10 and then 30 around a connect that
        /// ignores connection errors and does not synchronize from the client, then returns the
        /// folder list from the user settings. Returns null when no settings came back, when
        /// offline, or on any other error, which is logged.
        /// </summary>
        public WebDriveFolder[] GetFoldersForBackgroundSynchronization()
        {
            Trace.LogEnter("RefreshFolderVM", "GetFoldersForBackgroundSynchronization");
            try
            {
                _refreshFolderView.UpdateProgressText(Resources.WebDriveUpdateConfiguration);
                _refreshFolderView.UpdateProgressPercent(10);
                UserSettingsContext userSettings = ConnectToWebDrive(ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors, false);
                _refreshFolderView.UpdateProgressPercent(30);
                if (userSettings != null)
                    return userSettings.FolderConfiguration.Folders;
            }
            catch (OfflineModeException)
            {
                //continue with offline mode
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Refreshes folder
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="folderFriendlyName"></param>
        /// <param name="progressValue"></param>
        /// <returns>Returns true, if the refresh was aborted or the subscription was canceled</returns>
        public bool RefreshFolder(WebDriveFolder folder, string folderFriendlyName, int progressValue)
        {
            Trace.LogEnter("RefreshFolderVM", "RefreshFolder", "{0}", folderFriendlyName);
            try
            {
                _refreshFolderView.UpdateProgressText(string.Format(Resources.WebDriveUpdateFolder, folderFriendlyName));
                _refreshFolderView.UpdateProgressPercent(progressValue);
                int subscriptionId = _refreshFolderView.SubscriptionId;
                // The folder id comes straight from the WebDriveFolder; only the local path is
                // looked up from it.
                Guid folderId = folder.FolderId;
                WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
                string localFolderPathProperCaseCorrected = webDriveUtility.GetLocalPathForWebfolderId(subscriptionId, folderId);
                DictationChangesResult dictationChangesResult = GetDictationXmlChanges(folderId, localFolderPathProperCaseCorrected, true);
                DeleteRemovedFilesWithNoOperation(dictationChangesResult.FilesToDelete, folderId, subscriptionId, localFolderPathProperCaseCorrected);
                // The abort flag is checked between deletions and downloads; if set, downloads are
                // skipped and true is returned. Otherwise the download result is returned, which
                // is true only if an abort arrived during the downloads.
                if (!_refreshFolderView.IsProgressAborted)
                    return DownloadNewAndChangedFiles(dictationChangesResult.FilesToDownload, folderId, subscriptionId, localFolderPathProperCaseCorrected);
                else
                    return true;
            }
            catch (OfflineModeException)
            {
                //continue with offline mode
            }
            catch (FaultException<SubscriptionCanceledFault> fced)
            {
                //Stop refreshing, but return true, so the folder will go to usual list
                _refreshFolderView.HandleExceptions(fced);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
            // Reached after offline mode or a logged error, so false means neither an abort nor a
            // canceled subscription stopped the pass.
            return false;
        }

        #endregion Public methods
    }
}
