using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// True when both strings are equal, ignoring case when asked to (ordinal comparison).
		/// </summary>
		public static bool compare(this string first, string second, bool ignoreCase)
		{
			return string.Equals(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		}
		/// <summary>
		/// Finds the next word from a position: separators (anything but letters, digits and
		/// apostrophes) are skipped, then the word runs to the next separator. With no word left the
		/// position is the end of the text and the length 0.
		/// </summary>
		public static void SelectNextWord(string text, int position, out int wordPosition, out int wordLength)
		{
			text = text ?? string.Empty;
			int start = Math.Max(0, Math.Min(position, text.Length));
			while (start < text.Length && !IsWordCharacter(text[start]))
			{
				start++;
			}
			int end = start;
			while (end < text.Length && IsWordCharacter(text[end]))
			{
				end++;
			}
			wordPosition = start;
			wordLength = end - start;
		}

		/// <summary>
		/// Finds the word before a position: separators before it are skipped, then the word runs back
		/// to the previous separator. With no word before the position is 0 and the length 0.
		/// </summary>
		public static void SelectPreviousWord(string text, int position, out int wordPosition, out int wordLength)
		{
			text = text ?? string.Empty;
			int end = Math.Max(0, Math.Min(position, text.Length));
			while (end > 0 && !IsWordCharacter(text[end - 1]))
			{
				end--;
			}
			int start = end;
			while (start > 0 && IsWordCharacter(text[start - 1]))
			{
				start--;
			}
			wordPosition = start;
			wordLength = end - start;
		}

		private static bool IsWordCharacter(char c)
		{
			return char.IsLetterOrDigit(c) || c == '\'';
		}
	}
}
