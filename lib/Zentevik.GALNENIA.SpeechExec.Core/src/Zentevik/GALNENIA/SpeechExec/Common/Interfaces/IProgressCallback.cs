namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
	/// <summary>
	/// A progress display that long operations report to.
	/// </summary>
	public interface IProgressCallback
	{
		/// <summary>Shows the display.</summary>
		void Begin();

		/// <summary>Shows the display with a range.</summary>
		void Begin(int minimum, int maximum);

		/// <summary>Sets the range.</summary>
		void SetRange(int minimum, int maximum);

		/// <summary>Sets the text of the running step.</summary>
		void SetProgressLabel(string progressLabel);

		/// <summary>Moves the progress to a value.</summary>
		void StepTo(int val);

		/// <summary>Moves the progress on by a value.</summary>
		void Increment(int val);

		/// <summary>True when the user asked to abort.</summary>
		bool IsAborting { get; }

		/// <summary>Hides the display.</summary>
		void End();
	}
}
