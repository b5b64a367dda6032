namespace Zentevik.GALNENIA.SpeechExec.Common.Constants
{
	/// <summary>
	/// Ids of the user settings the product's parts read and write.
	/// </summary>
	public static class SettingIDs
	{
		/// <summary>The cloud drive settings: Base64 of the settings DataSet's XML.</summary>
		public const string WebDrive_Settings = "WebDrive_Settings";
	}
}
