using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Controls;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Interfaces.Dictionary;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Model;
using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    public class CopyDictationVM : MultipleDictationOperationVMBase
    {
        public CopyDictationVM(IWebDriveViewBase copyDictationView)
            : base(copyDictationView)
        {
            Trace.LogEnter("CopyDictationVM", "CopyDictationVM");
        }

        /// <summary>
        /// Copies a dictation to either WebDrive or local storage.
        /// </summary>
        /// <param name="dictationFilePath">Source dictation path.</param>
        /// <param name="setNewlyArrivedFlag">If this is true all files in the target folder will be marked with NewlyArrived flag. Otherwise only the dictation file will be marked.</param>
        /// <returns>True operation completed successfully, otherwise false.</returns>
        public bool DoCopy(string dictationFilePath, bool setNewlyArrivedFlag)
        {
            Trace.LogEnter("CopyDictationVM", "CopyDictation", "{0}", dictationFilePath);

            try
            {
                // If target folder is not a WebDrive folder we will not do anything
                if (!ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictationFilePath))
                {
                    // Returning true lets callers treat copies outside WebDrive as completed, even
                    // though nothing was done here.
                    return true;
                }

                MainController controller = ObjectFactory.GetInstance<MainController>();

                // The cache items are built before the online/offline check, so both branches use
                // the same XML, audio and document hashes.
                CacheItemInfoWithHash[] filesToSync = controller.CreateCacheItemsOfDictation(dictationFilePath, _webDriveViewBase, RecalculateHashFileTypes.Xml | RecalculateHashFileTypes.Audio | RecalculateHashFileTypes.Document);
                // When offline, the dictation is recorded only in the local cache and nothing is
                // uploaded.
                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    ObjectFactory.GetInstance<LocalCacheHelper>().UpdateDictationInLocalCache(filesToSync.GetDictationId(), filesToSync, setNewlyArrivedFlag, false);
                }
                else
                {
                    // Update progress text
                    _webDriveViewBase.UpdateProgressText(string.Format(Resources.CopyingDictationToSELive, Path.GetFileName(dictationFilePath)));
                    // setNewlyArrivedFlag is passed on unchanged, as in the offline branch, so
                    // both modes mark newly arrived files the same way.
                    controller.UploadDictation(filesToSync, _webDriveViewBase, setNewlyArrivedFlag);
                }
            }
            catch (Exception exp)
            {
                _webDriveViewBase.HandleExceptions(exp);
                // Any failure in hashing, caching or uploading is reported through the view and
                // turned into false.
                return false;
            }

            return true;
        }
    }
}
