namespace Zentevik.GALNENIA.SpeechExec.DictController
{
	/// <summary>
	/// The properties of one dictation (audio file, its XML property file and attached document)
	/// and the saving of them.
	/// </summary>
	public interface IDictationProperty
	{
		/// <summary>Saves the properties.</summary>
		void SaveDictationProperties();

		/// <summary>Saves the properties in the given mode.</summary>
		void SaveDictationProperties(enPropertySaveMode saveMode);

		/// <summary>The path of the audio file.</summary>
		string DictationFileName { get; }

		/// <summary>The path of the XML property file.</summary>
		string XMLFileName { get; }

		/// <summary>The file name of the attached document, or empty.</summary>
		string MainDocumentFileName { get; set; }

		/// <summary>The workflow state.</summary>
		enDictationState State { get; set; }
	}
}
