namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// Window messages a <see cref="WndBase"/> override of WndProc reacts to
  /// (<c>using static</c> makes them usable as case labels).
  /// </summary>
  public static class WndMessages
  {
    /// <summary>The window is asked to close (title-bar close button, Alt+F4).</summary>
    public const int WM_CLOSE = 0x0010;
  }
}
