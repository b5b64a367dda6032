using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Threading;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
  /// <summary>
  /// Command that relays Execute and CanExecute to delegates. CanExecuteChanged is raised only by
  /// <see cref="RaiseCanExecuteChanged"/> and by the properties registered with ListenOn, never by
  /// the WPF CommandManager, so view models that hold it load without PresentationCore.
  /// </summary>
  public class RelayCommand : ICommand, IErrorHandler
  {
    private readonly Action _execute;
    private readonly Func<bool> _canExecute;

    /// <summary>
    /// Creates the command.
    /// </summary>
    /// <param name="execute">Action run by Execute.</param>
    /// <param name="canExecute">Whether the command can run; null means always.</param>
    public RelayCommand(Action execute, Func<bool> canExecute = null)
    {
      if (execute == null)
      {
        throw new ArgumentNullException("execute");
      }
      _execute = execute;
      _canExecute = canExecute;
    }

    /// <summary>
    /// Raised when the result of CanExecute may have changed.
    /// </summary>
    public event EventHandler CanExecuteChanged;

    /// <summary>
    /// Receives an exception thrown by the action; when null the exception propagates.
    /// </summary>
    public Action<Exception> ErrorHandlingFunc { get; set; }

    /// <summary>
    /// Whether the command can run now.
    /// </summary>
    /// <param name="parameter">Ignored.</param>
    public bool CanExecute(object parameter)
    {
      return _canExecute == null || _canExecute();
    }

    /// <summary>
    /// Runs the action; an exception goes to <see cref="ErrorHandlingFunc"/> when one is set.
    /// </summary>
    /// <param name="parameter">Ignored.</param>
    public void Execute(object parameter)
    {
      try
      {
        _execute();
      }
      catch (Exception ex) when (ErrorHandlingFunc != null)
      {
        ErrorHandlingFunc(ex);
      }
    }

    /// <summary>
    /// Tells the bound controls to ask CanExecute again.
    /// </summary>
    public void RaiseCanExecuteChanged()
    {
      EventHandler handler = CanExecuteChanged;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raises CanExecuteChanged whenever the given property of <paramref name="source"/> changes.
    /// </summary>
    /// <returns>This command, so calls can be chained.</returns>
    public RelayCommand ListenOn<TObserved>(TObserved source, Expression<Func<TObserved, object>> propertyExpression)
      where TObserved : INotifyPropertyChanged
    {
      CommandListener.Listen(source, propertyExpression, null, RaiseCanExecuteChanged);
      return this;
    }

    /// <summary>
    /// Raises CanExecuteChanged on the dispatcher's thread whenever the given property of
    /// <paramref name="source"/> changes.
    /// </summary>
    /// <returns>This command, so calls can be chained.</returns>
    public RelayCommand ListenOn<TObserved>(TObserved source, Expression<Func<TObserved, object>> propertyExpression, Dispatcher dispatcher)
      where TObserved : INotifyPropertyChanged
    {
      CommandListener.Listen(source, propertyExpression, dispatcher, RaiseCanExecuteChanged);
      return this;
    }
  }

  /// <summary>
  /// Command with a typed parameter that relays Execute and CanExecute to delegates. Like
  /// <see cref="RelayCommand"/>, its CanExecuteChanged does not depend on the CommandManager.
  /// </summary>
  /// <typeparam name="T">Type of the command parameter.</typeparam>
  public class RelayCommand<T> : ICommand, IErrorHandler
  {
    private readonly Action<T> _execute;
    private readonly Predicate<T> _canExecute;

    /// <summary>
    /// Creates the command.
    /// </summary>
    /// <param name="execute">Action run by Execute with the parameter.</param>
    /// <param name="canExecute">Whether the command can run for a parameter; null means always.</param>
    public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
    {
      if (execute == null)
      {
        throw new ArgumentNullException("execute");
      }
      _execute = execute;
      _canExecute = canExecute;
    }

    /// <summary>
    /// Raised when the result of CanExecute may have changed.
    /// </summary>
    public event EventHandler CanExecuteChanged;

    /// <summary>
    /// Receives an exception thrown by the action; when null the exception propagates.
    /// </summary>
    public Action<Exception> ErrorHandlingFunc { get; set; }

    /// <summary>
    /// Whether the command can run for the parameter (null stands for the default of T).
    /// </summary>
    public bool CanExecute(object parameter)
    {
      return _canExecute == null || _canExecute(ToParameter(parameter));
    }

    /// <summary>
    /// Runs the action with the parameter; an exception goes to <see cref="ErrorHandlingFunc"/>
    /// when one is set.
    /// </summary>
    public void Execute(object parameter)
    {
      try
      {
        _execute(ToParameter(parameter));
      }
      catch (Exception ex) when (ErrorHandlingFunc != null)
      {
        ErrorHandlingFunc(ex);
      }
    }

    /// <summary>
    /// Tells the bound controls to ask CanExecute again.
    /// </summary>
    public void RaiseCanExecuteChanged()
    {
      EventHandler handler = CanExecuteChanged;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raises CanExecuteChanged whenever the given property of <paramref name="source"/> changes.
    /// </summary>
    /// <returns>This command, so calls can be chained.</returns>
    public RelayCommand<T> ListenOn<TObserved>(TObserved source, Expression<Func<TObserved, object>> propertyExpression)
      where TObserved : INotifyPropertyChanged
    {
      CommandListener.Listen(source, propertyExpression, null, RaiseCanExecuteChanged);
      return this;
    }

    /// <summary>
    /// Raises CanExecuteChanged on the dispatcher's thread whenever the given property of
    /// <paramref name="source"/> changes.
    /// </summary>
    /// <returns>This command, so calls can be chained.</returns>
    public RelayCommand<T> ListenOn<TObserved>(TObserved source, Expression<Func<TObserved, object>> propertyExpression, Dispatcher dispatcher)
      where TObserved : INotifyPropertyChanged
    {
      CommandListener.Listen(source, propertyExpression, dispatcher, RaiseCanExecuteChanged);
      return this;
    }

    private static T ToParameter(object parameter)
    {
      return parameter == null ? default(T) : (T)parameter;
    }
  }

  /// <summary>
  /// Hooks a property of an observed object to a command's RaiseCanExecuteChanged.
  /// </summary>
  internal static class CommandListener
  {
    internal static void Listen<TObserved>(TObserved source, Expression<Func<TObserved, object>> propertyExpression, Dispatcher dispatcher, Action raise)
      where TObserved : INotifyPropertyChanged
    {
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }
      string propertyName = ObservableObject.GetPropertyName(propertyExpression);
      source.PropertyChanged += (sender, args) =>
      {
        if (args.PropertyName != propertyName)
        {
          return;
        }
        if (dispatcher == null || dispatcher.CheckAccess())
        {
          raise();
        }
        else
        {
          dispatcher.BeginInvoke(raise);
        }
      };
    }
  }
}
