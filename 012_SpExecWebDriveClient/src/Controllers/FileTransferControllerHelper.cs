/*
 * Prepares upload metadata from local cache change records and moves dictation files to and from
 * blob storage with chunk-wise encryption. The Construct methods turn cache entries into file
 * descriptors: original and current pairs for an upload status, or the dictation's XML file set
 * apart from the rest. UploadFileChunks reads the local file in ChunkSize blocks and encrypts each
 * into a blob write stream, retrying failed chunks. It then rehashes the local file against the
 * expected hash. DownloadFileChunks decrypts a blob into a .tmp file, moves it into place and
 * restarts when the access signature expires; both transfers report percentages through
 * TransferProgress, with intermediate values only rising.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using SELive.Service.Web.Common.Storage;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using SELive.Service.Logic.Controllers;
using System.Diagnostics;
using System.Threading;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache.Exceptions;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// FileTransferControllerHelper helper/wrapper class for SELive.Service.Logic.Controller.FileTransferController
    /// </summary>
    public class FileTransferControllerHelper
    {
        /// <summary>
        /// Equals the false that UploadFileChunks returns when the user aborts.
        /// </summary>
        public const bool ResultUploadCanceled = false;

        /// <summary>
        /// Attempts per chunk encryption in UploadFileChunks, with 500 ms pauses between failed
        /// attempts.
        /// </summary>
        private const int NumberOfRetries = 5;
        /// <summary>
        /// Raised with a file name and a percentage from 0 to 100.
        /// </summary>
        public virtual event Action<string, int> TransferProgress;

        /// <summary>
        /// GetDictationFilePaths
        /// </summary>
        public virtual List<string> GetDictationFilePaths(IDictationProperty dictProp)
        {
            Trace.LogEnter("FileTransferControllerHelper", "GetDictationFilePaths", "dictProp.DictationFileName: {0}", dictProp.DictationFileName);
            // Holds one to three paths in the order audio, main document, XML.
            List<string> dictationFilePaths = new List<string>();
            dictationFilePaths.Add(dictProp.DictationFileName);

            if (!String.IsNullOrEmpty(dictProp.MainDocumentFileName))
            {
                // The main document is resolved against the audio file's folder, e.g. C:\d\a.dss
                // with a.doc gives C:\d\a.doc, while the XML name is added as given.
                dictationFilePaths.Add(Path.Combine(Path.GetDirectoryName(dictProp.DictationFileName), dictProp.MainDocumentFileName));
            }

            if (!String.IsNullOrEmpty(dictProp.XMLFileName))
            {
                dictationFilePaths.Add(dictProp.XMLFileName);
            }
            return dictationFilePaths;
        }

        /// <summary>
        /// Builds one status per entry that has hash info and skips null entries or those without
        /// it. sourceFolderId is overwritten only when at least one entry is an Update, using the
        /// prior cache items of those updates; otherwise the caller's value passes through
        /// unchanged.
        /// </summary>
        public virtual WebDriveFileClientStatusForUpload[] ConstructWebDriveFileClientStatuses(Guid dictationId, CacheItemChangeInfo[] dictationCacheItemChangeInfos, ref Guid sourceFolderId)
        {
            Trace.LogEnter("FileTransferControllerHelper", "ConstructWebDriveFileClientStatuses");
            List<WebDriveFileClientStatusForUpload> webDriveFileClientStatuses = new List<WebDriveFileClientStatusForUpload>();
            List<CacheItemChangeInfo> cacheItemChangeInfos = new List<CacheItemChangeInfo>();

            CacheItemChangeInfo oldCacheItemChangeInfo;
            foreach (CacheItemChangeInfo cacheItemChangeInfo in dictationCacheItemChangeInfos)
            {
                // Reset on each pass so an earlier Update's old entry is not collected a second
                // time for a later entry.
                oldCacheItemChangeInfo = null;
                if (cacheItemChangeInfo != null
                    && cacheItemChangeInfo.CacheItemInfoWithHash != null)
                {
                    webDriveFileClientStatuses.Add(CreateWebDriveFileClientStatus(dictationId, cacheItemChangeInfo, out oldCacheItemChangeInfo));
                }

                if (oldCacheItemChangeInfo != null)
                {
                    cacheItemChangeInfos.Add(oldCacheItemChangeInfo);
                }
            }

            if (cacheItemChangeInfos.Count > 0)
            {
                //Searching for an existing webfolder on the server
                sourceFolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(cacheItemChangeInfos.ToArray());
            }

            return webDriveFileClientStatuses.ToArray();
        }

        private WebDriveFileClientStatusForUpload CreateWebDriveFileClientStatus(Guid dictationId, CacheItemChangeInfo cacheItemChangeInfo, out CacheItemChangeInfo oldCacheItemChangeInfo)
        {
            Trace.LogEnter("FileTransferControllerHelper", "CreateWebDriveFileClientStatus");
            WebDriveFileInfoWithHash currentFile = null;
            WebDriveFileInfoWithHash originalFile = null;
            oldCacheItemChangeInfo = null;
            // A null operation means the item is unchanged, so the same descriptor serves as both
            // original and current.
            if (cacheItemChangeInfo.Operation == null)
            {
                originalFile = GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo);
                currentFile = originalFile;
            }
            else
            {
                switch (cacheItemChangeInfo.Operation.Value)
                {
                    case LocalCacheOperation.New:
                        {
                            // A new file has no original on the server side.
                            originalFile = null;
                            currentFile = GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo);
                            break;
                        }
                    case LocalCacheOperation.Update:
                        {
                            // The cache item as it was before the update is looked up; it is also
                            // handed back so the caller can find the existing web folder.
                            oldCacheItemChangeInfo = new CacheItemChangeInfo() { CacheItemInfoWithHash = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().GetOldCacheItemForCurrentlyUpdatedCacheItem(dictationId, cacheItemChangeInfo.CacheItemInfoWithHash) };
                            originalFile = GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(oldCacheItemChangeInfo);
                            currentFile = GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo);
                            break;
                        }
                    case LocalCacheOperation.Delete:
                        {
                            // Delete keeps only the original, and a null current file marks the
                            // removal.
                            originalFile = GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo);
                            currentFile = null;
                            break;
                        }
                    default:
                        {
                            // Any other operation value aborts the whole status construction.
                            throw new InvalidOperationException("Invalid cache item operation!");
                        }
                }
            }
            return new WebDriveFileClientStatusForUpload() { OriginalFile = originalFile, CurrentFile = currentFile };
        }

        /// <summary>
        /// Copies only name, hierarchy and hash; the entry must have CacheItemInfoWithHash set.
        /// </summary>
        private WebDriveFileInfoWithHash GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(CacheItemChangeInfo cacheItemChangeInfo)
        {
            return new WebDriveFileInfoWithHash()
            {
                Name = cacheItemChangeInfo.CacheItemInfoWithHash.FileName,
                Hierarchy = cacheItemChangeInfo.CacheItemInfoWithHash.Hierarchy,
                Hash = cacheItemChangeInfo.CacheItemInfoWithHash.Hash
            };
        }

        /// <summary>
        /// Constructs original WebDriveFileInfo instances from CacheItems
        /// </summary>
        /// <param name="allFilesChangeInfo">CacheItems data</param>
        /// <param name="xmlFileInfo">XML file to be constructed</param>
        /// <param name="otherFilesInfo">Other files to be constructed</param>
        public virtual void ConstructWebDriveFileInfo(CacheItemChangeInfo[] allFilesChangeInfo, out WebDriveFileInfoWithDictationId xmlFileInfo, out WebDriveFileInfoWithHash[] otherFilesInfo)
        {
            // Unlike the overload below, entries are used as given: a null entry throws, and only
            // entries without hash info are skipped.
            Trace.LogEnter("FileTransferControllerHelper", "ConstructWebDriveFileInfo");
            List<WebDriveFileInfoWithHash> otherFilesInfoList = new List<WebDriveFileInfoWithHash>();

            xmlFileInfo = null;

            foreach (CacheItemChangeInfo cacheItemChangeInfo in allFilesChangeInfo)
            {
                CacheItemInfoWithHash cacheItemInfoWithHash = cacheItemChangeInfo.CacheItemInfoWithHash;
                if (cacheItemInfoWithHash != null)
                {
                    // The extension match ignores case, so .XML counts; if several XML entries
                    // appear, the last one wins.
                    if (String.Compare(Path.GetExtension(cacheItemInfoWithHash.FileName), ".xml", true) == 0)
                    {
                        // Only the XML descriptor carries the DictationId.
                        xmlFileInfo = new WebDriveFileInfoWithDictationId()
                        {
                            Name = cacheItemInfoWithHash.FileName,
                            Hierarchy = cacheItemInfoWithHash.Hierarchy,
                            Hash = cacheItemInfoWithHash.Hash,
                            DictationId = cacheItemInfoWithHash.DictationId
                        };
                    }
                    else
                    {
                        otherFilesInfoList.Add(GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo));
                    }
                }
            }

            // Empty input yields a null xmlFileInfo and an empty array.
            otherFilesInfo = otherFilesInfoList.ToArray();
        }

        /// <summary>
        /// Constructs original WebDriveFileInfo instances from CacheItems
        /// </summary>
        /// <param name="allFilesInfo">CacheItems data</param>
        /// <param name="xmlFileInfo">XML file to be constructed</param>
        /// <param name="otherFilesInfo">Other files to be constructed</param>
        public virtual void ConstructWebDriveFileInfo(CacheItemInfo[] allFilesInfo, out WebDriveFileInfoWithDictationId xmlFileInfo, out WebDriveFileInfoWithHash[] otherFilesInfo)
        {
            Trace.LogEnter("FileTransferControllerHelper", "ConstructWebDriveFileInfo");
            List<WebDriveFileInfoWithHash> otherFilesInfoList = new List<WebDriveFileInfoWithHash>();

            xmlFileInfo = null;

            foreach (CacheItemInfo cacheItemInfo in allFilesInfo)
            {
                CacheItemChangeInfo cacheItemChangeInfo = null;
                try
                {
                    // Each item is looked up in the local cache; an item missing there is skipped
                    // instead of failing the whole call.
                    cacheItemChangeInfo = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().GetCacheItem(cacheItemInfo);
                }
                catch (CacheItemNotFoundException)
                {
                    cacheItemChangeInfo = null;
                }

                if (cacheItemChangeInfo != null
                    && cacheItemChangeInfo.CacheItemInfoWithHash != null)
                {
                    CacheItemInfoWithHash cacheItemInfoWithHash = cacheItemChangeInfo.CacheItemInfoWithHash;
                    if (String.Compare(Path.GetExtension(cacheItemInfoWithHash.FileName), ".xml", true) == 0)
                    {
                        xmlFileInfo = new WebDriveFileInfoWithDictationId()
                        {
                            Name = cacheItemInfoWithHash.FileName,
                            Hierarchy = cacheItemInfoWithHash.Hierarchy,
                            Hash = cacheItemInfoWithHash.Hash,
                            DictationId = cacheItemInfoWithHash.DictationId
                        };
                    }
                    else
                    {
                        otherFilesInfoList.Add(GetWebDriveFileInfoWithHashFromCacheItemChangeInfo(cacheItemChangeInfo));
                    }
                }
            }

            otherFilesInfo = otherFilesInfoList.ToArray();
        }

        /// <summary>
        /// Uploads the file in chunks
        /// </summary>
        /// <param name="transferId">Transfer id</param>
        /// <param name="folderId">WebFolder identifier</param>
        /// <param name="dictationFilePath">Path of the file to upload</param>
        /// <param name="expectedFileHash">Expected hash of the file</param>
        /// <param name="isCancelable">Flag for togging cancellation support in the dialog</param>
        /// <returns></returns>
        public virtual bool UploadFileChunks(Guid folderId, string transferId, string dictationFilePath, byte[] expectedFileHash, IWebDriveViewBase webDriveView, bool isCancelable)
        {
            Trace.LogEnter("FileTransferControllerHelper", "UploadFileChunks", "dictationFilePath: {0}", dictationFilePath);
            AzureController webClient = ObjectFactory.GetInstance<AzureController>();
            string dictationName = Path.GetFileName(dictationFilePath);

            // Reports 0 before the file is even opened.
            OnTransferProgress(dictationName, 0);

            long totalFileLength = 0;
            int progressValue = 0;
            using (Stream source = ObjectFactory.GetInstance<IOOperation>().OpenFile(dictationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                //Encryption/write
                totalFileLength = source.Length;

                // A fresh upload token is requested on every call, tying the signature blob to
                // this folder and transfer id.
                FileTransferToken fileTransferToken = webClient.SELiveServiceClient.GetBlobReferenceForUpload(folderId, transferId);
                UnsealedCloudBlockBlob blob = webClient.CreateSharedAccessSignatureBlob(fileTransferToken);

                long worked = 0;

                // One buffer is reused for every read; a full chunk is passed as is, and only a
                // short final chunk is copied.
                byte[] lastData = new byte[FileTransferControllerEncryptDecryptBase.ChunkSize];
                FileTransferControllerEncryption encryption = ObjectFactory.GetInstance<FileTransferControllerEncryption>(false, webDriveView.BlobPassword);
                Stream sourceEncoStream = webClient.OpenBlobStreamForWrite(blob);
                using (sourceEncoStream)
                {
                    try
                    {
                        encryption.Init(sourceEncoStream);
                        int currentChunkIndex = 0;
                        int currentSize = 0;
                        for (; (currentSize = source.Read(lastData, 0, FileTransferControllerEncryptDecryptBase.ChunkSize)) != 0; )
                        {
                            // Abort is checked before each chunk; returning here still runs the
                            // finally block below but skips the hash check.
                            if (isCancelable && webDriveView.IsProgressAborted)
                            {
                                // Transfer was aborted
                                return false;
                            }

                            byte[] dataToEncrypt = currentSize == FileTransferControllerEncryptDecryptBase.ChunkSize
                                ? lastData
                                : lastData.Take(currentSize).ToArray();

                            // Allows up to NumberOfRetries attempts and rethrows after the last,
                            // e.g. failures on attempts 0 to 3 cost four 500 ms sleeps before
                            // attempt 4.
                            for (int currentEncryptAttempt = 0; currentEncryptAttempt < NumberOfRetries; ++currentEncryptAttempt)
                            {
                                Stopwatch encryptTimer = Stopwatch.StartNew();
                                try
                                {
                                    encryption.DoEncryptDecryptChunk(dataToEncrypt);
                                    encryptTimer.Stop();
                                    // Encryption done -> exit, no need to retry
                                    break;
                                }
                                catch
                                {
                                    encryptTimer.Stop();
                                    Trace.Log(string.Format("UploadFileChunks attempt #{0} took {1} millisecs",
                                        currentEncryptAttempt, encryptTimer.ElapsedMilliseconds));

                                    if (currentEncryptAttempt == NumberOfRetries - 1)
                                    {
                                        // We already tried to many times -> rethrow the exception
                                        throw;
                                    }
                                    Thread.Sleep(500);
                                }
                            }

                            ++currentChunkIndex;
                            //////////////////////////////////////////////////////////////////////////
                            // Progress reporting
                            worked += currentSize;
                            // Percentage of bytes read, e.g. 3 MB of 8 MB gives 37 after integer
                            // division; an empty file never enters the loop, so a zero length is
                            // never divided by.
                            int currentProgressValue = (int)((worked * 100) / totalFileLength);
                            progressValue = IncrementProgressValue(dictationName, currentProgressValue, progressValue);
                        }
                    }
                    finally
                    {
                        // Runs on success, abort and failure alike: the encryption is ended before
                        // the blob stream is closed, then deinitialized.
                        encryption.EndEncryptDecryptChunk();
                        sourceEncoStream.Close();
                        encryption.DeInit();
                    }
                }

                // Check the file hash on the client
                source.Seek(0, SeekOrigin.Begin);
                // The hash is computed over the local source stream, rewound to its start, and
                // compared byte by byte with expectedFileHash; a mismatch throws with both a
                // technical and a localized message.
                byte[] localFileHash = ObjectFactory.GetInstance<WebDriveUtility>().ComputeHash(source);
                if (!localFileHash.SequenceEqual(expectedFileHash))
                {
                    throw new CorruptedHashException(
                        string.Format("The content of {0} has been corrupted during the upload process. Please upload the dictation again.", dictationName),
                        string.Format(Resources.ErrorCorruptedHashMessage, dictationName));
                }
            }

            return true;
        }


        /// <summary>
        /// Downloads the file in chunks
        /// </summary>
        /// <param name="cacheItemInfo">File data</param>
        /// <param name="localFolderPath">Folder path where the file will be saved to</param>
        /// <param name="webDriveView">WebDrive view instance</param>
        public virtual void DownloadFileChunks(CacheItemInfo cacheItemInfo, string localFolderPath, IWebDriveViewBase webDriveView)
        {
            Trace.LogEnter("FileTransferControllerHelper", "DownloadFileChunks", "{0}", cacheItemInfo.FileName);

            // The data goes first to a sibling file with a .tmp suffix, so the target is replaced
            // only after a complete pass.
            string destination = Path.Combine(localFolderPath, cacheItemInfo.FileName);
            string destinationTemporary = destination + ".tmp";

            IOOperation fileOperation = ObjectFactory.GetInstance<IOOperation>();
            AzureController webClient = ObjectFactory.GetInstance<AzureController>();

            try
            {
                // create folder if needed
                if (!fileOperation.DirectoryExists(localFolderPath))
                {
                    fileOperation.CreateDirectory(localFolderPath);
                }

                long currentFilePosition = 0;
                long sourceDataLength = 0;
                string currentBlobReference = string.Empty;
                // Kept across restarts so that progress events never go backwards after a retry.
                int reportedMaxProgressValue = 0;

                OnTransferProgress(cacheItemInfo.FileName, 0);

                // download in chunks
                while (true)
                {
                    // Each pass writes the file anew: a new decryptor restarts the cipher chain
                    // at the first block, so a pass restarted after token expiry starts over.
                    using (Stream destinationDecoStream = fileOperation.OpenFile(destinationTemporary, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // Decryptor's reading must be chunk-wise otherwise performance drops dramatically
                        try
                        {
                            try
                            {
                                // A new download token is requested on every pass, which lets a
                                // pass after an expired signature succeed.
                                FileTransferToken fileTransferToken = webClient.SELiveServiceClient.GetBlobReferenceForDownload(cacheItemInfo.WebDriveFolderId, new WebDriveFileInfoBase() { Name = cacheItemInfo.FileName, Hierarchy = cacheItemInfo.Hierarchy });

                                // Position restarts at 0 because FileMode.Create recreated the
                                // destination empty for this pass.
                                currentFilePosition = 0;
                                currentBlobReference = fileTransferToken.BlobReference;

                                UnsealedCloudBlockBlob blob = webClient.CreateSharedAccessSignatureBlob(fileTransferToken);

                                FileTransferControllerDecryption decryption = ObjectFactory.GetInstance<FileTransferControllerDecryption>(false, webDriveView.BlobPassword);
                                decryption.Init(destinationDecoStream);

                                Stream source = webClient.OpenBlobStreamForRead(blob);
                                using (source)
                                {
                                    // The length is read once per pass and serves as the progress
                                    // denominator.
                                    sourceDataLength = source.Length;

                                    byte[] buffer;
                                    int count;
                                    while (true)
                                    {
                                        buffer = new byte[FileTransferControllerEncryptDecryptBase.ChunkSize];
                                        // Seeking to currentFilePosition on each read keeps
                                        // the blob stream at the offset reached in this pass.
                                        source.Seek(currentFilePosition, SeekOrigin.Begin);
                                        count = source.Read(buffer, 0, FileTransferControllerEncryptDecryptBase.ChunkSize);

                                        // A zero-length read ends the pass; a short read is
                                        // trimmed so the decryptor gets only real bytes.
                                        if (count == 0)
                                        {
                                            break;
                                        }
                                        else if (count < FileTransferControllerEncryptDecryptBase.ChunkSize)
                                        {
                                            buffer = buffer.Take(count).ToArray();
                                        }

                                        // Decrypt a piece of file
                                        decryption.DoEncryptDecryptChunk(buffer);

                                        currentFilePosition += count;

                                        // E.g. 2 MB read of a 5 MB blob gives 40; an empty blob
                                        // breaks out before this division.
                                        int currentProgressValue = (int)(currentFilePosition * 100 / sourceDataLength);
                                        reportedMaxProgressValue = IncrementProgressValue(cacheItemInfo.FileName, currentProgressValue, reportedMaxProgressValue);
                                    }
                                }                                
                                // Reached only once the whole blob is read; a failure skips both
                                // calls.
                                decryption.EndEncryptDecryptChunk();
                                decryption.DeInit();
                            }
                            catch (Exception ex)
                            {                                
                                // An expired signature restarts the outer loop: the finally closes
                                // this stream, and the next pass truncates the .tmp file by
                                // reopening it with Create.
                                if (ObjectFactory.GetInstance<WebDriveUtility>().IsSharedAccessSignatureExpiredException(ex))
                                {
                                    // Shared Access Signature token expired -> try again
                                    continue;
                                }

                                // Any other error leaves the loop, and the outer finally then
                                // removes the .tmp file.
                                throw ex;
                            }
                        }
                        finally
                        {
                            destinationDecoStream.Close();
                        }

                        // Reached only after a complete pass, ending the retry loop.
                        break;
                    }
                }

                // write data to newly created file
                fileOperation.DeleteFile(destination);
                // Runs only after a complete pass, so a failed download leaves any earlier file at
                // destination untouched.
                fileOperation.MoveFile(destinationTemporary, destination);
            }
            finally
            {
                // Removes the partial .tmp file after a failure; after success the move has
                // already taken it away.
                if (fileOperation.FileExists(destinationTemporary))
                {
                    fileOperation.DeleteFile(destinationTemporary);
                }
                // 100 is reported even when the download failed, which closes the progress for
                // that file.
                OnTransferProgress(cacheItemInfo.FileName, 100);
            }
        }

        /// <summary>
        /// Raises TransferProgress only when there is a subscriber.
        /// </summary>
        private void OnTransferProgress(string fileName, int percent)
        {
            if (TransferProgress != null)
            {
                TransferProgress(fileName, percent);
            }
        }

        private int IncrementProgressValue(string fileName, int currentProgressValue, int reportedMaxProgressValue)
        {
            // Caps at 100 and reports only increases, e.g. with 40 reported, 38 raises nothing and
            // returns 40, while 45 raises and returns 45.
            currentProgressValue = Math.Min(currentProgressValue, 100);
            if (currentProgressValue > reportedMaxProgressValue)
            {
                reportedMaxProgressValue = currentProgressValue;
                OnTransferProgress(fileName, reportedMaxProgressValue);
            }
            return reportedMaxProgressValue;
        }
    }
}
