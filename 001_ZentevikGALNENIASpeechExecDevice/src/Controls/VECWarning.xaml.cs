/*
 * WPF user control that exposes a bindable UnsupportedDevices string and, when its hyperlink is
 * clicked, logs the click and opens a fixed web page through the shared ProcessHelper.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Controls
{
  public partial class VECWarning : UserControl
  {
    public VECWarning()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Default is null, so the control shows no device list until a value is bound or set.
    /// </summary>
    public static readonly DependencyProperty UnsupportedDevicesProperty = DependencyProperty.Register(
      "UnsupportedDevices",
      typeof(string),
      typeof(VECWarning),
      new PropertyMetadata(null));

    public string UnsupportedDevices
    {
      get { return (string)GetValue(UnsupportedDevicesProperty); }
      set { SetValue(UnsupportedDevicesProperty, value); }
    }

    private void Hyperlink_Click(Object sender, RoutedEventArgs e)
    {
      Trace.LogEnter("VECWarning", "Hyperlink_Click");

      // ProcessHelper is resolved from ObjectFactory on each click rather than held by the
      // control.
      ObjectFactory.GetInstance<ProcessHelper>().Start("http://www.vendor.example/dictation");
    } 
  }
}
