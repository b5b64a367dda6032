using System;

namespace SpExec.Core.UI.Wpf.Windows
{
  /// <summary>
  /// Tells listeners whenever a product window becomes visible (for example to bring it to the
  /// front or to record which dialog is open).
  /// </summary>
  public static class WindowLoadedNotifier
  {
    /// <summary>
    /// Raised each time a window becomes visible.
    /// </summary>
    public static event Action<IWindow> WindowLoaded;

    /// <summary>
    /// Reports that the window has become visible.
    /// </summary>
    /// <param name="window">The window.</param>
    public static void NotifyWindowLoaded(IWindow window)
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WindowLoadedNotifier", "NotifyWindowLoaded");
      Action<IWindow> handler = WindowLoaded;
      if (handler != null)
      {
        handler(window);
      }
    }
  }
}
