using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Interfaces
{
	/// <summary>
	/// An object that changes settings on the user's behalf (a settings page or dialog model) and
	/// reports each change, so its host can mark the settings as modified.
	/// </summary>
	public interface ISettingModifier
	{
		/// <summary>
		/// Raised after the object has changed a setting.
		/// </summary>
		event EventHandler SettingChanged;
	}
}
