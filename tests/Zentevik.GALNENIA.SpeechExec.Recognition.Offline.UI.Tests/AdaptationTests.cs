/*
 * Runs the adaptation workflow over two dictations written into the adaptation folder, one marked
 * for vocabulary and one for acoustic adaptation, then checks the profile's files and each
 * dictation's state. The UI paths go through AdaptationUIHelper, and AutoPilot rules answer its
 * modal dialogs in order. The crash and cancel paths drive the shared Manager directly and hook
 * its preview events. Static switches such as SpeechEngine.Fault, AppType.I.IsAuthor and the
 * AdaptationFinished event are changed per test; the base constructor resets the first two, and
 * the handlers are removed in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DragonEngine;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
	/// <summary>The adaptation workflow as a host starts it, over an adaptation folder the tests fill.</summary>
	public class AdaptationTests : TestBase
	{
		/// <summary>
		/// Vocabulary dictation; of its words, only atrial and fibrillation are missing from the
		/// six-word list the base writes.
		/// </summary>
		private readonly string m_cardio;
		/// <summary>
		/// Acoustic dictation whose words are all in the list.
		/// </summary>
		private readonly string m_voice;

		public AdaptationTests()
		{
			m_cardio = Dictation(AdaptationFolder, "cardio.wav", "The patient is well with atrial fibrillation.", "Vocabulary");
			m_voice = Dictation(AdaptationFolder, "voice.wav", "The patient is well.", "Acoustic");
		}

		/// <summary>
		/// Builds a new AdaptationDictation for each check instead of keeping one across the
		/// workflow.
		/// </summary>
		private static enDictationState State(string audio)
		{
			return new AdaptationDictation(audio).State;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void VocabularyExtensionAddsThePickedWords(bool author)
		{
			AppType.I.IsAuthor = author;
			int finished = 0;
			// Two separate handlers are attached, so a count of 2 shows that every subscriber was
			// called; Interlocked keeps the count right if the event is raised off the UI thread.
			Action first = () => Interlocked.Increment(ref finished);
			Action second = () => Interlocked.Increment(ref finished);
			AdaptationUIHelper.AdaptationFinished += first;
			AdaptationUIHelper.AdaptationFinished += second;
			try
			{
				// The rules press Next on the progress form, OK on the word picker, then Close on
				// each form once its button reads Close; AutoPilot clicks each button at most
				// once.
				using (new AutoPilot("FrmAdaptationProgress/btnStopClose=Next", "FrmAddUnknownWords/btnOK", "FrmProgress/btnCancel=Close", "FrmAdaptationProgress/btnStopClose=Close"))
				{
					AdaptationUIHelper.StartVocabularyExtension(ShowHost());
				}
				// Finishing can come after the modal loops return, so messages are pumped for up
				// to 5000 ms until both handlers have run.
				Pump(() => finished == 2, 5000);
			}
			finally
			{
				// The event is static, so handlers left attached would also count the finishes of
				// later tests.
				AdaptationUIHelper.AdaptationFinished -= first;
				AdaptationUIHelper.AdaptationFinished -= second;
			}

			// The list starts with six words, so Skip(6) leaves only the appended ones, in order.
			Assert.Equal(new[] { "atrial", "fibrillation" }, File.ReadAllLines(WordList).Skip(6));
			Assert.Equal(enDictationState.Finished, State(m_cardio));
			Assert.Equal(enDictationState.Dictated, State(m_voice));
		}

		[Fact]
		public void CancelledWordSelectionLetsTheDictationsWaitAgain()
		{
			using (new AutoPilot("FrmAdaptationProgress/btnStopClose=Next", "FrmAddUnknownWords/btnCancel"))
			{
				AdaptationUIHelper.StartVocabularyExtension(ShowHost());
			}

			// Still only the six starting words, so nothing was appended.
			Assert.Equal(6, File.ReadAllLines(WordList).Length);
			Assert.Equal(enDictationState.Dictated, State(m_cardio));
		}

		[Fact]
		public void AcousticAdaptationAdaptsTheProfileToItsDictations()
		{
			// With auto-close on, the progress form closes itself after success, so no AutoPilot
			// is needed.
			Manager.AutoCloseProgressFormAfterSuccessfulAdaptation = true;

			AdaptationUIHelper.StartAcousticAdaptation(ShowHost());

			// Only voice.wav is listed; the vocabulary dictation is left out of acoustic
			// adaptation.
			Assert.Equal(new[] { "voice.wav" }, File.ReadAllLines(Path.Combine(Profile.RoamingFolderPath, SpeechEngine.AdaptationFileName)));
			Assert.Equal(enDictationState.Finished, State(m_voice));
		}

		[Theory]
		[InlineData(EngineFault.None, true)]
		[InlineData(EngineFault.InUse, true)]
		[InlineData(EngineFault.Crashed, false)]
		public void CheckDragonIsAliveAsksTheEngine(EngineFault fault, bool alive)
		{
			SpeechEngine.Fault = fault;

			// Only Crashed reports the engine as dead; InUse still counts as alive.
			Assert.Equal(alive, AdaptationUIHelper.CheckDragonIsAlive(false));
		}

		[Fact]
		public void CrashWhileAddingWordsRestoresTheProfile()
		{
			string before = File.ReadAllText(WordList);
			AdaptationFinishReason reason = AdaptationFinishReason.Normal;
			// Switches the engine to Crashed at the first in-progress report, so the crash lands
			// while words are being added.
			Manager.PreviewVocabularyExtensionProgress += e => { if (e.OperationState == AdaptationOperationState.InProgress) { SpeechEngine.Fault = EngineFault.Crashed; } };
			Manager.VocabularyExtensionFinished += r => reason = r;
			VocabularyExtensionData data = new VocabularyExtensionData();
			data.Words.AddRange(new[] { Word("atrial"), Word("fibrillation"), Word("stent") });
			data.DictationPaths.Add(m_cardio);

			Manager.StartVocabularyExtension(new System.Collections.Generic.Dictionary<Recognition.Dragon.DragonProfile, VocabularyExtensionData> { { Profile, data } }, null);

			Assert.Equal(AdaptationFinishReason.DragonCrashed, reason);
			// The word list must match the snapshot exactly, so no partly added words remain.
			Assert.Equal(before, File.ReadAllText(WordList));
			Assert.Equal(enDictationState.Dictated, State(m_cardio));
		}

		[Fact]
		public void StoppedCollectionHandsOnNothingAndFreesTheDictations()
		{
			AdaptationFinishedEventArgs end = null;
			// Cancelling every progress preview stops the collection at its first report.
			Manager.PreviewAdaptationProgress += e => e.Cancel = true;
			Manager.AdaptationOperationFinished += e => end = e;

			Manager.StartCollectingUnknownWords(null);

			Assert.Equal(AdaptationFinishReason.UserCanceled, end.FinishReason);
			// A stopped collection hands on no word list and an empty dictation list, and the
			// dictation goes back to Dictated.
			Assert.Null(end.UnknownWords);
			Assert.Empty(end.Dictations);
			Assert.Equal(enDictationState.Dictated, State(m_cardio));
		}

		private static System.Collections.Generic.KeyValuePair<string, string> Word(string written)
		{
			return new System.Collections.Generic.KeyValuePair<string, string>(written, "");
		}
	}
}
