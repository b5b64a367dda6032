namespace SpExec.Core.UI.Wpf.Extensions
{
  /// <summary>
  /// Which element a <see cref="SetSelectedEventHandler{T}"/> should select: the identifier to
  /// look for.
  /// </summary>
  /// <typeparam name="T">Type of the identifier.</typeparam>
  public class SetSelectedInfo<T>
  {
    /// <summary>
    /// Creates the request for the given identifier.
    /// </summary>
    public SetSelectedInfo(T id)
    {
      Id = id;
    }

    /// <summary>Identifier of the element to select.</summary>
    public T Id { get; private set; }
  }
}
