using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Core.Extensions
{
	/// <summary>
	/// Dictionary and collection helpers.
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// The value of the key, or the default of the value type when the key is missing or the dictionary is null.
		/// </summary>
		public static TValue GetValueIfExist<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			if (dictionary != null && key != null && dictionary.TryGetValue(key, out value))
			{
				return value;
			}
			return default(TValue);
		}

		/// <summary>
		/// True when both hold the same items the same number of times, in any order.
		/// </summary>
		public static bool CollectionsEqual<T>(this IEnumerable<T> first, IEnumerable<T> second)
		{
			if (first == null || second == null)
			{
				return first == null && second == null;
			}
			List<T> rest = second.ToList();
			foreach (T item in first)
			{
				if (!rest.Remove(item))
				{
					return false;
				}
			}
			return rest.Count == 0;
		}
	}
}
