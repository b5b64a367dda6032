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
