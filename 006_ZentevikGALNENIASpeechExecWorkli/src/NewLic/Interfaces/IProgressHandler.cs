namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces
{
    /// <summary>
    /// Shows the progress of a licensing operation that runs in the background (activation,
    /// return of a licence) and its end.
    /// </summary>
    public interface IProgressHandler
    {
        /// <summary>Switches between the plain and the advanced (title, text, result) look.</summary>
        void SetAdvancedUI(bool advanced);

        /// <summary>Sets the text under the progress bar.</summary>
        void SetProgressText(string text);

        /// <summary>Shows or hides the progress bar.</summary>
        void SetProgressVisibility(bool visible);

        /// <summary>Lets the progress bar run without a known end.</summary>
        void SetProgressIndeterminateState(bool indeterminate);

        /// <summary>Sets the title of the advanced look.</summary>
        void SetProgressAdvancedTitle(string title);

        /// <summary>Ends the progress with a success message.</summary>
        void SetProgressFinishedSuccessfully(string message);

        /// <summary>Ends the progress with an error message.</summary>
        void SetProgressFailed(string message);
    }
}
