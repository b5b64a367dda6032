using System;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
  /// <summary>
  /// Marks a view-model property that raises no change notification of its own (its value is
  /// fixed, derived and raised through a dependency, or not bound).
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
  public sealed class NotNotifyPropertyAttribute : Attribute
  {
  }
}
