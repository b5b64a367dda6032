using System;
using System.Drawing;

namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// A product window as its callers see it, whether WPF (<see cref="WndBase"/>) or hosted
  /// through a Win32 handle: showing it modally, closing it, its handle and thread access.
  /// </summary>
  public interface IWindow
  {
    /// <summary>Win32 handle of the window; zero before it is created.</summary>
    IntPtr Handle { get; }

    /// <summary>Whether the window is shown.</summary>
    bool IsVisible { get; }

    /// <summary>Shows the window modally, owned by the given Win32 window.</summary>
    bool? ShowDialog(IntPtr ownerHandle);

    /// <summary>Shows the window modally without an owner.</summary>
    bool? ShowDialogWithNoParent();

    /// <summary>Result of the modal dialog.</summary>
    bool? DialogResult { get; set; }

    /// <summary>The view model the window shows.</summary>
    object DataContext { get; set; }

    /// <summary>Shows the window modelessly.</summary>
    void Show();

    /// <summary>Hides the window.</summary>
    void Hide();

    /// <summary>Closes the window.</summary>
    void Close();

    /// <summary>Raised when the window has closed.</summary>
    event Action<IWindow> WindowClosed;

    /// <summary>Raised on a pool thread after a modal show has returned.</summary>
    event Action<IWindow> AfterShowDialogAsync;

    /// <summary>Cursor shown over the window.</summary>
    System.Windows.Forms.Cursor FormCursor { get; set; }

    /// <summary>True when called from a thread other than the window's.</summary>
    bool IsInvokeRequired { get; }

    /// <summary>Brings the window to the front and activates it.</summary>
    void ActivateForm();

    /// <summary>Redraws the window now.</summary>
    void RefreshWindow();

    /// <summary>Runs the delegate on the window's thread and returns its result.</summary>
    object Invoke(Delegate method);

    /// <summary>Runs the delegate with arguments on the window's thread and returns its result.</summary>
    object Invoke(Delegate method, params object[] args);

    /// <summary>Whether the window has been disposed.</summary>
    bool IsDisposed { get; }

    /// <summary>Whether the window is being disposed.</summary>
    bool Disposing { get; }

    /// <summary>The window icon as a drawing icon, if there is one.</summary>
    Icon IconDrawing { get; }
  }
}
