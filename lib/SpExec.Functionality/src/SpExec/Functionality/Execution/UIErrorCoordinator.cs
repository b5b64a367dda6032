using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Functionality.Execution
{
	/// <summary>
	/// Decides what happens with an error that ended a UI command: it is always logged, and shown
	/// when the UI displays error messages.
	/// </summary>
	public class UIErrorCoordinator
	{
		/// <summary>
		/// Logs <paramref name="exception"/> and, when <paramref name="isDisplayingErrorMessages"/> is
		/// set, hands it to <paramref name="errorDisplayer"/>.
		/// </summary>
		public virtual void HandleUIError(Exception exception, bool isDisplayingErrorMessages, IErrorDisplayer errorDisplayer)
		{
			Trace.LogEnter("UIErrorCoordinator", "HandleUIError", "{0}", isDisplayingErrorMessages);
			Trace.LogError(exception);
			if (isDisplayingErrorMessages && errorDisplayer != null)
			{
				errorDisplayer.DisplayError(exception);
			}
		}
	}
}
