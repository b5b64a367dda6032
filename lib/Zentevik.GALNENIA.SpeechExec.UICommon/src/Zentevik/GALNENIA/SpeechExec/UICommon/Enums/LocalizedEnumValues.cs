using System;
using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Enums
{
	/// <summary>
	/// The members of an enum with their localized texts, looked up as prefix + member name; the
	/// member name itself when no text is found.
	/// </summary>
	public class LocalizedEnumValues<T> where T : struct
	{
		private readonly string _prefix;

		/// <summary>
		/// Creates the list for the resource key prefix.
		/// </summary>
		public LocalizedEnumValues(string prefix)
		{
			_prefix = prefix ?? string.Empty;
		}

		/// <summary>
		/// Every member in declaration order.
		/// </summary>
		public List<EnumValue> GetAll()
		{
			return Enum.GetValues(typeof(T)).Cast<object>().Select(v => Create(v)).ToList();
		}

		/// <summary>
		/// Every member except the given ones.
		/// </summary>
		public List<EnumValue> GetAllExceptFor(params T[] excluded)
		{
			return Enum.GetValues(typeof(T)).Cast<object>().Where(v => !excluded.Contains((T)v)).Select(v => Create(v)).ToList();
		}

		private EnumValue Create(object value)
		{
			string name = Enum.GetName(typeof(T), value);
			string text = UICommonStrings.ResourceManager.GetString(_prefix + name);
			return new EnumValue(Convert.ToInt32(value), name, string.IsNullOrEmpty(text) ? name : text);
		}
	}
}
