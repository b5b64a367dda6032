using System;
using System.Windows.Controls;

namespace SpExec.Core.UI.Wpf.Extensions
{
  /// <summary>
  /// Delegate to set the selected element based on an identificator
  /// </summary>
  public delegate void SetSelectedEventHandler<T>(ItemsControl container, SetSelectedInfo<T> info);

}
