/*
 * Holds the state behind one carousel view as a single shared instance. That state is the list of
 * dictation cards, the selected card, a filter flag, a folder name, a title format and label
 * texts. Observable properties raise a change event only when the value actually changes, and
 * Title is derived from SelectedFolderName and TitlePrefix. Selection goes through
 * SelectedDictation, which keeps each card's IsSelected in step with it. SelectNextDictation moves
 * the selection one step left or right, keeping it out of the first and last few positions of the
 * list.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.Collections.ObjectModel;
using STAsyncLock = Zentevik.GALNENIA.SpeechExec.AsyncLoadLogic.LockUri;
using System.Windows;
using Microsoft.Win32;
using SpExec.Core.UI.Wpf;
using SpExec.Core.UI.Wpf.ViewModels.Dialogs;
using Infragistics.Windows.DataPresenter.FieldLayouts;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls;
using System.Windows.Threading;
using SpExec.Core.UI.Wpf.Controls;
using System.Windows.Shell;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
    public class CarouselVM : ObservableObject
    {
        #region Fields
        private string _SelectedFolderName;
        private string _TitlePrefix;
        private ObservableCollection<DictationVM> _Dictations;
        private DictationVM _SelectedDictation;
        private bool _IsFiltered;
        /// <summary>
        /// Each args object is built once per type and reused for every change notification of its
        /// property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _SelectedFolderNameChangedArgs = CreateArgs<CarouselVM>(o => o.SelectedFolderName);
        private static readonly PropertyChangedEventArgs _TitlePrefixChangedArgs = CreateArgs<CarouselVM>(o => o.TitlePrefix);
        private static readonly PropertyChangedEventArgs _DictationsChangedArgs = CreateArgs<CarouselVM>(o => o.Dictations);
        private static readonly PropertyChangedEventArgs _SelectedDictationChangedArgs = CreateArgs<CarouselVM>(o => o.SelectedDictation);
        private static readonly PropertyChangedEventArgs _IsFilteredChangedArgs = CreateArgs<CarouselVM>(o => o.IsFiltered);
        #endregion
        #region Constructors
        private CarouselVM()// non-public constructor to forbid external object creation
        {
            Trace.LogEnter("CarouselVM", "CarouselVM");
            Dictations = new ObservableCollection<DictationVM>();
            // Title has no setter or change event of its own, so these two registrations tie it to
            // the properties it is formatted from.
            this.AddPropertyDependecy(this, o => o.SelectedFolderName, o => o.Title);
            this.AddPropertyDependecy(this, o => o.TitlePrefix, o => o.Title);
        }

        static CarouselVM()
        {
            I = new CarouselVM();
        }
        #endregion

        #region Commands

        #endregion

        #region Properties
        [NotNotifyProperty]
        public static CarouselVM I { get; private set; }
        public string SelectedFolderName
        {
            get { return _SelectedFolderName; }
            set
            {
                if (_SelectedFolderName != value)
                {
                    _SelectedFolderName = value;
                    RaisePropertyChanged(_SelectedFolderNameChangedArgs);
                }
            }
        }
        public string TitlePrefix
        {
            get
            {
                return _TitlePrefix;
            }
            set
            {
                if (_TitlePrefix != value)
                {
                    _TitlePrefix = value;
                    RaisePropertyChanged(_TitlePrefixChangedArgs);
                }
            }
        }

        /// <summary>
        /// TitlePrefix is the format and SelectedFolderName fills {0}: prefix 'Folder {0}' with
        /// name 'Inbox' gives 'Folder Inbox'. A null TitlePrefix makes string.Format throw, so set
        /// it before the view reads Title.
        /// </summary>
        public string Title { get { return string.Format(TitlePrefix, SelectedFolderName); } }

        public ObservableCollection<DictationVM> Dictations
        {
            get { return _Dictations; }
            set
            {
                // Compared by reference: assigning the same collection raises nothing, and adds or
                // removes inside the collection are not reported through this property.
                if (!ReferenceEquals(_Dictations, value))
                {
                    _Dictations = value;
                    RaisePropertyChanged(_DictationsChangedArgs);
                }
            }
        }

        public DictationVM SelectedDictation
        {
            get { return _SelectedDictation; }
            set
            {
                // A placeholder card is refused; any other value deselects the old card first.
                if (!ReferenceEquals(_SelectedDictation, value))
                {
                    // A placeholder card never becomes the selection. When the list is exactly one
                    // short of a page (for example ItemsPerPage 5 with four dictations), the
                    // current selection is cleared and announced. Otherwise the old selection
                    // stays and nothing is raised.
                    if (value is DummyCarouselCardVM)
                    {
                        if (Dictations.Count + 1 == ItemsPerPage)
                        {
                            _SelectedDictation = null;
                            RaisePropertyChanged(_SelectedDictationChangedArgs);
                        }
                        return;
                    }

                    if (_SelectedDictation != null)
                    {
                        _SelectedDictation.IsSelected = false;
                    }
                    _SelectedDictation = value;
                    // Setting a card's IsSelected to true also records it in
                    // DictationVM.SelectedItem, which placeholder cards use to hand a selection
                    // back.
                    if (_SelectedDictation != null)
                    {
                        _SelectedDictation.IsSelected = true;
                    }
                    RaisePropertyChanged(_SelectedDictationChangedArgs);
                }
            }
        }

        public bool IsFiltered
        {
            get { return _IsFiltered; }
            set
            {
                if (_IsFiltered != value)
                {
                    _IsFiltered = value;
                    RaisePropertyChanged(_IsFilteredChangedArgs);
                }
            }
        }
        /// <summary>
        /// ItemsPerPage and the labels below raise no change event, so set them before the view
        /// reads them. ItemsPerPage also sets the selection limits used here and in
        /// SelectNextDictation.
        /// </summary>
        [NotNotifyProperty]
        public int ItemsPerPage { get; set; }

        [NotNotifyProperty]
        public string FilteredLabel { get; set; }

        [NotNotifyProperty]
        public string CommentLabel { get; set; }

        [NotNotifyProperty]
        public string TranscriptionistLabel { get; set; }

        [NotNotifyProperty]
        public string HighPriorityLabel { get; set; }

        [NotNotifyProperty]
        public string EncryptedLabel { get; set; }

        [NotNotifyProperty]
        public string QueuedForSRLabel { get; set; }

        [NotNotifyProperty]
        public string HasMainDocumentLabel { get; set; }

        [NotNotifyProperty]
        public string StartTranscriptionLabel { get; set; }

        #endregion

        #region Methods
        #endregion

        #region Interface Implementation
        #endregion

        #region Event Handling
        #endregion

        #region Helpers
        public void SelectNextDictation(bool rightDirection)
        {
            Trace.LogEnter("CarouselVM", "SelectNextDictation", "{0}", rightDirection);
            // IndexOf gives -1 when nothing is selected, so a step to the right starts from 0
            // before clamping.
            var index = Dictations.IndexOf(SelectedDictation);
            index = rightDirection ? index + 1 : index - 1;
            // The index is clamped to the range from start to Count - start - 1. With ItemsPerPage
            // 5, start is 2, so ten dictations allow indices 2 to 7 and the first and last two
            // entries are never chosen. With an empty list the upper bound is negative and the
            // indexer throws.
            var start = ((ItemsPerPage - 1) / 2);
            if (index < start)
                index = start;
            if (index > (Dictations.Count - start - 1))
                index = Dictations.Count - start - 1;
            SelectedDictation = Dictations[index];
        }
        #endregion
    }
}
