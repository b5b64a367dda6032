/*
 * Backs a registration page that offers a way to start registering. Running WantToRegisterCommand
 * raises WantToRegisterChanged for the owner to act on. The command leaves the WantToRegister flag
 * untouched; that flag changes only through its setter, and notifies bindings when it does.
 */
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels.RegisterLicensePages
{
    public class WhyRegisterVM : ObservableObject
    {
        #region DATA_MODIFIERS

        private bool _wantToRegister;
        public event Action WantToRegisterChanged;

        #endregion //DATA_MODIFIERS

        #region CONSTRUCTOR_DESTRUCTOR

        public WhyRegisterVM()
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            // Init commands
            WantToRegister = false;
            WantToRegisterCommand = new RelayCommand(() => WantToRegisterClicked());
        }

        #endregion //CONSTRUCTOR_DESTRUCTOR

        #region METHODS

        void WantToRegisterClicked()
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            // The null-conditional invoke does nothing when no handler is attached.
            WantToRegisterChanged?.Invoke();
        }

        #endregion //METHODS

        #region PROPERTIES

        #region BINDING_PROPERTIES

        private static readonly PropertyChangedEventArgs _WantToRegisterChangedArgs = ObservableObject
           .CreateArgs<WhyRegisterVM>(o => o.WantToRegister);

        #endregion //BINDING_PROPERTIES

        public bool WantToRegister
        {
            get
            {
                return _wantToRegister;
            }

            set
            {
                // The guard avoids raising PropertyChanged when the same value is written again.
                if (_wantToRegister != value)
                {
                    _wantToRegister = value;
                    RaisePropertyChanged(_WantToRegisterChangedArgs);
                }
            }
        }

        #endregion //PROPERTIES

        #region COMMANDS

        public RelayCommand WantToRegisterCommand { get; private set; }

        #endregion //COMMANDS
    }
}
