/*
 * Contract for a control that shows progress text and shows or hides a progress bar.
 */
namespace SELive.ActivationStarter.Controls.Interfaces
{
	public interface IProgressControl
	{
		string ProgressText { get; }
		void SetProgressText(string newProgressTextValue);
		void SetProgressBarVisibility(bool newVisibilityValue);
		bool ProgressBarVisible { get; }
	}
}
