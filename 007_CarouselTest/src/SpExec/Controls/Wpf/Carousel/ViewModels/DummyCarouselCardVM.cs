/*
 * Acts as a placeholder card in the carousel. It never reports itself as selected, and an attempt
 * to select it passes the selection back to the last real card recorded in
 * DictationVM.SelectedItem.
 */
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.Windows.Threading;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
    public class DummyCarouselCardVM : DictationVM
    {
        #region Fields
        private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = CreateArgs<DictationVM>(o => o.IsSelected);
        #endregion
        #region Constructors
        public DummyCarouselCardVM() : base(null)
        {
            Trace.LogEnter("DummyCarouselCardVM", "DummyCarouselCardVM");
        }
        #endregion

        #region Commands

        #endregion

        #region Properties
        public override bool IsSelected
        {
            get
            {
                return false;
            }
            set
            {
                // Setting false is ignored and no event is raised for this card. If no card has
                // ever been selected, setting true does nothing either.
                if (value && DictationVM.SelectedItem != null)
                {
                    DictationVM.SelectedItem.IsSelected = true;
                }
            }
        }
        #endregion

        #region Methods
        #endregion

        #region Interface Implementation
        #endregion

        #region Event Handling

        #endregion

        #region Helpers
        #endregion
    }
}
