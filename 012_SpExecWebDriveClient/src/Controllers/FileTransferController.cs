/*
 * Moves dictation files between a local cache folder and the web drive service, which is reached
 * through AzureController.SELiveServiceClient. Each public method gets a
 * FileTransferControllerHelper, which turns cache items into the service's file descriptors, and
 * then makes the service calls. An upload recomputes changed hashes, begins the upload, sends each
 * file's chunks and then ends the upload, retrying the end step. Upload and download subscribe to
 * the helper's progress only for the duration of the call and relay it as
 * TextAndPercentTransferProgress. Delete and copy raise TextTransferProgress instead.
 */
namespace SpExec.WebDrive.Client.Controllers
{
    #region Using Namespaces

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.WebDriveServer;
    using SpExec.WebDrive.LocalCache.Interfaces;
    using SpExec.WebDrive.LocalCache.Model;
    using SpExec.WebDrive.LocalCache.Repositories;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using System.ServiceModel;

    #endregion Using Namespaces

    public class FileTransferController
    {
        #region Private constants

        /// <summary>
        /// Counts every EndUploadDictation attempt, including the first one. With 3, the call can
        /// fail with a server-overloaded fault twice and still succeed on the third try. A third
        /// failure is rethrown.
        /// </summary>
        private const int MaxUploadRetryCount = 3;

        #endregion Private constants

        #region Public Events

        /// <summary>
        /// Provides the notification when the transfer progress of the dictation changes, represented with the percentage  value.
        /// E.g. dictation transfer progress as 30%.
        /// </summary>
        public virtual event Action<string, int> TextAndPercentTransferProgress;

        /// <summary>
        /// Provides the notification when the transfer progress of the dictation changes, represented with the text value only.
        /// E.g. the dictation has been deleted.
        /// </summary>
        public virtual event Action<string> TextTransferProgress;

        #endregion Public Events

        #region Public Methods

        /// <summary>
        /// Builds the full local path of each cache item and hands off to the private overload. The
        /// helper may replace backupFolderId through ref, and that value becomes the source folder
        /// of the upload, while folderId stays the target. Returns false when the upload was
        /// cancelled or a file's chunks failed to upload.
        /// </summary>
        public virtual bool UploadDictation(Guid dictationId, Guid folderId, string localFolderPath, CacheItemChangeInfo[] dictationCacheItems, IWebDriveViewBase webDriveViewBase, bool isCancelable = false)
        {
            Trace.LogEnter("FileTransferController", "UploadDictation");
            var helper = ObjectFactory.GetInstance<FileTransferControllerHelper>();
            // The handler is removed in the finally block, so a helper that outlives this call no
            // longer raises this controller's events, even after an exception.
            helper.TransferProgress += OnUploadDownloadTransferProgress;

            try
            {
                var backupFolderId = folderId;
                var dictationFileInfo = helper.ConstructWebDriveFileClientStatuses(dictationId, dictationCacheItems, ref backupFolderId);
                var dictationFilePaths = new List<string>();
                foreach (var dictationCacheItem in dictationCacheItems)
                {
                    // For example, "C:\Cache", hierarchy "Sub\A" and file name "x.xml" give
                    // "C:\Cache\Sub\A\x.xml". Later steps find each file by the ending of these
                    // paths.
                    dictationFilePaths.Add(Path.Combine(localFolderPath, dictationCacheItem.CacheItemInfoWithHash.Hierarchy, dictationCacheItem.CacheItemInfoWithHash.FileName));
                }

                var result = UploadDictation(dictationId, backupFolderId, folderId, dictationFilePaths.ToArray(), dictationFileInfo, helper, webDriveViewBase, isCancelable);

                return result;
            }
            finally
            {
                helper.TransferProgress -= OnUploadDownloadTransferProgress;
            }           
        }

        /// <summary>
        /// Splits the cache items into the dictation's xml descriptor and the descriptors of its
        /// other files. The private overload sends the delete only when an xml descriptor was
        /// found.
        /// </summary>
        public virtual void DeleteDictation(Guid folderId, CacheItemChangeInfo[] dictationCacheItems)
        {
            Trace.LogEnter("FileTransferController", "DeleteDictation");
            var helper = ObjectFactory.GetInstance<FileTransferControllerHelper>();

            WebDriveFileInfoWithDictationId xmlFileInfo = null;
            WebDriveFileInfoWithHash[] otherFilesInfo = null;

            helper.ConstructWebDriveFileInfo(dictationCacheItems, out xmlFileInfo, out otherFilesInfo);
            DeleteDictation(folderId, xmlFileInfo, otherFilesInfo);
        }

