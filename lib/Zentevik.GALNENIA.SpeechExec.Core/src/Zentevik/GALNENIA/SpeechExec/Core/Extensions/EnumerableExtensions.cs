using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Core.Extensions
{
	/// <summary>
	/// Extension methods on sequences.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Runs the action on every element of the sequence, in order.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
			{
				action(item);
			}
		}
	}
}
