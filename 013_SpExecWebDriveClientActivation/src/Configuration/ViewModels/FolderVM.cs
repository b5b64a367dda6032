using System;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels {
    /// <summary>
    /// Entry of a cloud folder (a LIVEFOLDERS row) on the account and folders page. Its name comes
    /// from the server, so only how the folder is shown can be changed; Save writes that back into
    /// the row.
    /// </summary>
    public class FolderVM : ObservableObject, IFolderVM {

        private static readonly PropertyChangedEventArgs _FriendlyNameChangedArgs = CreateArgs<FolderVM>(o => o.FriendlyName);
        private static readonly PropertyChangedEventArgs _VisibleChangedArgs = CreateArgs<FolderVM>(o => o.Visible);
        private static readonly PropertyChangedEventArgs _ShowSubfoldersChangedArgs = CreateArgs<FolderVM>(o => o.ShowSubfolders);
        private static readonly PropertyChangedEventArgs _ShowAllFilesChangedArgs = CreateArgs<FolderVM>(o => o.ShowAllFiles);
        private static readonly PropertyChangedEventArgs _IsFriendlyNameInvalidChangedArgs = CreateArgs<FolderVM>(o => o.IsFriendlyNameInvalid);

        private string _FriendlyName;
        private bool _Visible;
        private bool _ShowSubfolders;
        private bool _ShowAllFiles;

        private FolderVM() {
            Trace.LogEnter("FolderVM", "FolderVM");
        }

        /// <summary>
        /// The entry of the row: its key, type name, friendly name (with the other owner for a
        /// shared folder) and visibility flags.
        /// </summary>
        public static FolderVM CreateFromLIVEFOLDERSRow(DSAPPSETTINGS.LIVEFOLDERSRow folderRow) {
            Trace.LogEnter("FolderVM", "CreateFromLIVEFOLDERSRow");

            return new FolderVM() {
                SubscriptionId = folderRow.SubscriptionID,
                FolderId = folderRow.FolderID,
                FolderTypeName = folderRow.GetFolderTypeName(),
                _FriendlyName = folderRow.GetFriendlyName(),
                _Visible = folderRow.IsVisible,
                _ShowSubfolders = folderRow.IsSubfoldersVisible,
                _ShowAllFiles = folderRow.IsSubDictationsVisible
            };
        }

        /// <summary>
        /// Subscription of the folder.
        /// </summary>
        public int SubscriptionId { get; private set; }

        /// <summary>
        /// Server id of the folder.
        /// </summary>
        public Guid FolderId { get; private set; }

        /// <summary>
        /// Name of the folder's type.
        /// </summary>
        public string FolderTypeName { get; private set; }

        /// <summary>
        /// Name shown for the folder.
        /// </summary>
        public virtual string FriendlyName {
            get { return _FriendlyName; }
            set {
                if (_FriendlyName != value) {
                    _FriendlyName = value;
                    RaisePropertyChanged(_FriendlyNameChangedArgs);
                    RaisePropertyChanged(_IsFriendlyNameInvalidChangedArgs);
                }
            }
        }

        /// <summary>
        /// True when the dictations of the subfolders show with the folder.
        /// </summary>
        public virtual bool ShowAllFiles {
            get { return _ShowAllFiles; }
            set {
                if (_ShowAllFiles != value) {
                    _ShowAllFiles = value;
                    RaisePropertyChanged(_ShowAllFilesChangedArgs);
                }
            }
        }

        /// <summary>
        /// True when the subfolders show.
        /// </summary>
        public virtual bool ShowSubfolders {
            get { return _ShowSubfolders; }
            set {
                if (_ShowSubfolders != value) {
                    _ShowSubfolders = value;
                    RaisePropertyChanged(_ShowSubfoldersChangedArgs);
                }
            }
        }

        /// <summary>
        /// True when the folder shows in the folder tree.
        /// </summary>
        public virtual bool Visible {
            get { return _Visible; }
            set {
                if (_Visible != value) {
                    _Visible = value;
                    RaisePropertyChanged(_VisibleChangedArgs);
                }
            }
        }

        /// <summary>
        /// Cloud folders can always be edited.
        /// </summary>
        public bool IsEditingEnabled {
            get { return true; }
        }

        /// <summary>
        /// The name comes from the server and is not edited here.
        /// </summary>
        public bool IsFriendlyNameEditable {
            get { return false; }
        }

        /// <summary>
        /// The subfolder option is offered for cloud folders.
        /// </summary>
        public bool ShowSubfoldersVisible {
            get { return true; }
        }

        /// <summary>
        /// The all-files option is offered for cloud folders.
        /// </summary>
        public bool ShowAllFilesVisible {
            get { return true; }
        }

        /// <summary>
        /// Null or empty names count as invalid.
        /// </summary>
        public bool IsFriendlyNameInvalid {
            get { return string.IsNullOrEmpty(FriendlyName); }
        }
    }
}
