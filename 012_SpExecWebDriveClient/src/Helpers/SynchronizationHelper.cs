/*
 * Brings one dictation's local webfolder copy in line with the server, pushes pending local
 * dictation changes to the server, and deletes dictations on the client. Server-to-client syncing
 * asks FileTransferController for the files to download and delete, then applies them under the
 * webfolder's local path, recording each step through LocalCacheHelper. Client-to-server syncing
 * reads pending cache items, skips dictations the server already matches, then deletes or uploads
 * them and finalizes their cached operations. Each transfer attaches a progress handler that
 * writes to the IWebDriveViewBase and detaches it again in a finally block.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Helpers
{
  /// <summary>
  /// Class to encapsulate synchronization functionality
  /// </summary>
  public class SynchronizationHelper
  {
    /// <summary>
    /// Synchronizes the dictation from server.
    /// </summary>
    /// <param name="dictationCacheItems">The dictation cache items.</param>
    /// <param name="webDriveViewBase">The web drive view base.</param>
    /// <param name="fileTypes">The file types.</param>
    /// <returns>
    /// List of all changed files
    /// </returns>
    public virtual string[] SynchronizeDictationFromServer(CacheItemInfo[] dictationCacheItems, IWebDriveViewBase webDriveViewBase, GetWebDriveFileTypes fileTypes = GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document)
    {
      Trace.LogEnter("SynchronizationHelper", "SynchronizeDictationFromServer");
      var webfolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
      var changesResult = ObjectFactory.GetInstance<FileTransferController>().GetChangesForDictation(webfolderId, dictationCacheItems, webDriveViewBase);
      // A null change set means there is nothing to apply, so an empty array is returned instead
      // of null.
      if (changesResult != null)
      {
        return SynchronizeDictationFilesFromServer(changesResult.FilesToDownload, changesResult.FilesToDelete, webfolderId, webDriveViewBase, fileTypes);
      }
      return new string[0];
    }

    /// <summary>
    /// Synchronizes the dictation from server.
    /// </summary>
    /// <param name="filesToDownload">The files to download.</param>
    /// <param name="filesToDelete">The files to delete.</param>
    /// <param name="webfolderId">The webfolder id.</param>
    /// <param name="webDriveViewBase">The web drive view base.</param>
    /// <param name="fileTypes">Only selected file types gets downloaded from server</param>
    /// <returns>List of all changed files</returns>
    public virtual string[] SynchronizeDictationFilesFromServer(
      WebDriveFileInfoWithDictationId[] filesToDownload, 
      WebDriveFileInfoWithHash[] filesToDelete, 
      Guid webfolderId, 
      IWebDriveViewBase webDriveViewBase, 
      GetWebDriveFileTypes fileTypes = GetWebDriveFileTypes.Xml | GetWebDriveFileTypes.Audio | GetWebDriveFileTypes.Document)
    {
      Trace.LogEnter("SynchronizationHelper", "SynchronizeDictationFilesFromServer");

      var fileTransfer = ObjectFactory.GetInstance<FileTransferController>();
      Action<string, int> copyFile = (fileName, progress) =>
                                     {
                                       webDriveViewBase.UpdateProgressText(
                                         string.Format(Resources.DownloadingFile, fileName));
                                       webDriveViewBase.UpdateProgressPercent(progress);
                                     };
      // When WebDriveUtility judges the pair of file lists corrupt, nothing is deleted or
      // downloaded; no progress handler is attached yet, so returning here needs no cleanup.
      if (ObjectFactory.GetInstance<WebDriveUtility>().IsDictationCorrupt(filesToDownload, filesToDelete))
      {
        return new string[0];
      }

      // Attached only after the corrupt check; the finally block below detaches it so the handler
      // does not stay on the controller after this call.
      fileTransfer.TextAndPercentTransferProgress += copyFile;

      try
      {
        int subscriptionId = webDriveViewBase.SubscriptionId;
        string webFolder =
          ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(
            subscriptionId, webfolderId);
        // Collects file names, not paths, each once; a name touched by both a delete and a
        // download, or present in two hierarchies, appears a single time in the result.
        var markedFilesForSynchronization = new List<string>();

        // Deletions run before downloads. Each file has its own try/catch, so a failing file is
        // logged and the loop goes on with the next one.
        if (filesToDelete != null)
        {
          foreach (var webDriveFilesToDelete in filesToDelete)
          {
            try
            {
              var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
              var filePathToDelete = Path.Combine(webFolder, @webDriveFilesToDelete.Hierarchy, @webDriveFilesToDelete.Name);
              // Hierarchy and Name come from the server list; a combined path that resolves
              // outside webFolder throws here before any cache lookup or deletion, and the catch
              // below only logs it.
              if (!IsPathInsideFolder(webFolder, filePathToDelete))
              {
                throw new InvalidOperationException(string.Format("File path '{0}' is outside of the webfolder.", filePathToDelete));
              }
              var cacheItemInfo = new CacheItemInfoWithoutId(webDriveFilesToDelete.Name, webDriveFilesToDelete.Hierarchy, webfolderId, subscriptionId);
              // The delete entry carries no dictation id, so it is looked up from the cache items
              // sharing this name, hierarchy, webfolder and subscription.
              var cacheItemChangeInfos = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().GetCacheItemsOfDictation(cacheItemInfo);
              var dictationId = localCacheHelper.GetDictationIdForDictation(cacheItemChangeInfos);
              localCacheHelper.DeleteFileWithCacheRegistration(
                  dictationId,
                  cacheItemInfo,
                  filePathToDelete, webDriveViewBase);
              if (!markedFilesForSynchronization.Contains(@webDriveFilesToDelete.Name))
              {
                markedFilesForSynchronization.Add(@webDriveFilesToDelete.Name);
              }
            }
            catch (Exception ex)
            {
              Trace.LogError(ex);
            }
          }
        }
        if (filesToDownload != null)
        {
          foreach (var webDriveFilesToDownload in filesToDownload)
          {
            // Files filtered out by fileTypes are skipped silently and are not added to the
            // result.
            if (IsFileDownloadable(webDriveFilesToDownload.Name, fileTypes))
            {
              try
              {
                // An empty DictationId is replaced by a fresh Guid, so the new cache entry always
                // has a non-empty id.
                var dictationId = webDriveFilesToDownload.DictationId == Guid.Empty
                                    ? Guid.NewGuid()
                                    : webDriveFilesToDownload.DictationId;
                var cacheItemInfo = new CacheItemInfo(dictationId, webDriveFilesToDownload.Name, webDriveFilesToDownload.Hierarchy, webfolderId, subscriptionId);
                var destinationDictationPath = Path.Combine(webFolder, webDriveFilesToDownload.Hierarchy);
                var destinationFilePath = Path.Combine(destinationDictationPath, webDriveFilesToDownload.Name);
                // Both the folder must stay under webFolder and the file under that folder; with
                // an empty Hierarchy the folder equals webFolder, which IsPathInsideFolder
                // accepts.
                if (!IsPathInsideFolder(webFolder, destinationDictationPath) || !IsPathInsideFolder(destinationDictationPath, destinationFilePath))
                {
                  throw new InvalidOperationException(string.Format("File path '{0}' is outside of the webfolder.", destinationFilePath));
                }

                // Progress of this download reaches the view through the handler attached above.
                ObjectFactory.GetInstance<LocalCacheHelper>().DownloadFileWithCacheRegistrationIfLocalFileHasNoOperation(
                  cacheItemInfo,
                  destinationDictationPath, webDriveViewBase, fileTransfer);
                if (!markedFilesForSynchronization.Contains(@webDriveFilesToDownload.Name))
                {
                  markedFilesForSynchronization.Add(@webDriveFilesToDownload.Name);
                }
              }
              catch (Exception ex)
              {
                Trace.LogError(ex);
              }
            }
          }
        }
        return markedFilesForSynchronization.ToArray();
      }
      finally
      {
        fileTransfer.TextAndPercentTransferProgress -= copyFile;
      }
    }

    /// <summary>
    /// Normalizes both paths with GetFullPath, which resolves '..' segments, ends each with a
    /// single separator, then does a case-insensitive prefix test. For example, base C:\Web and
    /// path C:\Web\a\..\..\Other\x.wav become C:\Web\ and C:\Other\x.wav\, so the result is false.
    /// The added separator keeps C:\WebX from matching C:\Web, while an equal path passes. A null
    /// or empty argument stands for the current directory.
    /// </summary>
    private static bool IsPathInsideFolder(string baseFolder, string path)
    {
      var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      var fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path)
        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// An .xml extension passes whatever fileTypes holds, compared after lowercasing so NOTE.XML
    /// counts too. Any other name passes only when its kind has its flag set: a media name needs
    /// IsAudioNeeded, a non-media name needs IsDocumentNeeded.
    /// </summary>
    private bool IsFileDownloadable(string filename, GetWebDriveFileTypes fileTypes)
    {
      if (Path.GetExtension(filename.ToLower()) == ".xml")
      {
        return true;
      }
      var isMediaFileName = ExtensionConstants.fileHasMediaExtension(filename);
      if (isMediaFileName && fileTypes.IsAudioNeeded())
      {
        return true;
      }
      if (!isMediaFileName && fileTypes.IsDocumentNeeded())
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Synchronizes from client.
    /// </summary>
    /// <param name="webDriveViewBase">The web drive view base.</param>
    public virtual void SynchronizeFromClient(IWebDriveViewBase webDriveViewBase)
    {
      Trace.LogEnter("SynchronizationHelper", "SynchronizeDictationFromClient");
      // Each element is the CacheItemChangeInfo array of one pending dictation that is not in the
      // upload queue; the view's background and SR queue flags are passed through as filters.
      var pendingDictations = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>().GetPendingDictationCacheItemsNotInUploadQueue(webDriveViewBase.SubscriptionId, webDriveViewBase.ExcludeBackgroundProcessedItems, webDriveViewBase.IsSRQueueRunning);

      if (pendingDictations == null)
      {
        return;
      }

      var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
      // Holds the dictation being processed so a failure can be reported together with it.
      CacheItemChangeInfo[] currentPendingDictation = null;

      try
      {
        foreach (var pendingDictation in pendingDictations)
        {
          currentPendingDictation = pendingDictation;
          var webfolderId = localCacheHelper.GetWebfolderIdForDictation(pendingDictation);
          var webFolder = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(webDriveViewBase.SubscriptionId, webfolderId);
          var dictationId = localCacheHelper.GetDictationIdForDictation(pendingDictation);
          // Lazy query over the items that carry an operation; each ToArray call below evaluates
          // it again.
          var relevantCacheItems = pendingDictation.Where(pendingCacheItem => pendingCacheItem.Operation != null).Select(pendingCacheItem => pendingCacheItem.CacheItemInfoWithHash);
          // A dictation whose upload had already begun and which the server reports as unchanged
          // is not sent a second time.
          var dictationAlreadySynchronized = CheckIfDictationAlreadySynchronized(pendingDictation, relevantCacheItems.ToArray(), webfolderId, webDriveViewBase);

          if (!dictationAlreadySynchronized)
          {
            var fileTransferring = ObjectFactory.GetInstance<FileTransferController>();
            // A dictation whose items are all deletions is deleted on the server as a whole; any
            // other mix of operations is uploaded.
            if (pendingDictation.All(p => p.Operation == LocalCacheOperation.Delete))
            {
              Action<string> copyFile = fileName => webDriveViewBase.UpdateProgressText(string.Format(Resources.DeletingFile, fileName));
              try
              {
                fileTransferring.TextTransferProgress += copyFile;
                fileTransferring.DeleteDictation(webfolderId, pendingDictation);
              }
              finally
              {
                fileTransferring.TextTransferProgress -= copyFile;
              }
            }
            else
            {
              Action<string, int> copyFile = (fileName, progress) =>
                                             {
                                               webDriveViewBase.UpdateProgressText(string.Format(Resources.UploadingFile, fileName));
                                               webDriveViewBase.UpdateProgressPercent(progress);
                                             };
              try
              {
                fileTransferring.TextAndPercentTransferProgress += copyFile;
                // The begin-upload mark is set before UploadDictation;
                // CheckIfDictationAlreadySynchronized requires it on every item before it asks the
                // server.
                localCacheHelper.SetBeginUploadStartedOfDictation(relevantCacheItems.ToArray());
                fileTransferring.UploadDictation(dictationId.Value, webfolderId, webFolder, pendingDictation, webDriveViewBase, false);
              }
              finally
              {
                fileTransferring.TextAndPercentTransferProgress -= copyFile;
              }
            }
          }
          // Runs for skipped dictations too, so the cached operations of a dictation found already
          // synchronized are finalized as well.
          localCacheHelper.FinalizeCachedOperations(relevantCacheItems.ToArray());
        }
      }
      catch (Exception ex)
      {
        // The failing dictation is wrapped in SynchronizeFromClientException so callers know which
        // one broke; the loop stops at the first failure and later dictations are not attempted.
        if (currentPendingDictation != null)
        {
          throw new SynchronizeFromClientException(currentPendingDictation, ex);
        }
        throw;
      }
    }

    /// <summary>
    /// Synchronizes the dictation from upload queue.
    /// </summary>
    /// <param name="dictationId">The dictation id.</param>
    /// <param name="webDriveView">The web drive view.</param>
    /// <returns><c>True</c> if syncing is succesful, <c>False</c> otherwise.</returns>
    public virtual bool SynchronizeDictationFromUploadQueue(Guid dictationId, IWebDriveViewBase webDriveView)
    {
      Trace.LogEnter("SynchronizationHelper", "SynchronizeDictationFromUploadQueue", "{0}", new object[] { dictationId });

      var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
      // Loaded outside the try, so an exception thrown here propagates without being wrapped.
      var pendingDictation = localCacheHelper.GetCacheItemsOfDictation(dictationId);

      try
      {
        var webfolderId = localCacheHelper.GetWebfolderIdForDictation(pendingDictation);
        var webFolder = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(webDriveView.SubscriptionId, webfolderId);
        Action<string, int> copyFile = (fileName, progress) =>
                                       {
                                         webDriveView.UpdateProgressText(string.Format(Resources.UploadingFile, fileName));
                                         webDriveView.UpdateProgressPercent(progress);
                                       };
        var relevantCacheItems = pendingDictation.Where(pendingCacheItem => pendingCacheItem.Operation != null).Select(pendingCacheItem => pendingCacheItem.CacheItemInfoWithHash);
        var dictationAlreadySynchronized = CheckIfDictationAlreadySynchronized(pendingDictation, relevantCacheItems.ToArray(), webfolderId, webDriveView);

        if (!dictationAlreadySynchronized)
        {
          var fileTransferring = ObjectFactory.GetInstance<FileTransferController>();
          try
          {
            fileTransferring.TextAndPercentTransferProgress += copyFile;
            localCacheHelper.SetBeginUploadStartedOfDictation(relevantCacheItems.ToArray());
            var success = fileTransferring.UploadDictation(dictationId, webfolderId, webFolder, pendingDictation, webDriveView, true);
            // On a failed upload the method returns before finalizing and before removing the
            // dictation from the upload queue; the finally block still detaches the handler.
            if (!success)
            {
              return false;
            }
          }
          finally
          {
            fileTransferring.TextAndPercentTransferProgress -= copyFile;
          }
        }

        // Reached either after a successful upload or when the server already matched the cache.
        localCacheHelper.FinalizeCachedOperations(relevantCacheItems.ToArray());

        //removeDictationFromQueue if all changes uploaded and confirmed
        localCacheHelper.RemoveDictationFromUploadQueue(dictationId);

        return true;
      }
      catch(Exception ex)
      {
        if (pendingDictation != null)
        {
          throw new SynchronizeFromClientException(pendingDictation, ex);
        }
        throw;
      }
    }

    /// <summary>
    /// Deletes the dictation on client.
    /// </summary>
    /// <param name="dictationId">The dictation id.</param>
    /// <param name="dictationCacheItems">The dictation cache items.</param>
    /// <param name="webDriveViewBase">The web drive view base.</param>
    public virtual void DeleteDictationOnClient(Guid dictationId, CacheItemInfo[] dictationCacheItems, IWebDriveViewBase webDriveViewBase)
    {
      Trace.LogEnter("SynchronizationHelper", "DeleteDictationOnClient");
      var webfolderId = ObjectFactory.GetInstance<LocalCacheHelper>().GetWebfolderIdForDictation(dictationCacheItems);
      var webFolder = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(webDriveViewBase.SubscriptionId, webfolderId);
      // Every cache item is deleted through LocalCacheHelper under the caller's dictationId, with
      // its file path built from webFolder, Hierarchy and FileName.
      foreach (var cacheItemInfo in dictationCacheItems)
      {
        var filePath = Path.Combine(webFolder, cacheItemInfo.Hierarchy, cacheItemInfo.FileName);
        ObjectFactory.GetInstance<LocalCacheHelper>().DeleteFileWithCacheRegistration(dictationId, cacheItemInfo, filePath, webDriveViewBase);
      }
    }

    /// <summary>
    /// Check if dictation on cache and on server are same, to make sure it does not be uploaded for the second time
    /// </summary>
    /// <param name="pendingDictation"></param>
    /// <param name="relevantCacheItems"></param>
    /// <param name="dictationWebfolderId"></param>
    /// <param name="webDriveViewBase"></param>
    /// <returns></returns>
    public virtual bool CheckIfDictationAlreadySynchronized(CacheItemChangeInfo[] pendingDictation, CacheItemInfoWithHash[] relevantCacheItems, Guid dictationWebfolderId, IWebDriveViewBase webDriveViewBase)
    {
      // The server is asked only when every pending item has BeginUploadStarted set; an empty
      // array passes this test, since All is true for no items.
      if (pendingDictation.All(p => p.BeginUploadStarted != null))
      {
        var changesResult = ObjectFactory.GetInstance<FileTransferController>().GetChangesForDictation(dictationWebfolderId, relevantCacheItems, webDriveViewBase);

        if (changesResult != null)
        {
          // Only two non-null, empty lists count as nothing differing; a null list, a null result
          // or any listed file yields false.
          if ((changesResult.FilesToDownload != null && changesResult.FilesToDownload.Length == 0) &&
            (changesResult.FilesToDelete != null && changesResult.FilesToDelete.Length == 0))
          {
            //Dictation already sync
            return true;
          }
        }
      }
      return false;
    }
  }
}
