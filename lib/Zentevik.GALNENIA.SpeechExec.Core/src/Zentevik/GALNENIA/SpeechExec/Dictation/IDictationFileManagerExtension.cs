namespace Zentevik.GALNENIA.SpeechExec.Dictation
{
	/// <summary>
	/// What the dictation file layer tells about a dictation's audio file beyond its properties.
	/// </summary>
	public interface IDictationFileManagerExtension
	{
		/// <summary>True when the DSS/DS2 file was recorded by a Zentevik device or program.</summary>
		bool IsZentevikDssFile(string dictationFilePath);
	}
}
