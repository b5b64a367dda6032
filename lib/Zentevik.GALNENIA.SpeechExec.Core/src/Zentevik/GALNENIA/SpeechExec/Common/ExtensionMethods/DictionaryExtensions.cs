using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Common.ExtensionMethods
{
	/// <summary>
	/// Helpers on dictionaries.
	/// </summary>
	public static class DictionaryExtensions
	{
		/// <summary>
		/// All elements of all array values, in the dictionary's order.
		/// </summary>
		public static TValue[] GetArrayValues<TKey, TValue>(this Dictionary<TKey, TValue[]> dictionary)
		{
			return dictionary.Values.Where(v => v != null).SelectMany(v => v).ToArray();
		}
	}
}
