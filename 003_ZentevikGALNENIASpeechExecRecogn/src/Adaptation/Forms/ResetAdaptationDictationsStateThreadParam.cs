/*
 * Holds processed dictations, a progress form and an adaptation manager as one object. All three
 * are assigned once in the constructor and, with private setters, cannot be replaced afterwards.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
	internal class ResetAdaptationDictationsStateThreadParam
	{
		#region Constructors

		internal ResetAdaptationDictationsStateThreadParam(IDictationProperty[] processedDictations, FrmProgress progressForm, AdaptationManager adaptationManager)
		{
			Trace.LogEnter();

			ProgressForm = progressForm;
			// The array reference is stored, not copied, so changes the caller makes to its
			// elements are visible here.
			ProcessedDictations = processedDictations;
			AdaptationManager = adaptationManager;
		}

		#endregion Constructors

		#region Properties
		internal IDictationProperty[] ProcessedDictations { get; private set; }

		internal FrmProgress ProgressForm { get; private set; }

		internal AdaptationManager AdaptationManager { get; private set; }

		#endregion Properties
	}
}
