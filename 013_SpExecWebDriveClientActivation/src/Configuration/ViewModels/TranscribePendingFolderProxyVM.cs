/*
 * Stands in for the pending-transcription folder in the folder list.
 * CreatePendingFolderForTranscribe creates it empty, and a real FolderVM is attached afterwards
 * through the FolderVM property. Until a folder is attached, every read returns a neutral default
 * (0, Guid.Empty, an empty name or false). Once one is attached, the reads and the writes to
 * ShowSubfolders, ShowAllFiles and Visible pass through to that folder, and its PropertyChanged
 * events are re-raised as the proxy's own. The type name is always Pending, and the friendly name
 * cannot be edited through the proxy.
 */
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec;
using System;
using System.ComponentModel;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels {

    public class TranscribePendingFolderProxyVM : ObservableObject, IFolderVM {

        #region construction
        /// <summary>
        /// Initializes a new instance of the TranscribePendingFolderProxyVM class.
        /// </summary>
        private TranscribePendingFolderProxyVM() {
            Trace.LogEnter("FolderVM", "FolderVM");        
        }

        public static TranscribePendingFolderProxyVM CreatePendingFolderForTranscribe() {
            Trace.LogEnter("FolderProxyVM", "CreatePendingFolderListForTranscribe");

            TranscribePendingFolderProxyVM res = new TranscribePendingFolderProxyVM();

            return res;

        }
        #endregion construction

        #region FolderVM proxy

        private FolderVM _FolderVM;
        public FolderVM FolderVM {
            get {
                return _FolderVM;
            }
            set {
                // Reassigning the same instance returns early, so the handler is never subscribed
                // twice to one folder.
                if (_FolderVM == value) {
                    return;
                }

                // Detaching from the previous folder first stops its later changes from reaching
                // this proxy's listeners.
                if (_FolderVM != null) {
                    _FolderVM.PropertyChanged -= inner_FolderVM_PropertyChanged;
                }
                _FolderVM = value;
                if (_FolderVM != null) {
                    _FolderVM.PropertyChanged += inner_FolderVM_PropertyChanged;
                    // These five notifications tell bindings that every forwarded value may differ
                    // with the new folder. Setting the property to null raises none of them.
                    RaisePropertyChanged(_FriendlyNameChangedArgs);
                    RaisePropertyChanged(_VisibleChangedArgs);
                    RaisePropertyChanged(_ShowSubfoldersChangedArgs);
                    RaisePropertyChanged(_ShowAllFilesChangedArgs);                    
                    RaisePropertyChanged(_IsEditingEnabledChangedArgs);
                }
            }
        }

        /// <summary>
        /// Re-raises the same event args unchanged, so any property name the wrapped FolderVM
        /// reports, including names this proxy does not have, is announced by the proxy.
        /// </summary>
        private void inner_FolderVM_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaisePropertyChanged(e);
        }
        #endregion FolderVM proxy

        #region special live folders properies

        public int SubscriptionId {
            get {
                if (_FolderVM == null) {
                    return 0;
                }
                return _FolderVM.SubscriptionId;
            }
        }

        public Guid FolderId {
            get {
                if (_FolderVM == null) {
                    return Guid.Empty;
                }
                return _FolderVM.FolderId;
            }
        }

        public string FolderTypeName {
            get {
                // Fixed to the Pending type name, whichever folder is wrapped.
                return WebDriveFolderTypes.Pending.GetFolderTypeName();
            }
        }

        /// <summary>
        /// Like the other cached args below, these are built from the FolderVM member that has the
        /// same name as the proxy's property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _FriendlyNameChangedArgs = CreateArgs<FolderVM>(o => o.FriendlyName);
        public string FriendlyName {
            get {
                if (_FolderVM == null) {
                    return string.Empty;
                }
                return _FolderVM.FriendlyName;
            }
            // Assignments are discarded, so the name shown always comes from the wrapped folder,
            // in line with IsFriendlyNameEditable returning false.
            set {
            }
        }
        public bool ShowAllFiles {
            get {
                if (_FolderVM == null) {
                    return false;
                }
                return _FolderVM.ShowAllFiles;
            }
            set {                
                // Writes go straight to the wrapped folder. Any change notification that folder
                // raises then reaches bindings through the forwarding handler.
                _FolderVM.ShowAllFiles = value;
            }
        }

        private static readonly PropertyChangedEventArgs _ShowAllFilesChangedArgs = CreateArgs<FolderVM>(o => o.ShowAllFiles);
        public bool ShowSubfolders {
            get {
                if (_FolderVM == null) {
                    return false;
                }
                return _FolderVM.ShowSubfolders;
            }
            set {                
                _FolderVM.ShowSubfolders = value;
            }
        }

        private static readonly PropertyChangedEventArgs _ShowSubfoldersChangedArgs = CreateArgs<FolderVM>(o => o.ShowSubfolders);
        public bool Visible {
            get {
                if (_FolderVM == null) {
                    return false;
                }
                return _FolderVM.Visible;
            }
            set {                
                _FolderVM.Visible = value;
            }
        }

        private static readonly PropertyChangedEventArgs _VisibleChangedArgs = CreateArgs<FolderVM>(o => o.Visible);
        public bool IsEditingEnabled {
            get {
                if (_FolderVM == null) {
                    return false;
                }
                return _FolderVM.IsEditingEnabled;
            }
        }
        private static readonly PropertyChangedEventArgs _IsEditingEnabledChangedArgs = CreateArgs<FolderVM>(o => o.IsEditingEnabled);

        public bool IsFriendlyNameEditable {
            get {
                return false;
            }
        }

        /// <summary>
        /// Always false because the name is never edited through this proxy, so the proxy is never
        /// flagged as invalid.
        /// </summary>
        public bool IsFriendlyNameInvalid {
            get {
                return false;
            }
        }

        /// <summary>
        /// Unlike the to-do entry, this folder shows both the subfolder option and the all-files
        /// option.
        /// </summary>
        public bool ShowSubfoldersVisible {
            get {
                return true;
            }
        }

        public bool ShowAllFilesVisible {
            get {
                return true;
            }
        }
        #endregion special live folders properties
    }
}
