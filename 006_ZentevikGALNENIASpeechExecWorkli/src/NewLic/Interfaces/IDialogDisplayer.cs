namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces
{
    /// <summary>
    /// Shows a window for a view model as modal dialog; replaceable through the ObjectFactory so
    /// that view models can be driven without windows.
    /// </summary>
    public interface IDialogDisplayer
    {
        /// <summary>
        /// Creates the window of type TWnd for the view model (the window's constructor takes it),
        /// shows it modally and returns its dialog result.
        /// </summary>
        bool? ShowDialog<TWnd>(object viewModel);

        /// <summary>
        /// Shows the window that belongs to the view model's type modally and returns its dialog
        /// result.
        /// </summary>
        bool? ShowDialog(object viewModel);
    }
}
