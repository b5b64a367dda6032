using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing
{
	/// <summary>
	/// The enterprise licensing of dictations: the smart-key licences.
	/// </summary>
	public class LicenseController
	{
		/// <summary>The smart-key licences.</summary>
		public DongleLicenseManager DongleLicenseManager { get; } = new DongleLicenseManager();
	}
}
