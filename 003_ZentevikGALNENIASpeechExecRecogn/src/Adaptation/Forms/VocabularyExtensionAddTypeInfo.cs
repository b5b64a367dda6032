/*
 * Pairs the integer value of a vocabulary extension add type with its display text.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
	class VocabularyExtensionAddTypeInfo
	{
		public int VocabularyExtensionAddType { get; set; }
		public string Text { get; set; }
	}
}
