using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DragonEngine;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.ExtensionMethods;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
	/// <summary>
	/// Adapts the engine's user profile to the dictations of the adaptation folder: collects their
	/// unknown words, adds chosen words (backing the profile up first and restoring it when the
	/// extension fails or is stopped) and runs acoustic adaptation. Operations run on the caller's
	/// thread and report through the events; a progress handler stops one by setting Cancel.
	/// </summary>
	public class AdaptationManager
	{
		private static readonly string[] NonAudioExtensions = { ".txt", ".xml", ".rtf" };

		/// <summary>Creates a manager for the default adaptation folder.</summary>
		public AdaptationManager()
		{
			AdaptationFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SpeechExec", "Adaptation");
		}

		/// <summary>The manager registered in ObjectFactory (created on first use).</summary>
		public static AdaptationManager I
		{
			get { return ObjectFactory.GetInstance<AdaptationManager>(true); }
		}

		/// <summary>Raised with the waiting dictations whenever they were listed.</summary>
		public event TemplatedVoidDelegate<AdaptationInformation[]> AdaptationFolderContentChanged;
		/// <summary>Progress of collecting unknown words and of acoustic adaptation.</summary>
		public event TemplatedVoidDelegate<AdaptationProgressEventArgs> PreviewAdaptationProgress;
		/// <summary>Progress of backing up a profile.</summary>
		public event TemplatedVoidDelegate<SaveDragonProfileProgressEventArgs> PreviewSaveDragonUserProgress;
		/// <summary>Progress of restoring a profile.</summary>
		public event TemplatedVoidDelegate<RestoreDragonProfileProgressEventArgs> PreviewRestoreDragonUserProgress;
		/// <summary>Progress of adding words.</summary>
		public event TemplatedVoidDelegate<VocabularyExtensionProgressEventArgs> PreviewVocabularyExtensionProgress;
		/// <summary>The end of a vocabulary extension.</summary>
		public event TemplatedVoidDelegate<AdaptationFinishReason> VocabularyExtensionFinished;
		/// <summary>The end of any operation, with its results.</summary>
		public event TemplatedVoidDelegate<AdaptationFinishedEventArgs> AdaptationOperationFinished;

		/// <summary>Folder the dictations for adaptation are put in.</summary>
		public string AdaptationFolderPath { get; set; }

		/// <summary>The profile the dictations are adapted into.</summary>
		public DragonProfile Profile { get; set; }

		/// <summary>Whether progress forms close by themselves after a successful operation.</summary>
		public bool AutoCloseProgressFormAfterSuccessfulAdaptation { get; set; }

		/// <summary>Whether the adaptation folder exists.</summary>
		public bool IsAdaptationFolderExists
		{
			get { return Directory.Exists(AdaptationFolderPath); }
		}

		/// <summary>The waiting dictations of the folder (empty when it does not exist).</summary>
		public AdaptationInformation[] GetAdaptationInformation()
		{
			return ReadDictations(false).Select(d => new AdaptationInformation(Path.GetFileName(d.DictationFileName), d.AdaptationMode)).ToArray();
		}

		/// <summary>
		/// Lists the dictations for <paramref name="mode"/> (Full: all) per profile, of
		/// <paramref name="profile"/> only when given; <paramref name="includeProcessed"/> also takes
		/// those already used. Raises AdaptationFolderContentChanged with the waiting ones.
		/// </summary>
		public Dictionary<DragonProfile, IDictationProperty[]> GetDictationsForAdaptation(AdaptationMode mode, bool includeProcessed, IProgressCallback progress, DragonProfile profile)
		{
			Trace.LogEnter("AdaptationManager", "GetDictationsForAdaptation", "{0}, {1}", mode, includeProcessed);
			Dictionary<DragonProfile, IDictationProperty[]> result = new Dictionary<DragonProfile, IDictationProperty[]>();
			List<AdaptationDictation> all = ReadDictations(includeProcessed);
			AdaptationDictation[] matching = all.Where(d => Matches(d.AdaptationMode, mode)).ToArray();
			if (Profile != null && matching.Length > 0 && (profile == null || profile.Equals(Profile)))
			{
				result[Profile] = matching;
			}
			RaiseFolderContentChanged();
			return result;
		}

		/// <summary>
		/// Collects the unknown words of the vocabulary dictations; they are marked as in progress
		/// until the extension uses them or their state is reset. Ends with AdaptationOperationFinished.
		/// </summary>
		public void StartCollectingUnknownWords(IProgressCallback progress)
		{
			Trace.LogEnter("AdaptationManager", "StartCollectingUnknownWords");
			Dictionary<DragonProfile, IDictationProperty[]> dictations = GetDictationsForAdaptation(AdaptationMode.Vocabulary, false, progress, null);
			Dictionary<string, string> words = new Dictionary<string, string>();
			AdaptationFinishReason reason = AdaptationFinishReason.Normal;
			try
			{
				foreach (KeyValuePair<DragonProfile, IDictationProperty[]> entry in dictations)
				{
					SetState(entry.Value, enDictationState.InProgress);
					SpeechEngine engine = new SpeechEngine(entry.Key.RoamingFolderPath);
					for (int i = 0; i < entry.Value.Length; i++)
					{
						IDictationProperty dictation = entry.Value[i];
						if (RaiseProgress(AdaptationOperation.UnknownWordsCollection, AdaptationOperationState.InProgress,
							string.Format(Strings.ADAPTATION_COLLECTING_UNKNOWN_WORDS, Path.GetFileName(dictation.DictationFileName)), i * 100 / entry.Value.Length))
						{
							reason = AdaptationFinishReason.UserCanceled;
							break;
						}
						string text = File.Exists(dictation.MainDocumentFileName) ? File.ReadAllText(dictation.MainDocumentFileName) : "";
						foreach (string word in engine.GetUnknownWords(text))
						{
							if (!words.Keys.Contains(word, StringComparer.OrdinalIgnoreCase)) { words.Add(word, ""); }
						}
					}
					if (reason != AdaptationFinishReason.Normal) { break; }
				}
			}
			catch (EngineException ex)
			{
				Trace.LogError(ex);
				reason = ex.Fault == EngineFault.Crashed ? AdaptationFinishReason.DragonCrashed : AdaptationFinishReason.ErrorOccurred;
			}

			if (reason == AdaptationFinishReason.Normal)
			{
				RaiseProgress(AdaptationOperation.UnknownWordsCollection, AdaptationOperationState.EndSuccessful, string.Format(Strings.ADAPTATION_UNKNOWN_WORDS_FOUND, words.Count), 100);
			}
			else
			{
				// Stopped or failed: the dictations wait again, and nothing is handed on.
				ResetAdaptationDictationsState(dictations.GetArrayValues());
				dictations = new Dictionary<DragonProfile, IDictationProperty[]>();
				words = null;
			}
			RaiseFinished(new AdaptationFinishedEventArgs(AdaptationProgressType.GetUnknownWords, reason, words, dictations));
		}

		/// <summary>
		/// Adds the words to each profile: backs the profile up, adds, and restores the backup when
		/// adding fails or is stopped. The dictations of a profile extended successfully are used up.
		/// </summary>
		public void StartVocabularyExtension(Dictionary<DragonProfile, VocabularyExtensionData> data, IProgressCallback progress)
		{
			Trace.LogEnter("AdaptationManager", "StartVocabularyExtension");
			AdaptationFinishReason reason = AdaptationFinishReason.Normal;
			foreach (KeyValuePair<DragonProfile, VocabularyExtensionData> entry in data)
			{
				DragonProfile profile = entry.Key;
				bool saved = false;
				try
				{
					if (Raise(PreviewSaveDragonUserProgress, new SaveDragonProfileProgressEventArgs(AdaptationOperationState.Begin, string.Format(Strings.ADAPTATION_SAVING_USER, profile.UserName))))
					{
						reason = AdaptationFinishReason.UserCanceled;
						break;
					}
					SpeechEngine engine = new SpeechEngine(profile.RoamingFolderPath);
					BackupProfile(profile);
					saved = true;
					Raise(PreviewSaveDragonUserProgress, new SaveDragonProfileProgressEventArgs(AdaptationOperationState.EndSuccessful, string.Format(Strings.ADAPTATION_SAVING_USER, profile.UserName)));

					string description = string.Format(Strings.ADAPTATION_ADDING_WORDS, profile.UserName);
					bool canceled = Raise(PreviewVocabularyExtensionProgress, new VocabularyExtensionProgressEventArgs(AdaptationOperationState.Begin, description, 0));
					if (!canceled)
					{
						engine.AddWords(entry.Value.Words, value =>
							!(canceled = Raise(PreviewVocabularyExtensionProgress, new VocabularyExtensionProgressEventArgs(AdaptationOperationState.InProgress, description, value))));
					}
					if (canceled)
					{
						reason = AdaptationFinishReason.UserCanceled;
						RestoreProfile(profile);
						break;
					}
					Raise(PreviewVocabularyExtensionProgress, new VocabularyExtensionProgressEventArgs(AdaptationOperationState.EndSuccessful, description, 100));
					SetState(ReadDictations(true).Where(d => entry.Value.DictationPaths.Contains(d.DictationFileName)).ToArray(), enDictationState.Finished);
				}
				catch (EngineException ex)
				{
					Trace.LogError(ex);
					reason = ex.Fault == EngineFault.Crashed ? AdaptationFinishReason.DragonCrashed : AdaptationFinishReason.ErrorOccurred;
					Raise(PreviewVocabularyExtensionProgress, new VocabularyExtensionProgressEventArgs(AdaptationOperationState.EndFailed, ex.Message, 0));
					if (saved) { RestoreProfile(profile); }
					break;
				}
			}
			if (VocabularyExtensionFinished != null) { VocabularyExtensionFinished(reason); }
			RaiseFinished(new AdaptationFinishedEventArgs(AdaptationProgressType.ImportVocabularyWords, reason, null, null));
		}

		/// <summary>Adapts each profile to its acoustic dictations; those adapted are used up.</summary>
		public void StartAcousticAdaptation(IProgressCallback progress)
		{
			Trace.LogEnter("AdaptationManager", "StartAcousticAdaptation");
			Dictionary<DragonProfile, IDictationProperty[]> dictations = GetDictationsForAdaptation(AdaptationMode.Acoustic, false, progress, null);
			AdaptationFinishReason reason = AdaptationFinishReason.Normal;
			try
			{
				foreach (KeyValuePair<DragonProfile, IDictationProperty[]> entry in dictations)
				{
					string description = string.Format(Strings.ADAPTATION_ACOUSTIC, entry.Key.UserName, entry.Value.Length);
					bool canceled = RaiseProgress(AdaptationOperation.AcousticAdaptation, AdaptationOperationState.Begin, description, 0);
					if (!canceled)
					{
						new SpeechEngine(entry.Key.RoamingFolderPath).Adapt(entry.Value.Select(d => d.DictationFileName).ToList(),
							value => !(canceled = RaiseProgress(AdaptationOperation.AcousticAdaptation, AdaptationOperationState.InProgress, description, value)));
					}
					if (canceled)
					{
						reason = AdaptationFinishReason.UserCanceled;
						break;
					}
					SetState(entry.Value, enDictationState.Finished);
				}
			}
			catch (EngineException ex)
			{
				Trace.LogError(ex);
				reason = ex.Fault == EngineFault.Crashed ? AdaptationFinishReason.DragonCrashed : AdaptationFinishReason.ErrorOccurred;
				RaiseProgress(AdaptationOperation.AcousticAdaptation, AdaptationOperationState.EndFailed, ex.Message, 0);
			}
			if (reason == AdaptationFinishReason.Normal)
			{
				RaiseProgress(AdaptationOperation.AcousticAdaptation, AdaptationOperationState.EndSuccessful, Strings.ADAPTATION_ACOUSTIC_COMPLETED, 100);
			}
			RaiseFinished(new AdaptationFinishedEventArgs(AdaptationProgressType.PerformAcousticAdaptation, reason, null, dictations));
		}

		/// <summary>Lets the dictations wait for adaptation again.</summary>
		public void ResetAdaptationDictationsState(IDictationProperty[] dictations)
		{
			Trace.LogEnter("AdaptationManager", "ResetAdaptationDictationsState");
			SetState(dictations, enDictationState.Dictated);
			RaiseFolderContentChanged();
		}

		private static bool Matches(AdaptationMode dictationMode, AdaptationMode mode)
		{
			return mode == AdaptationMode.Full || mode == AdaptationMode.Mixed || dictationMode == mode ||
				dictationMode == AdaptationMode.Full || dictationMode == AdaptationMode.Mixed;
		}

		private List<AdaptationDictation> ReadDictations(bool includeProcessed)
		{
			List<AdaptationDictation> list = new List<AdaptationDictation>();
			if (!IsAdaptationFolderExists) { return list; }
			foreach (string file in Directory.GetFiles(AdaptationFolderPath).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			{
				if (NonAudioExtensions.Contains(Path.GetExtension(file).ToLowerInvariant())) { continue; }
				AdaptationDictation dictation = new AdaptationDictation(file);
				if (includeProcessed || dictation.State == enDictationState.Dictated) { list.Add(dictation); }
			}
			return list;
		}

		private static void SetState(IEnumerable<IDictationProperty> dictations, enDictationState state)
		{
			if (dictations == null) { return; }
			foreach (IDictationProperty dictation in dictations)
			{
				dictation.State = state;
				dictation.SaveDictationProperties();
			}
		}

		private static void BackupProfile(DragonProfile profile)
		{
			Directory.CreateDirectory(profile.BackupFolderPath);
			string words = Path.Combine(profile.RoamingFolderPath, SpeechEngine.WordListFileName);
			string backup = Path.Combine(profile.BackupFolderPath, SpeechEngine.WordListFileName);
			if (File.Exists(words)) { File.Copy(words, backup, true); }
			else if (File.Exists(backup)) { File.Delete(backup); }
		}

		private void RestoreProfile(DragonProfile profile)
		{
			string description = string.Format(Strings.ADAPTATION_RESTORING_USER, profile.UserName);
			Raise(PreviewRestoreDragonUserProgress, new RestoreDragonProfileProgressEventArgs(AdaptationOperationState.Begin, description));
			string words = Path.Combine(profile.RoamingFolderPath, SpeechEngine.WordListFileName);
			string backup = Path.Combine(profile.BackupFolderPath, SpeechEngine.WordListFileName);
			if (File.Exists(backup)) { File.Copy(backup, words, true); }
			else if (File.Exists(words)) { File.Delete(words); }
			Raise(PreviewRestoreDragonUserProgress, new RestoreDragonProfileProgressEventArgs(AdaptationOperationState.EndSuccessful, description));
		}

		private bool RaiseProgress(AdaptationOperation operation, AdaptationOperationState state, string description, int value)
		{
			return Raise(PreviewAdaptationProgress, new AdaptationProgressEventArgs(operation, state, description, value));
		}

		/// <summary>Raises the progress event; true when a handler asked to stop.</summary>
		private static bool Raise<T>(TemplatedVoidDelegate<T> handler, T args) where T : AdaptationProgressEventArgs
		{
			if (handler != null) { handler(args); }
			return args.Cancel;
		}

		private void RaiseFinished(AdaptationFinishedEventArgs args)
		{
			if (AdaptationOperationFinished != null) { AdaptationOperationFinished(args); }
		}

		private void RaiseFolderContentChanged()
		{
			if (AdaptationFolderContentChanged != null) { AdaptationFolderContentChanged(GetAdaptationInformation()); }
		}
	}
}
