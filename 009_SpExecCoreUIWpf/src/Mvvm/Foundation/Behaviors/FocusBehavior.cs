using System.Windows;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation.Behaviors
{
  /// <summary>
  /// Attached property that lets a view model move the keyboard focus:
  /// <c>behaviors:FocusBehavior.IsFocused="{Binding IsFocused}"</c> focuses the element when the
  /// bound value becomes true.
  /// </summary>
  public static class FocusBehavior
  {
    /// <summary>The attached IsFocused property.</summary>
    public static readonly DependencyProperty IsFocusedProperty =
      DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusBehavior),
        new FrameworkPropertyMetadata(false, OnIsFocusedChanged));

    /// <summary>Reads the attached IsFocused value.</summary>
    public static bool GetIsFocused(DependencyObject element)
    {
      return (bool)element.GetValue(IsFocusedProperty);
    }

    /// <summary>Sets the attached IsFocused value.</summary>
    public static void SetIsFocused(DependencyObject element, bool value)
    {
      element.SetValue(IsFocusedProperty, value);
    }

    private static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      UIElement element = d as UIElement;
      if (element != null && (bool)e.NewValue)
      {
        element.Focus();
      }
    }
  }
}
