/*
 * Holds a filtering flag and the collection of dictation view models, and reports changes to both
 * through PropertyChanged. Each setter stores the new value and raises the event only when the
 * value differs. The event arguments for each property are built once and kept in a static field,
 * so every raise reuses them.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace CarouselTest
{
    public class MainVM : ObservableObject
    {
        #region Filtering

        private bool _IsFilteringEnabled = false;
        private static readonly PropertyChangedEventArgs _IsFilteringEnabledChangedArgs = CreateArgs<MainVM>(o => o.IsFilteringEnabled);
        public bool IsFilteringEnabled
        {
            get
            {
                return _IsFilteringEnabled;
            }
            set
            {
                if (_IsFilteringEnabled != value)
                {
                    _IsFilteringEnabled = value;
                    RaisePropertyChanged(_IsFilteringEnabledChangedArgs);
                }
            }
        }

        #endregion

        #region Dictations
        private ObservableCollection<SpExec.Controls.Wpf.Carousel.ViewModels.DictationVM> _Dictations;
        private static readonly PropertyChangedEventArgs _DictationsChangedArgs = CreateArgs<MainVM>(o => o.Dictations);
        public ObservableCollection<SpExec.Controls.Wpf.Carousel.ViewModels.DictationVM> Dictations
        {
            get
            {
                return _Dictations;
            }
            set
            {
                // The check compares references, so assigning the same collection instance again
                // raises nothing. Adding or removing items inside the collection never runs this
                // setter.
                if (_Dictations != value)
                {
                    _Dictations = value;
                    RaisePropertyChanged(_DictationsChangedArgs);
                }
            }
        }
        #endregion
    }
}
