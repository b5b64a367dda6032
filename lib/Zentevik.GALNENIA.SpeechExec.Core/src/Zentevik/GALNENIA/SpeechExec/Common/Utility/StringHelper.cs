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
	}
}
