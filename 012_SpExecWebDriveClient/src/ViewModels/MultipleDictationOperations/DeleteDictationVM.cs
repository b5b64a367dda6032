/*
 * Deletes one dictation and reports the outcome as a DeleteResult, choosing the path from the
 * view's dequeue result and the connection state. The view first tries to take the dictation out
 * of the upload queue, and if it cannot, the deletion is refused. A dequeued dictation, or a newly
 * created one while offline, is deleted through the view and registered as deleted in the local
 * cache. An existing dictation while online is deleted through the view and then through
 * MainController. Exceptions go to the view's HandleExceptions and become ErrorOccured.
 */
using System;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.Exceptions;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec.Core;
using System.IO;


namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// The sub viewmodel for deleting the dictation.
    /// </summary>
    public class DeleteDictationVM : MultipleDictationOperationVMBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteDictationVM"/> class.
        /// </summary>
        /// <param name="deleteDictationView">The delete dictation view.</param>
        public DeleteDictationVM(IDeleteDictationView deleteDictationView)
            : base(deleteDictationView)
        {
            Trace.LogEnter("DeleteDictationVM", "DeleteDictationVM");
        }

        /// <summary>
        /// Deletes the specified dictation file path.
        /// </summary>
        /// <param name="dictationFilePath">The dictation file path.</param>
        /// <returns>Success if succeeded</returns>
        public DeleteResult Delete(string dictationFilePath)
        {
            Trace.LogEnter("DeleteDictationVM", "Delete", "{0}", dictationFilePath);

            try
            {
                // The constructor takes an IDeleteDictationView and hands it to the base class,
                // which is why the stored view is cast back here.
                IDeleteDictationView deleteDictationView = (_webDriveViewBase as IDeleteDictationView);

                DequeueForDeleteResult deqResult = deleteDictationView.DequeueDictation(dictationFilePath);
                // A dictation that cannot be dequeued is reported as being uploaded, and nothing
                // is deleted.
                if (deqResult == DequeueForDeleteResult.CannotDequeue)
                {
                    return DeleteResult.FailedBecauseBeingUploaded;
                }
                else
                {
                    MainController mainController = ObjectFactory.GetInstance<MainController>();

                    CacheItemInfoWithHash[] cacheItemsOfDeletedDictation = null;

                    if (deqResult == DequeueForDeleteResult.Dequeued)
                    {
                        _webDriveViewBase.UpdateProgressText(string.Format(Resources.DeletingFile, Path.GetFileName(dictationFilePath)));

                        //deleting locally cached files
                        LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
                        
                        // Cache items are created before the view deletes the dictation, so their
                        // hashes come from the files still at that path. The online branch below
                        // reverses this order and recalculates no hashes.
                        cacheItemsOfDeletedDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                        deleteDictationView.DeleteDictation(dictationFilePath);
                        localCacheHelper.SetDictationDeleteWithCacheRegistration(cacheItemsOfDeletedDictation);

                        // A dequeued dictation returns here, with no connection check and no
                        // MainController.DeleteDictation call.
                        return DeleteResult.Success;
                    }

                    //deletion while offline is only possible for newly created dictations
                    if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                    {
                        LocalCacheHelper localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();

                        cacheItemsOfDeletedDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);

                        // Offline, only a newly created dictation may be deleted; any other
                        // dictation throws OfflineModeException and ends as ErrorOccured.
                        if (localCacheHelper.IsNewlyCreatedDictation(cacheItemsOfDeletedDictation))
                        {
                            deleteDictationView.DeleteDictation(dictationFilePath);
                            localCacheHelper.SetDictationDeleteWithCacheRegistration(cacheItemsOfDeletedDictation);
                        }
                        else
                        {
                            throw new OfflineModeException();
                        }
                    }
                    else
                    {
                        _webDriveViewBase.UpdateProgressText(string.Format(Resources.DeletingFile, Path.GetFileName(dictationFilePath)));
                        deleteDictationView.DeleteDictation(dictationFilePath);
                        // These items are built after the view's delete, without hash
                        // recalculation, and are passed with the view to
                        // MainController.DeleteDictation.
                        cacheItemsOfDeletedDictation = mainController.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.None);
                        mainController.DeleteDictation(cacheItemsOfDeletedDictation, _webDriveViewBase);
                    }
                }

            }
            catch (Exception ex)
            {
                _webDriveViewBase.HandleExceptions(ex);
                return DeleteResult.ErrorOccured;
            }

            // Reached after the offline or online deletion completes; a thrown exception returns
            // ErrorOccured instead.
            return DeleteResult.Success;
        }
    }
}
