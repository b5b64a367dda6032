namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// Win32 window-style values of the title bar that <see cref="WndBase"/> changes.
  /// </summary>
  public static class WndStyles
  {
    /// <summary>Index of the window style for GetWindowLong/SetWindowLong.</summary>
    public const int GWL_STYLE = -16;

    /// <summary>Window menu (control box with the close button).</summary>
    public const int WS_SYSMENU = 0x00080000;

    /// <summary>Minimize box.</summary>
    public const int WS_MINIMIZEBOX = 0x00020000;

    /// <summary>Maximize box.</summary>
    public const int WS_MAXIMIZEBOX = 0x00010000;
  }
}
