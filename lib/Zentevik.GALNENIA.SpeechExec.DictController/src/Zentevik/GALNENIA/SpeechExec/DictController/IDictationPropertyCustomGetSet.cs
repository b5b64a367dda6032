namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// Reads and writes dictation properties by their identifier.
	/// </summary>
	public interface IDictationPropertyCustomGetSet
	{
		/// <summary>The value of a property; null is allowed when bNullEnabled is true.</summary>
		void GetCustomProperty(string sIdentifier, bool bNullEnabled, ref object roValue);

		/// <summary>The value of a property.</summary>
		void GetCustomProperty(string sIdentifier, ref object roValue);

		/// <summary>Sets the value of a property.</summary>
		void SetCustomProperty(string sIdentifier, object oValue);
	}
}
