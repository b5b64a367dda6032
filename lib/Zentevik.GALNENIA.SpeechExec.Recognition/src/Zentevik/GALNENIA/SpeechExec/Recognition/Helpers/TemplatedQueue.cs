using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
	/// <summary>
	/// A list used as a stack from its end (undo / redo history).
	/// </summary>
	public class TemplatedQueue<T>
	{
		private readonly List<T> _items = new List<T>();

		/// <summary>Number of items.</summary>
		public int Count { get { return _items.Count; } }

		/// <summary>Adds an item at the end.</summary>
		public void AddLast(T item) { _items.Add(item); }

		/// <summary>Reads the last item; false when empty.</summary>
		public bool PeekLast(out T item)
		{
			item = _items.Count > 0 ? _items[_items.Count - 1] : default(T);
			return _items.Count > 0;
		}

		/// <summary>Removes and returns the last item; false when empty.</summary>
		public bool DeleteLast(out T item)
		{
			bool found = PeekLast(out item);
			if (found)
			{
				_items.RemoveAt(_items.Count - 1);
			}
			return found;
		}

		/// <summary>Removes every item.</summary>
		public void Clear() { _items.Clear(); }
	}
}
