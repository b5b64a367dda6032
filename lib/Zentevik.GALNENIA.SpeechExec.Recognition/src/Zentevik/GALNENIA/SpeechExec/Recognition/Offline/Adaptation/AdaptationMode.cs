namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
	/// <summary>What a dictation in the adaptation folder is used for.</summary>
	public enum AdaptationMode
	{
		/// <summary>Acoustic adaptation only.</summary>
		Acoustic,
		/// <summary>Vocabulary extension only.</summary>
		Vocabulary,
		/// <summary>Both, chosen per dictation.</summary>
		Mixed,
		/// <summary>Both.</summary>
		Full,
	}
}
