/*
 * Presents a to-do folder entry as an IFolderVM for the folder settings UI, built from one
 * settings row by CreateFromFOLDERSRow, which is the only way to get an instance because the
 * constructor is private. Identity, friendly name and visibility are copied from the row once.
 * Later edits to FriendlyName and Visible stay in the view model and are announced through
 * property change notifications, and this class writes nothing back to the row. The other
 * IFolderVM members return constants, so the entry has no subscription or folder Guid and never
 * offers the subfolder or all-files options.
 */
using System;
using System.ComponentModel;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.Windows;
using SpeechExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.WebDriveClient;
using SpExec.WebDrive.Client.Activation.Dialogs;
using SpExec.WebDrive.Client.Activation.Native.Spch;
using SpExec.WebDrive.Client.Activation.Utils;
using SpExec.WebDrive.Client.Activation.FileOperations;
using SpExec.WebDrive.Client.Activation.Enums;
using Zentevik.GALNENIA.SpeechExec.WebDrive;
using Zentevik.GALNENIA.SpeechExec.WebDrive.Logic;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using CtrlDs = SpExec.Core.UI.Wpf.Controls.Dialogs;


namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels {
    public class TodoFolderVM : ObservableObject, IFolderVM {

        #region construction
        /// <summary>
        /// Initializes a new instance of the TodoFolderVM class.
        /// </summary>
        private TodoFolderVM() {
            Trace.LogEnter("TodoFolderVM", "TodoFolderVM");        
        }

        public static TodoFolderVM CreateFromFOLDERSRow(DSAPPSETTINGS.FOLDERSRow folderRow)
        {
            Trace.LogEnter("TodoFolderVM", "CreateFromFOLDERSRow");

            TodoFolderVM res = new TodoFolderVM() {
                ID = folderRow.ID,
                FolderTypeName = WebDriveFolderTypes.Todo.GetFolderTypeName(),
                FriendlyName = folderRow.FriendlyName,
                Visible = folderRow.IsVisible
            };

            return res;

        }
        #endregion construction

        #region special live folders properies

        /// <summary>
        /// Gets the ID
        /// </summary>
        public string ID {
            get;
            private set;
        }

        /// <summary>
        /// Fixed at 0, as FolderId is fixed at Guid.Empty, so a to-do entry carries no subscription
        /// or folder identity of its own.
        /// </summary>
        public int SubscriptionId {
            get {
                return 0;
            }
        }

        public Guid FolderId {
            get {
                return Guid.Empty;
            }
        }

        public string FolderTypeName { 
            get;
            private set;
        }

        private string _FriendlyName;
        private static readonly PropertyChangedEventArgs _FriendlyNameChangedArgs = CreateArgs<FolderVM>(o => o.FriendlyName);
        public virtual string FriendlyName {
            get {
                return _FriendlyName;
            }
            set {
                // Both FriendlyName and IsFriendlyNameInvalid are announced because the validity
                // flag is computed from the name and has no setter that could raise its own
                // notification.
                if (_FriendlyName != value) {
                    _FriendlyName = value;
                    RaisePropertyChanged(_FriendlyNameChangedArgs);
                    RaisePropertyChanged(_IsFriendlyNameInvalidChangedArgs);
                }
            }
        }

        public bool ShowAllFiles {
            get {
                return false;
            }
            // Assignments are ignored, so bindings always read back false. ShowSubfolders behaves
            // the same way.
            set {
            }
        }

        public bool ShowSubfolders {
            get {
                return false;
            }
            set {
            }
        }

        private bool _Visible;
        private static readonly PropertyChangedEventArgs _VisibleChangedArgs = CreateArgs<FolderVM>(o => o.Visible);
        public virtual bool Visible {
            get {
                return _Visible;
            }
            set {
                if (_Visible != value) {
                    _Visible = value;
                    RaisePropertyChanged(_VisibleChangedArgs);
                }
            }
        }

        public bool IsEditingEnabled {
            get {
                return true;
            }
        }

        public bool IsFriendlyNameEditable {
            get {
                return true;
            }
        }

        public bool ShowSubfoldersVisible {
            get {
                return false;
            }
        }

        public bool ShowAllFilesVisible {
            get {
                return false;
            }
        }

        private static readonly PropertyChangedEventArgs _IsFriendlyNameInvalidChangedArgs = CreateArgs<FolderVM>(o => o.IsFriendlyNameInvalid);
        /// <summary>
        /// True only for null or empty: "" gives true, while " " gives false because
        /// string.IsNullOrEmpty does not check for whitespace.
        /// </summary>
        public bool IsFriendlyNameInvalid {
            get {
                return string.IsNullOrEmpty(FriendlyName);
            }
        }
        #endregion special live folders properies
    }
}
