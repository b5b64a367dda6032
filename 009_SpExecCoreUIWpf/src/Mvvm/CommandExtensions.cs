using System.Windows.Input;

namespace SpExec.Core.UI.Wpf.Mvvm
{
  /// <summary>
  /// Helpers for commands run from code.
  /// </summary>
  public static class CommandExtensions
  {
    /// <summary>
    /// Runs the command only when it can run now, the way a bound button would.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="parameter">Parameter passed to CanExecute and Execute.</param>
    /// <returns>True when the command ran.</returns>
    public static bool ExecuteIfEnabled(this ICommand command, object parameter = null)
    {
      if (command == null || !command.CanExecute(parameter))
      {
        return false;
      }
      command.Execute(parameter);
      return true;
    }
  }
}
