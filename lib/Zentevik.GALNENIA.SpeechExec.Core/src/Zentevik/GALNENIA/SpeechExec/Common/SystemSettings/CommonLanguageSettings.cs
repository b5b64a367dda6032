using Zentevik.GALNENIA.SpeechExec.Common.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
	/// <summary>
	/// The language settings the product's programs share.
	/// </summary>
	public static class CommonLanguageSettings
	{
		/// <summary>
		/// The two-letter code of the stored UI language (registry value "UILanguage" of the common
		/// settings); without one, the language of the product's UI culture.
		/// </summary>
		public static string StoredUILanguageCode
		{
			get
			{
				string stored = CommonRegistrySettings.CommonInstance.UILanguage;
				if (!string.IsNullOrEmpty(stored))
				{
					return stored.Length > 2 ? stored.Substring(0, 2) : stored;
				}
				return CultureInfoManager.CurrentSpeechExecCultureInfo.TwoLetterISOLanguageName;
			}
		}
	}
}
