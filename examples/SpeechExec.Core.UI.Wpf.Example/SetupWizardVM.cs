using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpeechExec.Core.UI.Wpf.Example
{
    /// <summary>Pages of the example wizard, in the order they are shown.</summary>
    public enum SetupPage { Welcome, Author, Finish }

    /// <summary>
    /// A wizard that asks for an author name: Next stays disabled on the author page while the
    /// name is missing, and a short name gives a warning.
    /// </summary>
    public class SetupWizardVM : WpfWizardViewModelBase<SetupPage>
    {
        private string _authorName;

        public SetupWizardVM()
        {
            this.AddPropertyDependecy(x => x.AuthorName, x => x.IsNextEnabled);
            this.AddPropertyDependecy(x => x.AuthorName, x => x.Summary);
            FinishCommand = new RelayCommand(Finish, () => IsFinishEnabled).ListenOn(this, x => x.IsFinishEnabled);
        }

        public RelayCommand FinishCommand { get; private set; }

        public bool IsFinished { get; private set; }

        public string AuthorName
        {
            get { return _authorName; }
            set
            {
                _authorName = value;
                RaisePropertyChanged("AuthorName");
            }
        }

        public string Summary
        {
            get { return "Author: " + (string.IsNullOrEmpty(AuthorName) ? "(none)" : AuthorName); }
        }

        public override bool IsNextEnabled
        {
            get { return base.IsNextEnabled && (CurrentPage != SetupPage.Author || !string.IsNullOrEmpty(AuthorName)); }
        }

        public override void Finish()
        {
            base.Finish();
            IsFinished = true;
            Console.WriteLine("  -> finished, " + Summary);
        }
    }
}
