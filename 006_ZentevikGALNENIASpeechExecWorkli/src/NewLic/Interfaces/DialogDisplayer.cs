using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces
{
    /// <summary>
    /// Shows the licensing windows (WPF) modally.
    /// </summary>
    public class DialogDisplayer : IDialogDisplayer
    {
        /// <summary>
        /// Creates the window of type TWnd for the view model, shows it modally and returns its
        /// dialog result.
        /// </summary>
        public virtual bool? ShowDialog<TWnd>(object viewModel)
        {
            Trace.LogEnter(nameof(DialogDisplayer), nameof(ShowDialog), "{0}", typeof(TWnd).Name);
            var window = (System.Windows.Window)Activator.CreateInstance(typeof(TWnd), viewModel);
            return window.ShowDialog();
        }
    }
}
