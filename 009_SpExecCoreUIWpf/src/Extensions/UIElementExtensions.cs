using System;
using System.Windows;
using System.Windows.Threading;

namespace SpExec.Core.UI.Wpf.Extensions
{
  /// <summary>
  /// Helpers for WPF elements.
  /// </summary>
  public static class UIElementExtensions
  {
    private static readonly Action EmptyAction = delegate { };

    /// <summary>
    /// Redraws the element now: runs the dispatcher queue down to render priority.
    /// </summary>
    /// <param name="element">The element (or window) to redraw.</param>
    public static void Refresh(this UIElement element)
    {
      element.Dispatcher.Invoke(DispatcherPriority.Render, EmptyAction);
    }
  }
}
