/*
 * Edits a firmware file path together with a device firmware version. Both are held as one
 * Firmware struct in Value and mirrored in the Path and DeviceFirmwareVersion properties. A
 * PropertyChanged handler keeps them in step: a new Value is copied into Path, and a new Path
 * builds a fresh Firmware. The browse command sets Path from an open-file dialog, and the change
 * reaches Value through that handler. Validate returns at once; for a non-empty path it first
 * cancels older checks and then starts a background task that opens the file. The task's outcome
 * is raised through RaiseValidationChanged on the synchronization context captured when the check
 * started.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using NLog;
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Editor.Properties;
using GALNENIA.SpeechAir.Lib;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
    // This editor class has a filesystem browse button which raises the file dialog and sets
    // the firmware file path after successful browsing.

    // Validation: Async validation instantiates a FirmwareFile; if an exception is thrown, the matching result id
    // (and error details) are supplied via the RaiseValidationChanged event.
    // If it succeeds, OK is supplied and the version of the FirmwareFile is stored in FileFirmwareVersion.

    internal class FirmwarePathCellEditor : CellEditorBase<FirmwarePathCellEditor.Firmware>
    {
        private static NLog.ILogger logger = SDKLog.Factory.GetCurrentClassLogger();

        /// <summary>
        /// Holds one source for each validation started since the last cancel; CancelValidation
        /// cancels all of them and replaces the list.
        /// </summary>
        private List<CancellationTokenSource> _ValidationCancellationTokenSourceList;

        #region Constructors

        public FirmwarePathCellEditor(string prefixText, string propertyName)
            : base(prefixText, propertyName)
        {
            SDKLog.Enter(logger, "FirmwarePathCellEditor");
            this._ValidationCancellationTokenSourceList = new List<CancellationTokenSource>();
            this.BrowseCommand = new RelayCommand(() => { this.BrowseForFirmwareFile(); });
            // The editor listens to its own notifications, which is how changes to Value and Path
            // are propagated to each other.
            this.PropertyChanged += FirmwarePathCellEditor_PropertyChanged;
        }

        private void FirmwarePathCellEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SDKLog.Enter(logger, "FirmwarePathCellEditor_PropertyChanged", null, e.PropertyName);
            switch (e.PropertyName)
            {
                case "Value":
                    // A null version in the new value does not overwrite the current
                    // DeviceFirmwareVersion, so a Value that carries only a path keeps the known
                    // version.
                    if (this.Value.DeviceFirmwareVersion != null)
                    {
                        this.DeviceFirmwareVersion = this.Value.DeviceFirmwareVersion;
                    }
                    this.Path = this.Value.Path;
                    break;

                case "Path":
                    // The Value is replaced as a whole, combining the current version with the new
                    // path.
                    this.Value = new Firmware
                    {
                        DeviceFirmwareVersion = this.DeviceFirmwareVersion,
                        Path = this.Path
                    };
                    break;
            }
        }

        /// <summary>
        /// Mutable struct: reading Value returns a copy, so changing fields on this.Value would not
        /// change the stored value. The whole struct has to be replaced instead, as the "Path" case
        /// does.
        /// </summary>
        public struct Firmware
        {
            public string DeviceFirmwareVersion;
            public string Path;
        }
        public string DeviceFirmwareVersion
        {
            get { return this._storageof_DeviceFirmwareVersion; }
            set { base.SetValue(ref this._storageof_DeviceFirmwareVersion, value, "DeviceFirmwareVersion"); }
        }
        private string _storageof_DeviceFirmwareVersion;

        public string Path
        {
            get { return this._storageof_Path; }
            set { base.SetValue(ref this._storageof_Path, value, "Path"); }
        }
        private string _storageof_Path;

        /// <summary>
        /// Set only by validation: it becomes empty for an empty path, or holds the version read by
        /// a successful check.
        /// </summary>
        public string FileFirmwareVersion
        {
            get { return this._storageof_FileFirmwareVersion; }
            set { base.SetValue(ref this._storageof_FileFirmwareVersion, value, "FileFirmwareVersion"); }
        }
        private string _storageof_FileFirmwareVersion;

        #endregion Constructors

        #region Browse button

        // Additional parameters for the file dialog are supplied from resource files.
        public RelayCommand BrowseCommand { get; private set; }
        private void BrowseForFirmwareFile()
        {
            SDKLog.Enter(logger, "BrowseForFirmwareFile");
            var openFileDialog = new OpenFileDialog()
            {
                DefaultExt = Resources.Editor_FirmwareCell_BrowseDefaultExt,
                Filter = Resources.Editor_FirmwareCell_BrowseFilter
            };
            // ShowDialog returns a nullable bool, and only true means a file was chosen;
            // cancelling the dialog leaves Path unchanged.
            bool? sdkResult = openFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
            if (sdkResult.HasValue && sdkResult.GetValueOrDefault() == true)
            {
                // Setting Path raises "Path", which rebuilds Value through the PropertyChanged
                // handler.
                this.Path = openFileDialog.FileName;
            }
        }

        #endregion Browse button

        #region Can have default value

        public override bool HasDefaultValue
        {
            // Firmware paths have no default in the settings source, unlike the base class, which
            // returns true.
            get { return false; }
        }
        #endregion Can have default value

        #region Original value

        public override String OriginalValueDisplayText
        {
            // Only the path is shown; when no original has been recorded, OriginalValue is
            // default(Firmware), whose Path is null.
            get { return (this.OriginalValue.Path); }
        }

        #endregion Original value

        #region Display text

        // Implementation for getting the display value in the grid.
        public override String GetDisplayText(Firmware value)
        {
            return this.Path;
        }

        #endregion Display text

        #region Validation

        public override string Validate()
        {
            SDKLog.Enter(logger, "Validate");
            // An empty path is accepted at once and clears the file version; a check still
            // running for an earlier path is cancelled so its result cannot arrive later.
            if (string.IsNullOrEmpty(this.Value.Path))
            {
                this.CancelValidation();
                this.FileFirmwareVersion = string.Empty;
                return "OK";
            }
            else
            {
                // The returned id is provisional; the final id arrives later through
                // ValidationChanged.
                this.CancelValidation();
                this.BeginValidation(this.Value.Path);
                return "ValidationInProgess";
            }
        }

        /// <summary>
        /// Outcome passed from the background task to its continuation: a result id, optional
        /// details, and, only on success, the firmware version.
        /// </summary>
        private class ValidationResult
        {
            public string ResultId;
            public string ErrorDetails;
            public string FirmwareVersion;
        }

        private void BeginValidation(string currentPath)
        {
            SDKLog.Enter(logger, "BeginValidation");

            // A new source is created for each run and added to the list so that a later Validate
            // call can cancel it.
            var currentCancellationTokenSource = new CancellationTokenSource();
            this._ValidationCancellationTokenSourceList.Add(currentCancellationTokenSource);
            var currentCancellationToken = currentCancellationTokenSource.Token;

            // Run the FirmwareFile constructor in a Task, so that we can continue with its result.
            Task.Factory.StartNew<ValidationResult>(
                    () =>
                    {
                        try
                        {
                            // Cancellation is checked both before and after the possibly slow file
                            // open; a run that sees cancellation returns null, and the
                            // continuation ignores null.
                            if (currentCancellationToken.IsCancellationRequested)
                            {
                                return null;
                            }

                            // The FirmwareFile constructor reads the file, and the type of
                            // exception it throws selects the result id below.
                            var myFile = new SpeechAir.Common.FirmwareFile(currentPath);
                            if (currentCancellationToken.IsCancellationRequested)
                            {
                                return null;
                            }
                            return new ValidationResult
                            {
                                ResultId = "OK",
                                FirmwareVersion = myFile.Version
                            };
                        }
                        catch (ArgumentException aex)
                        {
                            // Argument errors from the file constructor are reported as the
                            // invalid-extension id, without details.
                            SDKLog.Exception(logger, aex);
                            return new ValidationResult
                            {
                                ResultId = "FirmwareFileInvalidExtenion"
                            };
                        }
                        catch (System.IO.IOException ioex)
                        {
                            SDKLog.Exception(logger, ioex);
                            // I/O failures keep the trimmed exception message as details for
                            // display.
                            return new ValidationResult
                            {
                                ResultId = "FirmwareFileAccessError",
                                ErrorDetails = ioex.Message.Trim()
                            };
                        }
                        catch (System.IO.InvalidDataException dex)
                        {
                            SDKLog.Exception(logger, dex);
                            // InvalidDataException does not derive from IOException, so it reaches
                            // this catch whatever the order of the two catches.
                            return new ValidationResult
                            {
                                ResultId = "FirmwareFileInvalidHeader"
                            };
                        }
                        catch (Exception ex)
                        {
                            // Any other exception becomes a generic error id with its message as
                            // details; this catch must stay last because it matches every
                            // exception.
                            SDKLog.Exception(logger, ex);
                            return new ValidationResult
                            {
                                ResultId = "FirmwareFileOtherError",
                                ErrorDetails = ex.Message.Trim()
                            };
                        }
                    },
                    currentCancellationToken)
                .ContinueWith((task) =>
                {
                    // Nothing is raised when the task was cancelled before it started (status
                    // Canceled) or returned null after noticing cancellation. This continuation
                    // runs on the synchronization context that was current when BeginValidation
                    // was called, so the property change happens there.
                    if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
                    {
                        this.RaiseValidationChanged(task.Result.ResultId, task.Result.ErrorDetails);
                        this.FileFirmwareVersion = task.Result.FirmwareVersion;
                    }
                },
                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void CancelValidation()
        {
            SDKLog.Enter(logger, "CancelValidation");
            foreach (var c in this._ValidationCancellationTokenSourceList)
            {
                // Cancel only sets the flag; a file read already in progress continues and checks
                // the token afterwards.
                c.Cancel();
            }
            // The cancelled sources are dropped, so the list holds only runs started after this
            // point.
            this._ValidationCancellationTokenSourceList = new List<CancellationTokenSource>();
        }

        #endregion Validation
    }
}
