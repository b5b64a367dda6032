using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
  /// <summary>
  /// Base of every view model: implements INotifyPropertyChanged and names properties through
  /// expressions, so a rename cannot leave a stale string behind.
  /// </summary>
  public class ObservableObject : INotifyPropertyChanged
  {
    /// <summary>
    /// Raised after a property of this object has changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged for the named property.
    /// </summary>
    /// <param name="propertyName">Name of the changed property ("Item" for an indexer).</param>
    public void RaisePropertyChanged(string propertyName)
    {
      RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Raises PropertyChanged with prepared arguments (see <see cref="CreateArgs{T}"/>).
    /// </summary>
    /// <param name="args">The event arguments naming the changed property.</param>
    public virtual void RaisePropertyChanged(PropertyChangedEventArgs args)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    /// <summary>
    /// Creates the event arguments for the property the expression reads, e.g.
    /// <c>CreateArgs&lt;MyVM&gt;(o =&gt; o.IsValid)</c>.
    /// </summary>
    /// <typeparam name="T">Type that declares the property.</typeparam>
    /// <param name="propertyExpression">Expression that reads one property.</param>
    /// <returns>Arguments naming that property.</returns>
    public static PropertyChangedEventArgs CreateArgs<T>(Expression<Func<T, object>> propertyExpression)
    {
      return new PropertyChangedEventArgs(GetPropertyName(propertyExpression));
    }

    /// <summary>
    /// Name of the member the lambda reads. Value-type properties arrive boxed (a Convert node
    /// around the member access), which is unwrapped here.
    /// </summary>
    /// <param name="propertyExpression">Expression that reads one property.</param>
    /// <returns>The property name.</returns>
    public static string GetPropertyName(LambdaExpression propertyExpression)
    {
      if (propertyExpression == null)
      {
        throw new ArgumentNullException("propertyExpression");
      }
      Expression body = propertyExpression.Body;
      UnaryExpression unary = body as UnaryExpression;
      if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
      {
        body = unary.Operand;
      }
      MemberExpression member = body as MemberExpression;
      if (member == null)
      {
        throw new ArgumentException("The expression must read a property, e.g. o => o.Name.", "propertyExpression");
      }
      return member.Member.Name;
    }
  }
}
