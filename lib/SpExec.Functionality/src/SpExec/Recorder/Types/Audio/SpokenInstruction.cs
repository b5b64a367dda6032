namespace SpExec.Recorder.Types.Audio
{
	/// <summary>
	/// A spoken instruction (a recorded part from Start to End, in milliseconds) or an index marker
	/// (Start equals End).
	/// </summary>
	public class SpokenInstruction
	{
		/// <summary>
		/// Creates the entry.
		/// </summary>
		public SpokenInstruction(int start, int end)
		{
			Start = start;
			End = end;
		}

		/// <summary>
		/// Start position in milliseconds.
		/// </summary>
		public int Start { get; private set; }

		/// <summary>
		/// End position in milliseconds.
		/// </summary>
		public int End { get; private set; }
	}
}
