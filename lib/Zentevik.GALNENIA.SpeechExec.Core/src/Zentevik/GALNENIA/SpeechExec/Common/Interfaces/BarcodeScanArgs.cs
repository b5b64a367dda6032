namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
	/// <summary>
	/// One scanned barcode.
	/// </summary>
	public class BarcodeScanArgs
	{
		/// <summary>
		/// Creates the arguments for the given barcode text.
		/// </summary>
		public BarcodeScanArgs(string barcode)
		{
			Barcode = barcode;
		}

		/// <summary>
		/// The text the scanner read.
		/// </summary>
		public string Barcode { get; private set; }
	}
}
