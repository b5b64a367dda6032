using System;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing
{
	/// <summary>
	/// The licences a smart key (USB licence dongle) can hold.
	/// </summary>
	public enum DongleLicenseId
	{
		None,
		ProDictate,
		ProTranscribe,
		Transcribe
	}

	/// <summary>
	/// The state of the licence taken from a smart key.
	/// </summary>
	public enum DongleLicenseState
	{
		NotAcquired,
		Acquired,
		Expired
	}

	/// <summary>
	/// The licence taken from a smart key: state, serial number of the key, time left.
	/// </summary>
	public class DongleLicenseInformation
	{
		/// <summary>The state of the licence.</summary>
		public DongleLicenseState AcquiredLicenseState { get; set; }

		/// <summary>The serial number of the smart key.</summary>
		public string SerialNumber { get; set; }

		/// <summary>The time the licence has left.</summary>
		public TimeSpan RemainingTime { get; set; }
	}

	/// <summary>
	/// The licences on smart keys. This is a licence check: without a smart key (none can be
	/// connected here) every request is refused and no key is available for a transfer.
	/// </summary>
	public class DongleLicenseManager
	{
		/// <summary>The licence last taken (not acquired when none was).</summary>
		public DongleLicenseInformation LicenseInformation { get; private set; } = new DongleLicenseInformation();

		/// <summary>Takes the licence from a connected smart key; throws when no key holds it.</summary>
		public virtual void RequestLicense(DongleLicenseId licenseId)
		{
			LicenseInformation = new DongleLicenseInformation();
			throw new DongleBaseException("No smart key with a " + licenseId + " license is connected.");
		}

		/// <summary>A connected smart key can take the licence back (no key is connected here).</summary>
		public virtual bool IsConnectedDongleAvailableForUpload(DongleLicenseId licenseId)
		{
			return false;
		}

		/// <summary>A connected smart key can give the licence (no key is connected here).</summary>
		public virtual bool IsConnectedDongleAvailableForDownload(DongleLicenseId licenseId, bool fullLicense)
		{
			return false;
		}

		/// <summary>The application name of the licence, e.g. "ProDictate".</summary>
		public virtual string ConvertLicenseIdToProperAppName(DongleLicenseId licenseId)
		{
			return licenseId.ToString();
		}
	}
}
