namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
	/// <summary>
	/// Handles a scanned barcode.
	/// </summary>
	public delegate void BarcodeScanEventHandler(BarcodeScanArgs args);

	/// <summary>
	/// A window or service that delivers scanned barcodes to its listeners.
	/// </summary>
	public interface IBarcodeScan
	{
		/// <summary>
		/// Raised for every barcode delivered.
		/// </summary>
		event BarcodeScanEventHandler BarcodeScanned;

		/// <summary>
		/// Whether the source is the active one (e.g. its window has the focus).
		/// </summary>
		bool IsActive { get; }
	}
}
