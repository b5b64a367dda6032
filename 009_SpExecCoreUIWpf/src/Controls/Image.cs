using System.Windows;

namespace SpExec.Core.UI.Wpf.Controls
{
  /// <summary>
  /// Image (e.g. a menu icon) that is drawn faded while it is disabled, so a disabled menu item
  /// does not show a full-colour icon.
  /// </summary>
  public class Image : System.Windows.Controls.Image
  {
    /// <summary>Opacity of the image while it is disabled.</summary>
    public const double DisabledOpacity = 0.4;

    static Image()
    {
      IsEnabledProperty.OverrideMetadata(typeof(Image), new FrameworkPropertyMetadata(true, OnIsEnabledChanged));
    }

    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((Image)d).Opacity = (bool)e.NewValue ? 1.0 : DisabledOpacity;
    }
  }
}
