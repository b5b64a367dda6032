/*
 * Wraps a delegate and an optional predicate as a WPF ICommand, casting the object parameter to T.
 * CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so WPF itself decides when to
 * re-query CanExecute.
 */
using System;
using System.Windows.Input;

namespace GALNENIA.SpeechAir.Lib
{
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        private Action<T> _Execute;
        private Func<T, bool> _CanExecute;

        #endregion

        #region Constructors

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _Execute = execute;
            _CanExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        bool ICommand.CanExecute(object parameter)
        {
            if (_CanExecute == null)
            {
                return true;
            }
            // The cast throws InvalidCastException if the parameter is not a T, and a null
            // parameter with a value-type T throws NullReferenceException.
            return _CanExecute((T)parameter);
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        void ICommand.Execute(object parameter)
        {
            _Execute((T)parameter);
        }

        #endregion
    }
}
