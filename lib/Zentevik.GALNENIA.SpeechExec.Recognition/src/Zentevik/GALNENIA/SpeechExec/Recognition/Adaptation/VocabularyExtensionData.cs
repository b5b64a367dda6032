using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation
{
	/// <summary>What a vocabulary extension adds to one profile: the words, and the dictations they came from.</summary>
	public class VocabularyExtensionData
	{
		/// <summary>Creates empty data.</summary>
		public VocabularyExtensionData()
		{
			Words = new List<KeyValuePair<string, string>>();
			DictationPaths = new List<string>();
		}

		/// <summary>Written form → spoken form ("" when said as written).</summary>
		public List<KeyValuePair<string, string>> Words { get; private set; }

		/// <summary>Audio files of the dictations the words came from.</summary>
		public List<string> DictationPaths { get; private set; }

		/// <summary>
		/// Adds to each profile's data the dictations of that profile (null dictations add nothing).
		/// </summary>
		public static void ExtendVocabularyExtensionDataWithDictationPaths(Dictionary<DragonProfile, VocabularyExtensionData> data, Dictionary<DragonProfile, IDictationProperty[]> dictationsByProfiles)
		{
			Trace.LogEnter("VocabularyExtensionData", "ExtendVocabularyExtensionDataWithDictationPaths");
			if (data == null || dictationsByProfiles == null)
			{
				return;
			}
			foreach (KeyValuePair<DragonProfile, VocabularyExtensionData> entry in data)
			{
				IDictationProperty[] dictations;
				if (dictationsByProfiles.TryGetValue(entry.Key, out dictations))
				{
					entry.Value.DictationPaths.AddRange(dictations.Select(d => d.DictationFileName).Where(p => !entry.Value.DictationPaths.Contains(p)));
				}
			}
		}
	}
}
