using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SpExec.Functionality.Execution;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Mvvm;
using SpExec.Recorder.UI.Wpf.Windows;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// The cloud drive's work items on the dictation list: each runs its thread function behind
    /// the progress window (<see cref="WebDriveProcess"/>), for files of the cloud drive only.
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>Brings the selected folder up to date with the cloud drive.</summary>
        internal static void RefreshWebDriveFolder()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(RefreshWebDriveFolder));
            string folder = FileListController.Instance.FolderPath;
            if (folder != null)
                new WebDriveProcess().Start(folder, WebDriveThreadFunctions.RefreshFolder, new RefreshFolderThreadParam(new[] { folder }, true, true));
        }

        /// <summary>Renames the one selected dictation to the name the user gives.</summary>
        internal static void RenameWebDriveDictation()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(RenameWebDriveDictation));
            string dictation = SingleSelectedDictation();
            if (dictation == null)
                return;
            string name = AskText(WLStrings.MENU_WEBDRIVE_RENAME.Replace("&", ""), WLStrings.TEXT_RENAME_DICTATION, Path.GetFileNameWithoutExtension(dictation));
            if (string.IsNullOrWhiteSpace(name) || name == Path.GetFileNameWithoutExtension(dictation))
                return;
            string newDictation = Path.Combine(Path.GetDirectoryName(dictation), name + Path.GetExtension(dictation));
            new WebDriveProcess().Start(dictation, WebDriveThreadFunctions.RenameDictation, new RenameDictationThreadParam(dictation, newDictation));
        }

        /// <summary>Backs up the dictations of the selected folder into a folder the user chooses.</summary>
        internal static void BackupWebDriveFolder()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(BackupWebDriveFolder));
            string folder = FileListController.Instance.FolderPath;
            if (folder == null)
                return;
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(FormManager.I.WLMain) == DialogResult.OK)
                    new WebDriveProcess().Start(folder, WebDriveThreadFunctions.BackupWebDriveFolder, new BackupWebDriveFolderThreadParam(folder, dialog.SelectedPath));
            }
        }

        /// <summary>Attaches a document the user chooses to the one selected dictation.</summary>
        internal static void AttachDocument()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(AttachDocument));
            string dictation = SingleSelectedDictation();
            if (dictation == null)
                return;
            using (var dialog = new OpenFileDialog { Title = WLStrings.TEXT_ATTACH_DOCUMENT })
            {
                if (dialog.ShowDialog(FormManager.I.WLMain) == DialogResult.OK)
                    new WebDriveProcess().Start(dictation, WebDriveThreadFunctions.AttachDetachDocument,
                        new AttachDetachDocumentThreadParam(dictation, dialog.FileName, null, DocumentOperationType.Attach));
            }
        }

        /// <summary>Detaches the document of the one selected dictation.</summary>
        internal static void DetachDocument()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(DetachDocument));
            string dictation = SingleSelectedDictation();
            if (dictation != null)
                new WebDriveProcess().Start(dictation, WebDriveThreadFunctions.AttachDetachDocument,
                    new AttachDetachDocumentThreadParam(dictation, null, null, DocumentOperationType.Detach));
        }

        /// <summary>
        /// Records or transcribes the one selected dictation: it is checked out of the cloud drive,
        /// opened in the recorder window and, when it was finished or suspended there, checked in
        /// again; otherwise the check-out is cancelled.
        /// </summary>
        internal static void OpenInRecorder()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(OpenInRecorder));
            string dictation = SingleSelectedDictation();
            if (dictation == null)
                return;
            var process = new WebDriveProcess();
            var checkOut = new RecordOrTranscribeDictationThreadParam(dictation, RecordOrTranscribeDictationType.CheckOut);
            process.Start(dictation, WebDriveThreadFunctions.RecordOrTranscribeDictation, checkOut);
            if (checkOut.IsCheckOutStopped)
                return;
            bool saved = false;
            try
            {
                saved = ShowRecorder(dictation);
            }
            catch (Exception windowsMissing) when (windowsMissing is FileNotFoundException || windowsMissing is TypeLoadException)
            {
                // The recorder is a WPF window; where WPF is missing (Mono) it does not open: the
                // first try finds no assembly, later ones no type.
                Trace.LogError(windowsMissing);
            }
            process.Start(dictation, WebDriveThreadFunctions.RecordOrTranscribeDictation,
                new RecordOrTranscribeDictationThreadParam(dictation, saved ? RecordOrTranscribeDictationType.FinishOrSuspend : RecordOrTranscribeDictationType.Cancel));
        }

        /// <summary>Opens the dictation in the recorder window; true when it was finished or suspended there.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ShowRecorder(string dictation)
        {
            var audioVM = new AudioManagerVM(new AudioManager.AudioManager { IsRecorder = AppType.I.IsAuthor }, new RecorderErrorDisplayer());
            bool saved = false;
            audioVM.CommandExecuting += e => saved |= e == UIControlEvent.Finish || e == UIControlEvent.Suspend;
            var window = new WndRecorder { DataContext = new RecorderVM(audioVM, new LayoutVM(audioVM)) };
            audioVM.FilePath = dictation;
            audioVM.OpenCommand.Execute(null);
            window.ShowDialog();
            return saved;
        }

        /// <summary>Shows the recorder's errors over the main window.</summary>
        private sealed class RecorderErrorDisplayer : IErrorDisplayer
        {
            public Exception HandleDeviceOpenErrorDuringPlayback(COMException exception) => exception;

            public Exception HandleDeviceOpenErrorDuringRecording(COMException exception) => exception;

            public void DisplayError(Exception exception) => ErrorHelper.ShowErrorMessage(exception);
        }

        /// <summary>The selected dictation when exactly one is selected, else null.</summary>
        private static string SingleSelectedDictation()
        {
            string[] selected = FileListController.Instance.SelectedDictationFileSpecs;
            return selected.Length == 1 ? selected[0] : null;
        }

        /// <summary>Asks the user for a text (the value given first); null when cancelled.</summary>
        private static string AskText(string title, string prompt, string value)
        {
            using (var form = new Form { Name = "FrmAskText", Text = title, ClientSize = new System.Drawing.Size(320, 90), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var text = new TextBox { Name = "txtValue", Text = value, Bounds = new System.Drawing.Rectangle(8, 28, 304, 20) };
                var ok = new Button { Name = "btnOK", Text = WLStrings.TEXT_OK, DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(156, 58, 75, 24) };
                var cancel = new Button { Name = "btnCancel", Text = WLStrings.TEXT_CANCEL, DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(237, 58, 75, 24) };
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Bounds = new System.Drawing.Rectangle(8, 8, 304, 18) }, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(FormManager.I.WLMain) == DialogResult.OK ? text.Text.Trim() : null;
            }
        }
    }
}
