using SpExec.Core.UI.Wpf.Controls.Dialogs;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Core.UI.Wpf.ViewModels.Dialogs
{
  /// <summary>
  /// View model of a WPF message dialog: title, text and the buttons to offer.
  /// </summary>
  public class MessageDialogVM : ObservableObject
  {
    /// <summary>
    /// Creates the view model.
    /// </summary>
    public MessageDialogVM(string title, string message, DialogButtons buttons)
    {
      Title = title;
      Message = message;
      Buttons = buttons;
    }

    /// <summary>Title of the dialog.</summary>
    public string Title { get; private set; }

    /// <summary>Text of the dialog.</summary>
    public string Message { get; private set; }

    /// <summary>Buttons of the dialog.</summary>
    public DialogButtons Buttons { get; private set; }
  }
}
