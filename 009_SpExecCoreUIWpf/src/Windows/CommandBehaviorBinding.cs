using System;
using System.Windows.Input;

namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// Ties a routed event of an element to a command: the binding an
  /// <see cref="IExecutionStrategy"/> acts for.
  /// </summary>
  public class CommandBehaviorBinding
  {
    /// <summary>The command to run.</summary>
    public ICommand Command { get; set; }

    /// <summary>The parameter passed to the command.</summary>
    public object CommandParameter { get; set; }

    /// <summary>
    /// Runs the command with its parameter when it can run.
    /// </summary>
    public void Execute()
    {
      if (Command != null && Command.CanExecute(CommandParameter))
      {
        Command.Execute(CommandParameter);
      }
    }
  }
}
