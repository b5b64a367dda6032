namespace Zentevik.GALNENIA.SpeechExec.Recognition.WordProcessing
{
	/// <summary>
	/// A line / column position in the recognised document.
	/// </summary>
	public class RTFPosition
	{
		/// <summary>The line (0-based).</summary>
		public int Line { get; set; }
		/// <summary>The column (0-based).</summary>
		public int Col { get; set; }

		/// <summary>The position as text.</summary>
		public override string ToString() { return Line + ":" + Col; }
	}
}
