using System.Globalization;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
	/// <summary>
	/// Text conversions; replaceable through the ObjectFactory.
	/// </summary>
	public class StringManipulator
	{
		/// <summary>
		/// The text without accents and other combining marks ("Müller" gives "Muller"); null stays null.
		/// </summary>
		public virtual string RemoveAllAccents(string text)
		{
			if (text == null)
			{
				return null;
			}
			string decomposed = text.Normalize(NormalizationForm.FormD);
			StringBuilder result = new StringBuilder(decomposed.Length);
			foreach (char c in decomposed)
			{
				if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
				{
					result.Append(c);
				}
			}
			return result.ToString().Normalize(NormalizationForm.FormC);
		}
	}
}
