using Zentevik.GALNENIA.SpeechExec.Recognition.WordProcessing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
	/// <summary>
	/// One recognised word (or a stretch of audio without a word): its audio range in ms and its place in the text.
	/// </summary>
	public class PhraseElement
	{
		/// <summary>A stretch of audio with a text and no place in the document.</summary>
		public PhraseElement(string text, int startPosition, int endPosition)
		{
			PhraseElementText = text;
			StartPosition = startPosition;
			EndPosition = endPosition;
			CursorPosition = new RTFPosition();
		}

		/// <summary>A stretch of audio at a place in the document.</summary>
		public PhraseElement(int startPosition, int endPosition, int line, int col, string text)
			: this(text, startPosition, endPosition, line, col)
		{
		}

		/// <summary>A word with its audio and its place in the document.</summary>
		public PhraseElement(string text, int startPosition, int endPosition, int line, int col)
		{
			PhraseElementText = text;
			StartPosition = startPosition;
			EndPosition = endPosition;
			CursorPosition = new RTFPosition { Line = line, Col = col };
		}

		/// <summary>Start of the audio in ms.</summary>
		public int StartPosition { get; set; }
		/// <summary>End of the audio in ms.</summary>
		public int EndPosition { get; set; }
		/// <summary>Where the word starts in the document.</summary>
		public RTFPosition CursorPosition { get; set; }
		/// <summary>Where the last word of a list ends, when known.</summary>
		public RTFPosition EstimatedEnd { get; set; }
		/// <summary>The word.</summary>
		public string PhraseElementText { get; set; }
		/// <summary>Whether it was highlighted during the current playback.</summary>
		public bool WasHighlighted { get; set; }
		/// <summary>The bookmark that marks the word, if any.</summary>
		public string BookmarkId { get; set; }

		/// <summary>The element as text.</summary>
		public override string ToString() { return PhraseElementText + " [" + StartPosition + "-" + EndPosition + "] @" + CursorPosition; }
	}
}
