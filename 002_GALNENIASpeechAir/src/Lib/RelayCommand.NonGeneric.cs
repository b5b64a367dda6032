using System;
using System.Windows.Input;

namespace GALNENIA.SpeechAir.Lib
{
    /// <summary>
    /// A command without a parameter that runs an action; the parameter WPF passes is ignored.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private Action _Execute;
        private Func<bool> _CanExecute;

        /// <summary>
        /// A command that is always enabled.
        /// </summary>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// A command enabled while canExecute returns true (always, when it is null).
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _Execute = execute;
            _CanExecute = canExecute;
        }

        bool ICommand.CanExecute(object parameter)
        {
            return _CanExecute == null || _CanExecute();
        }

        /// <summary>
        /// Tied to CommandManager.RequerySuggested, as the generic command is.
        /// </summary>
        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        void ICommand.Execute(object parameter)
        {
            _Execute();
        }
    }
}
