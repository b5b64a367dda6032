using System;
using System.Collections.Generic;
using System.Linq;

namespace SpExec.Common.WebDrive.Enums
{
	/// <summary>
	/// The speech recognition languages the cloud service can be asked for, by language code, and
	/// the lists the voice recognition settings offer from the codes an account sends.
	/// </summary>
	public class SELiveVoiceRecognitionLanguageHelper
	{
		private static readonly Dictionary<string, string> s_knownLanguages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "ar-SA", "Arabic (Saudi Arabia)" },
			{ "cs-CZ", "Czech" },
			{ "da-DK", "Danish" },
			{ "de-AT", "German (Austria)" },
			{ "de-CH", "German (Switzerland)" },
			{ "de-DE", "German (Germany)" },
			{ "en-AU", "English (Australia)" },
			{ "en-GB", "English (United Kingdom)" },
			{ "en-IN", "English (India)" },
			{ "en-US", "English (United States)" },
			{ "es-ES", "Spanish (Spain)" },
			{ "es-MX", "Spanish (Mexico)" },
			{ "fi-FI", "Finnish" },
			{ "fr-CA", "French (Canada)" },
			{ "fr-FR", "French (France)" },
			{ "it-IT", "Italian" },
			{ "ja-JP", "Japanese" },
			{ "nb-NO", "Norwegian" },
			{ "nl-NL", "Dutch" },
			{ "pl-PL", "Polish" },
			{ "pt-BR", "Portuguese (Brazil)" },
			{ "pt-PT", "Portuguese (Portugal)" },
			{ "ru-RU", "Russian" },
			{ "sv-SE", "Swedish" },
			{ "tr-TR", "Turkish" },
			{ "zh-CN", "Chinese (Simplified)" },
		};

		/// <summary>
		/// Language code to display name of every language the service knows (codes compare
		/// without case).
		/// </summary>
		public Dictionary<string, string> KnownLanguages
		{
			get { return s_knownLanguages; }
		}

		/// <summary>
		/// The known languages among the codes, each once, as code and name sorted by name. Empty or
		/// unknown codes are left out.
		/// </summary>
		public List<KeyValuePair<string, string>> CreateSortedLanguageRange(string[] languageCodes, Dictionary<string, string> knownLanguages)
		{
			var range = new List<KeyValuePair<string, string>>();
			foreach (string code in languageCodes ?? new string[0])
			{
				string trimmed = code == null ? string.Empty : code.Trim();
				string name;
				if (trimmed.Length == 0 || !knownLanguages.TryGetValue(trimmed, out name))
				{
					continue;
				}
				if (!range.Any(pair => string.Equals(pair.Key, trimmed, StringComparison.OrdinalIgnoreCase)))
				{
					range.Add(new KeyValuePair<string, string>(trimmed, name));
				}
			}
			return range.OrderBy(pair => pair.Value, StringComparer.CurrentCulture).ToList();
		}
	}
}
