namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// Describes the basic mechanism around which the Command framework revolves.
  /// This design pattern is also known as the 'Strategy' pattern.
  /// </summary>
  public interface IExecutionStrategy
  {
    /// <summary>
    /// Takes necessary action on behalf of the associated interactive command client.
    /// </summary>
    CommandBehaviorBinding Behavior { get; set; }
    /// <summary>
    /// Receives the command parameter as given; it can be null when no parameter is bound.
    /// </summary>
    void Execute(object parameter);
  }
  public interface IView
    {
        void Close();
    }
}
