namespace SpExec.Core.UI.Wpf.Win32
{
  /// <summary>
  /// Win32 window messages handled by the WPF windows.
  /// </summary>
  public enum WindowsMessages
  {
    /// <summary>The window is asked to close.</summary>
    WM_CLOSE = 0x0010,

    /// <summary>Windows asks whether the session may end (log off, shut down).</summary>
    WM_QUERYENDSESSION = 0x0011
  }
}
