using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// What the licensing dialogs share: an error text, the request to close with a result, and
    /// the dialog displayer for the dialogs they open.
    /// </summary>
    public abstract class DialogVMBase : ObservableObject
    {
        private string _errorText;

        /// <summary>Raised when the window shall close; the argument is the dialog result.</summary>
        public event Action<bool?> RequestClose;

        /// <summary>The dialog result the view model closed with; null while open or after cancel.</summary>
        public bool? Result { get; private set; }

        /// <summary>The error of the last action, shown in the dialog; null when there is none.</summary>
        public string ErrorText
        {
            get => _errorText;
            protected set
            {
                _errorText = value;
                RaisePropertyChanged(nameof(ErrorText));
                RaisePropertyChanged(nameof(HasError));
            }
        }

        /// <summary>An error is shown.</summary>
        public bool HasError => !string.IsNullOrEmpty(ErrorText);

        /// <summary>Shows the dialogs this one opens.</summary>
        protected IDialogDisplayer DialogDisplayer => ObjectFactory.GetInstance<IDialogDisplayer>();

        /// <summary>Closes the dialog with the result.</summary>
        protected void Close(bool? result)
        {
            Trace.LogEnter(GetType().Name, nameof(Close), "{0}", result);
            Result = result;
            RequestClose?.Invoke(result);
        }

        /// <summary>The text of an error for the user: the localized text where the error has one.</summary>
        protected static string GetErrorText(Exception ex)
        {
            var localized = ex as SpeechExecLocalizedException;
            return localized != null && !string.IsNullOrEmpty(localized.LocalizedMessage) ? localized.LocalizedMessage : ex.Message;
        }
    }
}