        /// <summary>
        /// Asks the service to copy a dictation on the server side, from sourceFolderId to the
        /// folder named by targetDictationXmlCacheItem.WebDriveFolderId. The new xml descriptor
        /// takes its name, hierarchy, hash and dictation id from the target cache item.
        /// </summary>
        public virtual void CopyDictation(Guid sourceFolderId, CacheItemInfoWithHash[] sourceDictationCacheItems, CacheItemInfoWithHash targetDictationXmlCacheItem)
        {
            Trace.LogEnter("FileTransferController", "CopyDictation");
            var helper = ObjectFactory.GetInstance<FileTransferControllerHelper>();

            WebDriveFileInfoWithDictationId xmlFileInfo = null;
            WebDriveFileInfoWithHash[] otherFilesInfo = null;
            helper.ConstructWebDriveFileInfo(sourceDictationCacheItems, out xmlFileInfo, out otherFilesInfo);

            var newXmlInfo = new WebDriveFileInfoWithDictationId
            {
                Name = targetDictationXmlCacheItem.FileName,
                Hierarchy = targetDictationXmlCacheItem.Hierarchy,
                Hash = targetDictationXmlCacheItem.Hash,
                DictationId = targetDictationXmlCacheItem.DictationId,
            };

            // Nothing is sent when the helper found no xml descriptor among the source items. The
            // progress text is the source xml file name without its extension.
            if (xmlFileInfo != null && newXmlInfo != null)
            {
                this.OnDeleteTransferProgress(Path.GetFileNameWithoutExtension(xmlFileInfo.Name));
                var azureController = ObjectFactory.GetInstance<AzureController>();
                azureController.SELiveServiceClient.CopyDictation(sourceFolderId, xmlFileInfo, targetDictationXmlCacheItem.WebDriveFolderId, newXmlInfo);
            }
        }

        /// <summary>
        /// Loads the local cache mapping for the subscription and folder, then collects the name,
        /// hierarchy and hash of each given xml path that the cache knows about. Paths with no
        /// cache entry are left out of the query. The service answers with the files to download
        /// and the files to delete.
        /// </summary>
        public virtual DictationChangesResult GetDictationXmlChangesForFolder(Guid folderId, string[] xmlFileNamesWithFullPath, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("FileTransferController", "GetDictationXmlChangesForFolder");
            var fileListWithHash = new List<XmlFileInfoWithHash>();
            var subscriptionId = webDriveViewBase.SubscriptionId;
            var cacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
            var localCache = ObjectFactory.GetInstance<LocalCacheMapping>();

            // Must run before the loop, because GetItem looks items up in the mapping loaded here.
            localCache.FillMapping(subscriptionId, folderId);
            foreach (var xmlFileNameWithFullPath in xmlFileNamesWithFullPath)
            {
                // Checked before each file. An abort returns empty arrays rather than null, so
                // callers can iterate the result without a null check.
                if (webDriveViewBase.IsProgressAborted)
                {
                    return new DictationChangesResult
                    {
                       FilesToDownload = new WebDriveFileInfoWithDictationId[] { },
                       FilesToDelete = new WebDriveFileInfoWithDictationId[] { }
                    };
                }
                webDriveUtility.ConstructSubfolderHierarchy(subscriptionId, folderId, xmlFileNameWithFullPath);
                var item = localCache.GetItem(subscriptionId, folderId, xmlFileNameWithFullPath);

                if (item != null) //Item found, let's add it to the list of equerying files
                {
                    fileListWithHash.Add(new XmlFileInfoWithHash { Name = item.FileName, Hierarchy = item.Hierarchy, Hash = item.Hash });
                }
            }

            var azureController = ObjectFactory.GetInstance<AzureController>();
            // Fails with a plain Exception, after all local lookups are done, when no service
            // client is available.
            if (azureController == null || azureController.SELiveServiceClient == null)
            {
                throw new Exception("Couldn't create WebDriveSynchronizerClient object");
            }

            return azureController.SELiveServiceClient.GetDictationXmlChangesForFolder(folderId, fileListWithHash.ToArray());
        }

