using System;
using SpExec.WebDrive.Client.BackupWebDriveFolder;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    /// The thread functions <see cref="WebDriveProcess"/> runs for the cloud drive's work items:
    /// each takes its *ThreadParam, runs the client library's operation with a view over the
    /// item's progress form, and ends the progress form (which closes it).
    /// </summary>
    internal static class WebDriveThreadFunctions
    {
        /// <summary>Refreshes the local folders of a <see cref="RefreshFolderThreadParam"/>.</summary>
        internal static void RefreshFolder(object threadParam)
        {
            var param = (RefreshFolderThreadParam)threadParam;
            Run(param, view => new RefreshFolderVM(view).Refresh(param.LocalFolderPaths, param.ShowError));
        }

        /// <summary>Renames the dictation of a <see cref="RenameDictationThreadParam"/>.</summary>
        internal static void RenameDictation(object threadParam)
        {
            var param = (RenameDictationThreadParam)threadParam;
            Run(param, view => new RenameDictationVM(view).Rename(param.DictationFileSpec, param.NewDictationFileSpec, true));
        }

        /// <summary>Backs up the local folder of a <see cref="BackupWebDriveFolderThreadParam"/> into its target folder.</summary>
        internal static void BackupWebDriveFolder(object threadParam)
        {
            var param = (BackupWebDriveFolderThreadParam)threadParam;
            Run(param, view => param.NumberOfBackedUpDictations = new WebDriveFolderBackupCreator(view).CreateWebDriveFolderBackup(param.LocalFolderPath, param.TargetFolderPath).NumberOfBackedUpDictations);
        }

        /// <summary>Checks out the dictations of an <see cref="EditDictationPropertiesThreadParam"/> for editing.</summary>
        internal static void EditDictationPropertiesCheckOut(object threadParam)
        {
            var param = (EditDictationPropertiesThreadParam)threadParam;
            Run(param, view => param.ViewModel.CheckOut(param.IsSimplePlayer));
        }

        /// <summary>Checks in the edited dictations of an <see cref="EditDictationPropertiesThreadParam"/>.</summary>
        internal static void EditDictationPropertiesCheckIn(object threadParam)
        {
            var param = (EditDictationPropertiesThreadParam)threadParam;
            Run(param, view => param.ViewModel.CheckIn(param.CheckInType));
        }

        /// <summary>Attaches, detaches or synchronizes the document of an <see cref="AttachDetachDocumentThreadParam"/>.</summary>
        internal static void AttachDetachDocument(object threadParam)
        {
            var param = (AttachDetachDocumentThreadParam)threadParam;
            Run(param, view =>
            {
                view.DocumentFilePath = param.DocumentFilePath;
                new AttachDetachDocumentVM(view).DoAttachDetach(param.DictationFileSpec, param.OperationType);
            });
        }

        /// <summary>
        /// Runs the step of recording or transcribing a dictation that a <see cref="RecordOrTranscribeDictationThreadParam"/>
        /// names, and hands back whether only the simple player may open it and whether the check-out was stopped.
        /// </summary>
        internal static void RecordOrTranscribeDictation(object threadParam)
        {
            var param = (RecordOrTranscribeDictationThreadParam)threadParam;
            Run(param, view =>
            {
                var vm = new RecordOrTranscribeDictationVM(view);
                switch (param.OperationType)
                {
                    case RecordOrTranscribeDictationType.SynchronizeSource:
                        vm.SynchronizeSourceDictation(param.DictationFileSpec);
                        break;
                    case RecordOrTranscribeDictationType.CheckOut:
                        vm.CheckOut(param.DictationFileSpec);
                        break;
                    case RecordOrTranscribeDictationType.FinishOrSuspend:
                        vm.FinishOrSuspend(param.DictationFileSpec);
                        break;
                    case RecordOrTranscribeDictationType.FinishOrSuspendWithNewName:
                        vm.FinishOrSuspendWithNewName(param.DictationFileSpec, param.NewDictationFileSpec);
                        break;
                    case RecordOrTranscribeDictationType.Delete:
                        vm.Delete(param.DictationFileSpec);
                        break;
                    case RecordOrTranscribeDictationType.Cancel:
                        vm.Cancel(param.DictationFileSpec);
                        break;
                }
                param.SimplePlayerRequested = view.SimplePlayerRequested;
                param.IsCheckOutStopped = view.IsCheckOutStopped;
            });
        }

        private static void Run(WebDriveThreadParamBase param, Action<WorkItemView> operation)
        {
            Trace.LogEnter(nameof(WebDriveThreadFunctions), nameof(Run), "{0}", param.GetType().Name);
            var view = new WorkItemView { ProgressCallback = param.ProgressForm };
            try
            {
                param.ProgressForm?.Begin();
                operation(view);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                view.ShowErrorDialog(ex.Message);
            }
            finally
            {
                param.IsAborted = view.IsProgressAborted;
                param.ProgressForm?.End();
            }
        }
    }
}
