using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
	/// <summary>
	/// The enum values a choice list offers, in list order.
	/// </summary>
	public class EnumValueCollection : List<EnumValue>
	{
		/// <summary>
		/// The list index of the value with the id; -1 when the list has none.
		/// </summary>
		public int GetIndexToValue(ExecId id)
		{
			return FindIndex(v => v.Value != null && id != null && v.Value.Id == id.Id);
		}
	}
}
