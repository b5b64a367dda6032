/*
 * Parameter objects that carry the inputs of WebDrive dictation operations. Every type extends
 * WebDriveThreadParamBase, which adds a progress callback and an abort flag. The subclasses add a
 * source dictation spec and operation-specific values. Most inputs are fixed in constructors
 * behind private setters. A few members (IsAborted, NumberOfBackedUpDictations, OpenedDictations,
 * NewAppSettings, SimplePlayerRequested, IsCheckOutStopped) keep public setters, so they can be
 * changed after the object is built.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;

namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>
    /// Shared base of every parameter type in this file; none of its constructors set these two
    /// members.
    /// </summary>
    public class WebDriveThreadParamBase
    {
        /// <summary>
        /// Null unless assigned, or passed to the two-argument SingleDictationOperationThreadParam
        /// constructor; no other constructor here sets it.
        /// </summary>
        public IProgressCallback ProgressForm { get; set; }

        /// <summary>
        /// Starts false; no constructor sets it.
        /// </summary>
        public bool IsAborted { get; set; }
    }

    public class SingleDictationOperationThreadParam : WebDriveThreadParamBase
    {
        public string DictationFileSpec { get; set; }

        /// <summary>
        /// Leaves ProgressForm null; callers that need progress must assign it or use the other
        /// overload.
        /// </summary>
        public SingleDictationOperationThreadParam(string dictationFileSpec)
        {
            this.DictationFileSpec = dictationFileSpec;
        }

        public SingleDictationOperationThreadParam(IProgressCallback progressForm, string dictationFileSpec)
        {
            this.ProgressForm = progressForm;
            this.DictationFileSpec = dictationFileSpec;
        }
    }

    public class AttachDetachDocumentThreadParam : SingleDictationOperationThreadParam
    {
        public string DocumentFilePath { get; private set; }

        public string Password { get; private set; }

        public DocumentOperationType OperationType { get; set; }

        /// <summary>
        /// DocumentFilePath and Password stay null here, and the operation defaults to Synchronize
        /// rather than the enum's default value.
        /// </summary>
        public AttachDetachDocumentThreadParam(string dictationFileSpec)
            : base(dictationFileSpec)
        {
            this.OperationType = DocumentOperationType.Synchronize;
        }

        public AttachDetachDocumentThreadParam(string dictationFileSpec, string documentFilePath, string password, DocumentOperationType operationType)
            : base(dictationFileSpec)
        {
            this.DocumentFilePath = documentFilePath;
            this.Password = password;
            this.OperationType = operationType;
        }
    }

    public class BackupWebDriveFolderThreadParam : WebDriveThreadParamBase
    {
        public string LocalFolderPath { get; private set; }

        public string TargetFolderPath { get; private set; }

        /// <summary>
        /// Starts at 0 and, unlike the two paths, stays writable after construction.
        /// </summary>
        public int NumberOfBackedUpDictations { get; set; }

        public BackupWebDriveFolderThreadParam(string localFolderPath, string targetFolderPath)
        {
            this.LocalFolderPath = localFolderPath;
            this.TargetFolderPath = targetFolderPath;
        }
    }

    public class RenameDictationThreadParam : SingleDictationOperationThreadParam
    {
        public string NewDictationFileSpec { get; private set; }

        public RenameDictationThreadParam(string dictationFileSpec, string newDictationFileSpec)
            : base(dictationFileSpec)
        {
            this.NewDictationFileSpec = newDictationFileSpec;
        }
    }

    public class EditDictationPropertiesThreadParam : WebDriveThreadParamBase
    {
        public EditDictationPropertiesVM ViewModel { get; private set; }

        public EditDictationPropertiesCheckInType CheckInType { get; private set; }

        public bool IsSimplePlayer { get; private set; }

        /// <summary>
        /// Null until assigned; neither constructor sets it.
        /// </summary>
        public string[] OpenedDictations { get; set; }

        /// <summary>
        /// CheckInType keeps its enum default here, just as IsSimplePlayer stays false in the other
        /// overload, so each instance carries only one of the two.
        /// </summary>
        public EditDictationPropertiesThreadParam(EditDictationPropertiesVM viewModel, bool isSimplePlayer)
        {
            this.ViewModel = viewModel;
            this.IsSimplePlayer = isSimplePlayer;
        }

        public EditDictationPropertiesThreadParam(EditDictationPropertiesVM viewModel, EditDictationPropertiesCheckInType checkInType)
        {
            this.ViewModel = viewModel;
            this.CheckInType = checkInType;
        }
    }

    public class EncryptDecryptThreadParam : WebDriveThreadParamBase
    {
        public string[] DictationFilePaths { get; set; }

        public EncryptDecryptThreadParam(string[] dictationFilePaths)
        {
            this.DictationFilePaths = dictationFilePaths;
        }
    }

    public class RecordOrTranscribeDictationThreadParam : SingleDictationOperationThreadParam
    {
        public RecordOrTranscribeDictationType OperationType { get; private set; }

        public string NewDictationFileSpec { get; private set; }

        public bool SimplePlayerRequested { get; set; }

        public bool IsCheckOutStopped { get; set; }

        /// <summary>
        /// NewDictationFileSpec stays null with this overload.
        /// </summary>
        public RecordOrTranscribeDictationThreadParam(string dictationFileSpec, RecordOrTranscribeDictationType operationType)
            : base(dictationFileSpec)
        {
            this.OperationType = operationType;
        }

        public RecordOrTranscribeDictationThreadParam(string dictationFileSpec, string newDictationFileSpec, RecordOrTranscribeDictationType operationType)
            : base(dictationFileSpec)
        {
            this.OperationType = operationType;
            this.NewDictationFileSpec = newDictationFileSpec;
        }
    }

    public class RefreshFolderThreadParam : WebDriveThreadParamBase
    {
        public string[] LocalFolderPaths { get; private set; }

        public bool ShowError { get; private set; }

        public bool StartedByUserInUI { get; private set; }

        /// <summary>
        /// Equivalent to passing false for both showError and startedByUserInUI.
        /// </summary>
        public RefreshFolderThreadParam(string[] localFolderPaths)
            : this(localFolderPaths, false, false)
        {
            
        }

        public RefreshFolderThreadParam(string[] localFolderPaths, bool showError, bool startedByUserInUI)
        {
            this.LocalFolderPaths = localFolderPaths;
            this.ShowError = showError;
            this.StartedByUserInUI = startedByUserInUI;
        }
    }

    public class RefreshUserSettingsThreadParam : WebDriveThreadParamBase
    {
        public string[] LocalFolderPaths { get; private set; }

        public object NewAppSettings { get; set; }

        /// <summary>
        /// LocalFolderPaths is explicitly null, which is also what a null argument to the other
        /// overload gives.
        /// </summary>
        public RefreshUserSettingsThreadParam()
        {
            this.LocalFolderPaths = null;    
        }

        public RefreshUserSettingsThreadParam(string[] localFolderPaths)
        {
            this.LocalFolderPaths = localFolderPaths;
        }
    }

    public class UnarchiveDictationThreadParam : SingleDictationOperationThreadParam
    {
        public string NewDictationFileSpec { get; private set; }

        public UnarchiveDictationThreadParam(string dictationFileSpec, string newDictationFileSpec)
            : base(dictationFileSpec)
        {
            this.NewDictationFileSpec = newDictationFileSpec;
        }
    }
}
