using System;
using System.Runtime.InteropServices;

namespace SpExec.Core.UI.Wpf.WinAPI
{
  /// <summary>
  /// Win32 window-style calls used by the WPF windows (Windows only).
  /// </summary>
  public static class WinAPIHelperForWpf
  {
    /// <summary>
    /// Indexes and style bits for <see cref="GetWindowLong"/> and <see cref="SetWindowLong"/>.
    /// </summary>
    public enum Constants
    {
      /// <summary>Index of the window style.</summary>
      GWL_STYLE = -16,
      /// <summary>Maximize box.</summary>
      WS_MAXIMIZEBOX = 0x00010000,
      /// <summary>Minimize box.</summary>
      WS_MINIMIZEBOX = 0x00020000,
      /// <summary>Window menu (control box) on the title bar.</summary>
      WS_SYSMENU = 0x00080000
    }

    /// <summary>Reads a 32-bit value of the window (e.g. its style).</summary>
    [DllImport("user32.dll", SetLastError = true)]
    public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    /// <summary>Writes a 32-bit value of the window and returns the old one.</summary>
    [DllImport("user32.dll", SetLastError = true)]
    public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
  }
}