        /// <summary>
        /// Returns null when the helper finds no xml descriptor. Otherwise it returns the service's
        /// answer for this one dictation, based on its xml and other files.
        /// </summary>
        public virtual DictationChangesResult GetChangesForDictation(Guid folderId, CacheItemInfo[] dictationCacheItems, IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("FileTransferController", "GetChangesForDictation");
            var helper = ObjectFactory.GetInstance<FileTransferControllerHelper>();

            WebDriveFileInfoWithDictationId xmlFileInfo = null;
            WebDriveFileInfoWithHash[] otherFilesInfo = null;
            helper.ConstructWebDriveFileInfo(dictationCacheItems, out xmlFileInfo, out otherFilesInfo);

            if (xmlFileInfo == null)
            {
                return null;
            }

            var azureController = ObjectFactory.GetInstance<AzureController>();
            return azureController.SELiveServiceClient.GetChangesForDictation(folderId, xmlFileInfo, otherFilesInfo);
        }

        /// <summary>
        /// Any failure is logged with the file name and then rethrown with throw;, which keeps the
        /// original exception and its stack trace for the caller.
        /// </summary>
        public virtual void DownloadFile(CacheItemInfo cacheItemInfo, string localFolderPath, IWebDriveViewBase webDriveView)
        {
            Trace.LogEnter("FileTransferController", "DownloadFile");
            var helper = ObjectFactory.GetInstance<FileTransferControllerHelper>();
            helper.TransferProgress += OnUploadDownloadTransferProgress;

            try
            {
                helper.DownloadFileChunks(cacheItemInfo, localFolderPath, webDriveView);
            }
            catch
            {
                Trace.LogError("An error occured when downloading the file " + cacheItemInfo.FileName);
                throw;
            }
            finally
            {
                helper.TransferProgress -= OnUploadDownloadTransferProgress;
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Runs in four phases: refresh hashes, begin the upload, upload the chunks of each file
        /// the server asked for, then end the upload. Statuses whose CurrentFile is null are
        /// treated as unchanged. They get CurrentFile = OriginalFile, are not rehashed, and are
        /// also passed to EndUploadDictation in the finished list.
        /// </summary>
        private bool UploadDictation(Guid dictationId, Guid sourceFolderId, Guid targetFolderId, string[] dictationFilePaths, WebDriveFileClientStatusForUpload[] dictationInfoForBeginUpload, FileTransferControllerHelper fileTransferControllerHelper, IWebDriveViewBase webDriveViewBase, bool isCancelable)
        {
            Trace.LogEnter("FileTransferController", "UploadDictation");
            var azureController = ObjectFactory.GetInstance<AzureController>();

            var cacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            var finished = new List<WebDriveFileClientStatusForUploadWithToken>();

            foreach (var dict in dictationInfoForBeginUpload)
            {
                if (dict.CurrentFile == null)
                {
                    dict.CurrentFile = dict.OriginalFile;
                    finished.Add(new WebDriveFileClientStatusForUploadWithToken { OriginalFile = dict.OriginalFile, CurrentFile = dict.OriginalFile });
                }
                else
                {// recalculate the hash (dictation file might have been changed)
                    // Rehashes the file on disk whose path ends with the status's file name,
                    // because the file may have changed since its hash was cached. SingleOrDefault
                    // throws if more than one path matches.
                    var cacheItemHash = ObjectFactory.GetInstance<WebDriveUtility>().ComputeHash(dictationFilePaths.SingleOrDefault(i => i.EndsWith(dict.CurrentFile.Name)));
                    if (!cacheItemHash.SequenceEqual(dict.CurrentFile.Hash))
                    {
                        // The cache item is built with the old hash so the repository can locate
                        // the pending entry. The entry then takes the new hash, and the status
                        // carries the new hash to the server.
                        var cacheItemInfo = new CacheItemInfoWithHash(dict.CurrentFile.Name, dict.CurrentFile.Hierarchy, targetFolderId, webDriveViewBase.SubscriptionId, dict.CurrentFile.Hash, dictationId);
                        cacheRepository.UpdateHashOfPendingCacheItem(cacheItemInfo, cacheItemHash);
                        dict.CurrentFile.Hash = cacheItemHash;
                    }
                }
            }

            // The server returns one entry, with a name and an upload token, for each file it
            // wants uploaded. Only those files are sent in the loop below.
            var uploadBeginResult = azureController.SELiveServiceClient.BeginUploadDictation(dictationId, sourceFolderId, dictationInfoForBeginUpload);

            // Left outer join on file name: every status is kept, and statuses with no begin
            // result get a null UploadToken. For example, with statuses a.xml and b.wav and a
            // result listing only b.wav, a.xml gets a null token and b.wav gets the server's
            // token.
            var wdFileInfoWithToken = dictationInfoForBeginUpload.GroupJoin(uploadBeginResult, dict => dict.CurrentFile.Name, result => result.Name, (dict, outer) => new { dict, outer })
                                                        .SelectMany(e => e.outer.DefaultIfEmpty(), (e, o) => new WebDriveFileClientStatusForUploadWithToken { OriginalFile = e.dict.OriginalFile, CurrentFile = e.dict.CurrentFile, UploadToken = o != null ? o.UploadToken : null })
                                                        .ToArray();

            // Cancellation is honoured only when isCancelable is true and is checked before each
            // file. Returning false here means EndUploadDictation is never called.
            foreach (var beginUploadResult in uploadBeginResult)
            {
                if (isCancelable && webDriveViewBase.IsProgressAborted)
                {
                    return false;
                }

                // Passes the hash that may have been recomputed above, so the uploaded chunks
                // match the hash the server was given at begin time.
                if (!fileTransferControllerHelper.UploadFileChunks(
                                                        targetFolderId,
                                                        beginUploadResult.UploadToken.TransferId,
                                                        dictationFilePaths.SingleOrDefault(i => i.EndsWith(beginUploadResult.Name)),
                                                        dictationInfoForBeginUpload.SingleOrDefault(i => i.CurrentFile.Name.EndsWith(beginUploadResult.Name)).CurrentFile.Hash,
                                                        webDriveViewBase, isCancelable))
                {
                    return false;
                }
            }

            // Only ServerOverloadedFault is retried, immediately and without a delay. Any other
            // exception leaves the method at once. The counter starts at 1 because the first
            // attempt counts.
            var noOfRetryCount = 1;

            while (true)
            {
                try
                {
                    azureController.SELiveServiceClient.EndUploadDictation(dictationId, sourceFolderId, targetFolderId,
                        wdFileInfoWithToken, finished.ToArray());
                    break;
                }
                catch (FaultException<ServerOverloadedFault> ex)
                {
                    Trace.LogError(ex);

                    if (noOfRetryCount == FileTransferController.MaxUploadRetryCount)
                    {
                        throw;
                    }

                    noOfRetryCount++;
                }
            }

            return true;
        }

        /// <summary>
        /// Raises the progress text before calling the service, so subscribers see the dictation
        /// name even if the delete then fails.
        /// </summary>
        private void DeleteDictation(Guid folderId, WebDriveFileInfoWithDictationId xmlFileInfo, WebDriveFileInfoWithHash[] otherFilesInfo)
        {
            Trace.LogEnter("FileTransferController", "DeleteDictation");
            if (xmlFileInfo != null)
            {
                this.OnDeleteTransferProgress(Path.GetFileNameWithoutExtension(xmlFileInfo.Name));
                var azureController = ObjectFactory.GetInstance<AzureController>();
                azureController.SELiveServiceClient.DeleteDictation(folderId, xmlFileInfo, otherFilesInfo);
            }
        }

        /// <summary>
        /// Fires the TextAndPercentTransferProgress when transfer progress updated.
        /// </summary>
        /// <param name="percent">The transfer progress percentage.</param>
        private void OnUploadDownloadTransferProgress(string fileName, int percent)
        {
            // The null check lets progress be reported when no one has subscribed.
            if (this.TextAndPercentTransferProgress != null)
            {
                this.TextAndPercentTransferProgress(fileName, percent);
            }
        }

        /// <summary>
        /// Fires the TextTransferProgress when transfer progress updated.
        /// </summary>
        /// <param name="fileName">The name of the transferred file.</param>
        private void OnDeleteTransferProgress(string fileName)
        {
            if (this.TextTransferProgress != null)
            {
                this.TextTransferProgress(fileName);
            }
        }

        /// <summary>
        /// Writes each item's file name and hash bytes to the error log as decimal values, each
        /// prefixed with ", ". For example, bytes {1, 2} give ", 1, 2".
        /// </summary>
        private void LogHashValues(CacheItemChangeInfo[] dictationCacheItems)
        {
            Trace.LogError("**************************************");

            foreach (var dictationCacheItem in dictationCacheItems)
            {
                var s1 = string.Empty;

                dictationCacheItem.CacheItemInfoWithHash.Hash.ToList().ForEach(x => s1 = s1 + ", " + x.ToString());

                Trace.LogError(dictationCacheItem.CacheItemInfoWithHash.FileName + " new hash: " + s1);
            }
        }
        #endregion Private Methods
    }
}
