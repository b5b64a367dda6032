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
	}
}
