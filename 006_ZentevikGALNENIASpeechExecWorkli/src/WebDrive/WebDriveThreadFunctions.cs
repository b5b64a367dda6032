using System;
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
