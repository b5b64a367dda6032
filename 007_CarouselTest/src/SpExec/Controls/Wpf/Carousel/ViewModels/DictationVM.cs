/*
 * Represents one dictation as a carousel card, holding author, worktype, comment and
 * transcriptionist texts, file and document paths, status flags, a formatted length and a portrait
 * image path. Setters raise a change event only on a real change, and the four free-text fields
 * store a hyphen in place of null, empty or blank input. ProcessCommand runs Process, which hands
 * FilePath to whoever subscribed to ProcessDictation and holds IsProcessing true for the length of
 * that call. A static SelectedItem remembers the last card of any instance that became selected,
 * which placeholder cards rely on.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.IO;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
    public class DictationVM : ObservableObject
    {
        #region Fields
        private string _author;
        private string _fileName;
        private bool _isHighPriority;
        private bool _isEncrypted;
        private bool _isQueuedForRecognition;
        private string _mainDocumentPath;
        private string _stateText;
        private bool _isSelected;
        private string _comment;
        private string _transcriptionist;
        private string _filePath;
        private bool _isProcessing;
        private bool _isLocked;
        private string _authorPortraitFolderPath;
        private string _lengthFormatted;
        private string _worktype;
        /// <summary>
        /// Built once per type and reused for every notification of the matching property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _AuthorChangedArgs = CreateArgs<DictationVM>(o => o.Author);
        private static readonly PropertyChangedEventArgs _FileNameChangedArgs = CreateArgs<DictationVM>(o => o.FileName);
        private static readonly PropertyChangedEventArgs _IsHighPriorityChangedArgs = CreateArgs<DictationVM>(o => o.IsHighPriority);
        private static readonly PropertyChangedEventArgs _IsEncryptedChangedArgs = CreateArgs<DictationVM>(o => o.IsEncrypted);
        private static readonly PropertyChangedEventArgs _IsQueuedForRecognitionChangedArgs = CreateArgs<DictationVM>(o => o.IsQueuedForRecognition);
        private static readonly PropertyChangedEventArgs _HasAttachedDocumentChangedArgs = CreateArgs<DictationVM>(o => o.HasAttachedDocument);
        private static readonly PropertyChangedEventArgs _MainDocumentPathChangedArgs = CreateArgs<DictationVM>(o => o.MainDocumentPath);
        private static readonly PropertyChangedEventArgs _StateTextChangedArgs = CreateArgs<DictationVM>(o => o.StateText);
        private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = CreateArgs<DictationVM>(o => o.IsSelected);
        private static readonly PropertyChangedEventArgs _CommentChangedArgs = CreateArgs<DictationVM>(o => o.Comment);
        private static readonly PropertyChangedEventArgs _TranscriptionistChangedArgs = CreateArgs<DictationVM>(o => o.Transcriptionist);
        private static readonly PropertyChangedEventArgs _FilePathChangedArgs = CreateArgs<DictationVM>(o => o.FilePath);
        private static readonly PropertyChangedEventArgs _IsProcessingChangedArgs = CreateArgs<DictationVM>(o => o.IsProcessing);
        private static readonly PropertyChangedEventArgs _IsLockedChangedArgs = CreateArgs<DictationVM>(o => o.IsLocked);
        private static readonly PropertyChangedEventArgs _LengthFormattedChangedArgs = CreateArgs<DictationVM>(o => o.LengthFormatted);
        private static readonly PropertyChangedEventArgs _WorktypeChangedArgs = CreateArgs<DictationVM>(o => o.Worktype);
        #endregion

        #region Events
        /// <summary>
        /// Receives the dictation's FilePath when the card is processed; with no subscriber,
        /// processing does nothing.
        /// </summary>
        public event Action<string> ProcessDictation;
        #endregion

        #region Constructors
        public DictationVM(Dispatcher dispatcher)
        {
            Trace.LogEnter("DictationVM", "DictationVM");
            // HasAttachedDocument has no setter, so it is tied here to MainDocumentPath, whose
            // field it reads.
            this.AddPropertyDependecy(this, dnvm => dnvm.MainDocumentPath, dnvm => dnvm.HasAttachedDocument);
            // The condition parses as (IsSelected && !IsLocked) || IsProcessing. A selected,
            // unlocked card can run, and a card that is already processing stays enabled even if
            // it is deselected or locked. The ListenOn calls name the three properties the
            // condition reads and pass the given dispatcher, which placeholder cards supply as
            // null.
            ProcessCommand = new RelayCommand(Process, () => IsSelected && !IsLocked || IsProcessing).ListenOn(this, dnvm => dnvm.IsSelected, dispatcher).ListenOn(this, dnvm => dnvm.IsLocked, dispatcher).ListenOn(this, dnvm => dnvm.IsProcessing, dispatcher);
        }
        #endregion

        #region Commands
        public RelayCommand ProcessCommand { get; private set; }
        #endregion

        #region Properties
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                if (_isLocked != value)
                {
                    _isLocked = value;
                    RaisePropertyChanged(_IsLockedChangedArgs);
                }
            }
        }
        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                if (_isProcessing != value)
                {
                    _isProcessing = value;
                    RaisePropertyChanged(_IsProcessingChangedArgs);
                }
            }
        }
        public string Author
        {
            get { return _author; }
            set
            {
                if (_author != value)
                {
                    // The check compares against the raw value, not the normalized one. Assigning
                    // null or a blank string again while '-' is stored therefore passes the check,
                    // stores '-' again and raises the event once more.
                    _author = ReplaceToHyphenIfEmpty(value);
                    RaisePropertyChanged(_AuthorChangedArgs);
                }
            }
        }
        public string Worktype
        {
            get { return _worktype; }
            set
            {
                if (_worktype != value)
                {
                    // Same hyphen rule and raw-value comparison as Author.
                    _worktype = ReplaceToHyphenIfEmpty(value);
                    RaisePropertyChanged(_WorktypeChangedArgs);
                }
            }
        }
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    RaisePropertyChanged(_FileNameChangedArgs);
                }
            }
        }
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (_filePath != value)
                {
                    _filePath = value;
                    RaisePropertyChanged(_FilePathChangedArgs);
                }
            }
        }
        public bool IsHighPriority
        {
            get { return _isHighPriority; }
            set
            {
                if (_isHighPriority != value)
                {
                    _isHighPriority = value;
                    RaisePropertyChanged(_IsHighPriorityChangedArgs);
                }
            }
        }
        public bool IsEncrypted
        {
            get { return _isEncrypted; }
            set
            {
                if (_isEncrypted != value)
                {
                    _isEncrypted = value;
                    RaisePropertyChanged(_IsEncryptedChangedArgs);
                }
            }
        }
        public bool IsQueuedForRecognition
        {
            get { return _isQueuedForRecognition; }
            set
            {
                if (_isQueuedForRecognition != value)
                {
                    _isQueuedForRecognition = value;
                    RaisePropertyChanged(_IsQueuedForRecognitionChangedArgs);
                }
            }
        }
        /// <summary>
        /// Read straight from the field, so null and an empty string both count as no document; it
        /// changes only through MainDocumentPath.
        /// </summary>
        public bool HasAttachedDocument { get { return !string.IsNullOrEmpty(_mainDocumentPath); } }
        public string MainDocumentPath
        {
            get { return _mainDocumentPath; }
            set
            {
                if (_mainDocumentPath != value)
                {
                    _mainDocumentPath = value;
                    RaisePropertyChanged(_MainDocumentPathChangedArgs);
                }
            }
        }
        public string StateText
        {
            get { return _stateText; }
            set
            {
                if (_stateText != value)
                {
                    _stateText = value;
                    RaisePropertyChanged(_StateTextChangedArgs);
                }
            }
        }

        /// <summary>
        /// Shared by all instances. It is set whenever any card becomes selected and never cleared
        /// on deselection, so it holds the last card selected, or null before any selection.
        /// </summary>
        [NotNotifyProperty]
        public static DictationVM SelectedItem { get; set; }

        /// <summary>
        /// Virtual so that placeholder cards can report themselves as never selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // Only the change to true updates SelectedItem; deselecting leaves it pointing
                    // at this card.
                    if (_isSelected)
                    {
                        SelectedItem = this;
                    }

                    RaisePropertyChanged(_IsSelectedChangedArgs);
                }
            }
        }
        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    // Same hyphen rule and raw-value comparison as Author.
                    _comment = ReplaceToHyphenIfEmpty(value);
                    RaisePropertyChanged(_CommentChangedArgs);
                }
            }
        }
        public string Transcriptionist
        {
            get { return _transcriptionist; }
            set
            {
                if (_transcriptionist != value)
                {
                    _transcriptionist = ReplaceToHyphenIfEmpty(value);
                    RaisePropertyChanged(_TranscriptionistChangedArgs);
                }
            }
        }
        public string LengthFormatted
        {
            get { return _lengthFormatted; }
            set
            {
                if (_lengthFormatted != value)
                {
                    _lengthFormatted = value;
                    RaisePropertyChanged(_LengthFormattedChangedArgs);
                }
            }
        }
        /// <summary>
        /// Combines the portrait folder with the stored author name plus .png. Because a blank
        /// author is stored as '-', the folder 'portraits' with a blank author gives
        /// 'portraits\-.png'. Path.Combine throws if the folder was never set, and no change event
        /// is raised for this property when Author or the folder changes.
        /// </summary>
        public string ImagePath { get { return Path.Combine(_authorPortraitFolderPath, _author + ".png"); } }
        #endregion

        #region Methods
        void Process()
        {
            Trace.LogEnter("DictationVM", "Process");
            // Without a subscriber, IsProcessing is left untouched and nothing runs.
            if (ProcessDictation != null)
            {
                // The handler runs synchronously. IsProcessing is true for its whole run, which
                // keeps the command enabled. The finally block resets the flag even when the
                // handler throws, and that exception still reaches the caller.
                try
                {
                    IsProcessing = true;
                    ProcessDictation(FilePath);
                }
                finally
                {
                    IsProcessing = false;
                }
            }
        }
        #endregion 

        #region Interface Implementation
        #endregion

        #region Event Handling

        #endregion

        #region Helpers
        /// <summary>
        /// Stores the folder only and raises nothing, so call it before the view first reads
        /// ImagePath.
        /// </summary>
        public void SetAuthorPortraitFolderPath(string path)
        {
            Trace.LogEnter("DictationVM", "SetAuthorPortraitFolderPath", "{0}", path);
            _authorPortraitFolderPath = path;
        }

        /// <summary>
        /// Null, empty and whitespace-only input become '-'. Any other value is returned untrimmed,
        /// so ' note ' stays ' note '.
        /// </summary>
        static string ReplaceToHyphenIfEmpty(string val)
        {
            Trace.LogEnter("DictationVM", "ReplaceToHyphenIfEmpty", "{0}", val);
            if (val == null)
            {
                return "-";
            }

            if (!string.IsNullOrEmpty(val.Trim()))
            {
                return val;
            }

            return "-";
        }
        #endregion
    }
}
