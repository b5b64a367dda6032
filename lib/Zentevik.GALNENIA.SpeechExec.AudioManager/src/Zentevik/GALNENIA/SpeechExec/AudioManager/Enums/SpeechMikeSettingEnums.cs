namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
	/// <summary>
	/// Trackball speed steps (the configuration stores the number).
	/// </summary>
	public enum SpeechMikeTrackballSpeed
	{
		VerySlow,
		Slow,
		Normal,
		Fast,
		VeryFast
	}

	/// <summary>
	/// How scanned barcodes reach the program.
	/// </summary>
	public enum SpeechMikeBarcodeMode
	{
		/// <summary>As HID events.</summary>
		BARCODE_MODE_HIDEVENT,
		/// <summary>Into the focused window as keystrokes.</summary>
		BARCODE_MODE_WINDOW
	}

	/// <summary>
	/// Microphone motion control (the configuration stores the number).
	/// </summary>
	public enum SpeechMikeMotionControl
	{
		Off,
		On
	}
}
