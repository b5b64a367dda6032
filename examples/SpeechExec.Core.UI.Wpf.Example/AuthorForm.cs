/*
 * Checks initials as they are set: a null or empty value records an error under the key
 * "Initials", a value over three characters records a warning, and each check clears its own entry
 * otherwise.
 */
using SpExec.Core.UI.Wpf.Mvvm.Validation;

namespace SpeechExec.Core.UI.Wpf.Example
{
    /// <summary>
    /// Checks an author's initials: missing initials are an error, more than three a warning.
    /// </summary>
    public class AuthorForm : ValidationObservableObject
    {
        private string _initials;

        public string Initials
        {
            get { return _initials; }
            set
            {
                _initials = value;
                if (string.IsNullOrEmpty(value))
                {
                    SetError("Initials", "Initials are required.");
                }
                else
                {
                    ClearError("Initials");
                }
                // The null test is needed because an empty value does not stop the setter; ""
                // gives an error and no warning, "ABCD" a warning and no error.
                if (value != null && value.Length > 3)
                {
                    SetWarning("Initials", "More than three initials are unusual.");
                }
                else
                {
                    ClearWarning("Initials");
                }
                RaisePropertyChanged("Initials");
            }
        }
    }
}
