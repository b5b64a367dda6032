using Microsoft.Win32;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
	/// <summary>
	/// Reads the product's common settings from the registry.
	/// </summary>
	public class CommonRegistrySettings
	{
		/// <summary>
		/// The key of the common settings below the registry root.
		/// </summary>
		public const string CommonSettingsKey = @"SOFTWARE\Zentevik Speech\SpeechExec\Common";

		private static readonly CommonRegistrySettings s_commonInstance = new CommonRegistrySettings(CommonSettingsKey);

		private readonly string m_keyPath;

		/// <summary>
		/// Settings under the given key path.
		/// </summary>
		public CommonRegistrySettings(string keyPath)
		{
			m_keyPath = keyPath;
		}

		/// <summary>
		/// The common settings.
		/// </summary>
		public static CommonRegistrySettings CommonInstance
		{
			get { return s_commonInstance; }
		}

		/// <summary>
		/// The value of a setting under the root, or null when the key or value is missing.
		/// </summary>
		public virtual object GetRegValue(RegistryKey root, string valueName)
		{
			using (RegistryKey key = root.OpenSubKey(m_keyPath))
			{
				return key != null ? key.GetValue(valueName) : null;
			}
		}

		/// <summary>
		/// The UI language the user chose (value "UILanguage" under HKEY_LOCAL_MACHINE), e.g. "en"; null when not set.
		/// </summary>
		public virtual string UILanguage
		{
			get { return GetRegValue(Registry.LocalMachine, "UILanguage") as string; }
		}

		/// <summary>
		/// The country of the installation as ISO two-letter code (value "TwoLetterCountryCode" under
		/// HKEY_LOCAL_MACHINE), e.g. "DE"; null when not set.
		/// </summary>
		public virtual string TwoLetterCountryCode
		{
			get { return GetRegValue(Registry.LocalMachine, "TwoLetterCountryCode") as string; }
		}
	}
}
