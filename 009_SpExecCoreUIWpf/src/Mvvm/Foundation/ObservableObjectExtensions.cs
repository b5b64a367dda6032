using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
  /// <summary>
  /// Property dependencies of view models: when a source property changes, a change of the
  /// dependent property is raised too, e.g. <c>this.AddPropertyDependecy(x =&gt; x.State, x =&gt; x.StateText)</c>.
  /// </summary>
  public static class ObservableObjectExtensions
  {
    /// <summary>
    /// A change of <paramref name="sourceProperty"/> of this object also raises a change of
    /// <paramref name="dependentProperty"/>.
    /// </summary>
    /// <typeparam name="T">Type of the view model.</typeparam>
    /// <param name="target">The view model.</param>
    /// <param name="sourceProperty">Property whose change is followed.</param>
    /// <param name="dependentProperty">Property that is reported as changed with it.</param>
    public static void AddPropertyDependecy<T>(this T target, Expression<Func<T, object>> sourceProperty, Expression<Func<T, object>> dependentProperty)
      where T : ObservableObject
    {
      target.AddPropertyDependecy<T, T>(target, sourceProperty, dependentProperty);
    }

    /// <summary>
    /// A change of <paramref name="sourceProperty"/> of <paramref name="source"/> (which may be
    /// another object) raises a change of <paramref name="dependentProperty"/> of this object.
    /// </summary>
    /// <typeparam name="TTarget">Type of the view model that reports the change.</typeparam>
    /// <typeparam name="TSource">Type of the object whose property is followed.</typeparam>
    /// <param name="target">The view model that reports the change.</param>
    /// <param name="source">The object whose property is followed.</param>
    /// <param name="sourceProperty">Property of the source whose change is followed.</param>
    /// <param name="dependentProperty">Property of the target that is reported as changed.</param>
    public static void AddPropertyDependecy<TTarget, TSource>(this TTarget target, TSource source, Expression<Func<TSource, object>> sourceProperty, Expression<Func<TTarget, object>> dependentProperty)
      where TTarget : ObservableObject
      where TSource : INotifyPropertyChanged
    {
      if (target == null)
      {
        throw new ArgumentNullException("target");
      }
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }
      string sourceName = ObservableObject.GetPropertyName(sourceProperty);
      PropertyChangedEventArgs dependentArgs = new PropertyChangedEventArgs(ObservableObject.GetPropertyName(dependentProperty));
      source.PropertyChanged += (sender, args) =>
      {
        if (args.PropertyName == sourceName)
        {
          target.RaisePropertyChanged(dependentArgs);
        }
      };
    }
  }
}
