/*
 * Exposes a bool indexer that asks an error provider whether a named property has an error, and
 * re-raises the provider's "Item" change so bindings to the indexer re-query.
 */
namespace SpExec.Core.UI.Wpf.Mvvm.Validation
{
  public class HasErrorNotifier : Foundation.ObservableObject
  {
    private IErrorMessageProvider _errorProvider;

    public HasErrorNotifier(IErrorMessageProvider errorProvider)
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("HasErrorNotifier", "HasErrorNotifier");
      _errorProvider = errorProvider;
      _errorProvider.PropertyChanged += (sender, args) =>
      {
        // Other property names raised by the provider are ignored.
        if (args.PropertyName == "Item")
        {
          OnPropertyChanged("Item");
        }
      };
    }

    private void OnPropertyChanged(string propertyName)
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("HasErrorNotifier", "OnPropertyChanged", "{0}", new object[]{propertyName});
      RaisePropertyChanged(propertyName);
    }

    public bool this[string propertyName]
    {
      get { return _errorProvider.HasError(propertyName); }
    }
  }
}
