using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Util;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
	/// <summary>
	/// Shows one adaptation operation of the adaptation manager while a worker runs it: the step
	/// text and progress, a Stop button that asks the manager to stop, and, once the operation has
	/// ended, its outcome with a Next (words found) or Close button. Closed before the end, the
	/// operation counts as canceled.
	/// </summary>
	public class FrmAdaptationProgress : FrmBeginEndCallbackBase
	{
		private readonly AdaptationManager _adaptationManager;
		private readonly AdaptationProgressType _progressType;
		private readonly Label lblProgress = new Label();
		private readonly ProgressBar progressBar = new ProgressBar();
		private readonly Button btnStopClose = new Button();
		private volatile bool _isStopping;
		private bool _hasFinished;

		/// <summary>Creates the form for the <paramref name="progressType"/> operation of <paramref name="adaptationManager"/>.</summary>
		public FrmAdaptationProgress(AdaptationManager adaptationManager, AdaptationProgressType progressType)
		{
			Trace.LogEnter();
			_adaptationManager = adaptationManager;
			_progressType = progressType;
			FinishReason = AdaptationFinishReason.UserCanceled;
			DictationsGrouppedByProfiles = new Dictionary<DragonProfile, IDictationProperty[]>();

			Name = "FrmAdaptationProgress";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ControlBox = false;
			ClientSize = new Size(420, 122);
			Text = progressType == AdaptationProgressType.GetUnknownWords ? Strings.TITLE_COLLECTING_UNKNOWN_WORDS
				: progressType == AdaptationProgressType.ImportVocabularyWords ? Strings.TITLE_VOCABULARY_EXTENSION_IN_PROGRESS
				: Strings.TITLE_ACOUSTIC_ADAPTATION;
			lblProgress.Name = "lblProgress";
			lblProgress.SetBounds(12, 12, 396, 38);
			progressBar.Name = "progressBar";
			progressBar.SetBounds(12, 54, 396, 20);
			btnStopClose.Name = "btnStopClose";
			btnStopClose.SetBounds(320, 86, 88, 26);
			btnStopClose.Text = Strings.TEXT_ADAPTATION_STOP;
			btnStopClose.Click += BtnStopClose_Click;
			Controls.AddRange(new Control[] { lblProgress, progressBar, btnStopClose });

			_adaptationManager.PreviewAdaptationProgress += AdaptationManager_Progress;
			_adaptationManager.PreviewSaveDragonUserProgress += AdaptationManager_Progress;
			_adaptationManager.PreviewRestoreDragonUserProgress += AdaptationManager_Progress;
			_adaptationManager.PreviewVocabularyExtensionProgress += AdaptationManager_Progress;
			_adaptationManager.AdaptationOperationFinished += AdaptationManager_AdaptationOperationFinished;
		}

		/// <summary>Help topic of the form.</summary>
		public int HelpID { get; set; }

		/// <summary>How the operation ended (UserCanceled until it reports its end).</summary>
		public AdaptationFinishReason FinishReason { get; private set; }

		/// <summary>The unknown words found (written form → spoken form); null when none were collected.</summary>
		public Dictionary<string, string> UnknownWords { get; private set; }

		/// <summary>The dictations the operation worked on, per profile (empty when it was stopped).</summary>
		public Dictionary<DragonProfile, IDictationProperty[]> DictationsGrouppedByProfiles { get; private set; }

		/// <summary>Closes the form once the operation has ended (from any thread).</summary>
		public void CloseForm()
		{
			Trace.LogEnter();
			this.InvokeIfRequired(Close);
		}

		/// <summary>Sets the range of the bar.</summary>
		protected override void OnBegin(int minimum, int maximum)
		{
			progressBar.Minimum = minimum;
			progressBar.Maximum = maximum;
		}

		/// <summary>Shows the step text.</summary>
		protected override void OnSetProgressLabel(string progressLabel)
		{
			lblProgress.Text = progressLabel;
		}

		/// <summary>The worker is done: the button closes the form from now on.</summary>
		protected override void OnEnd()
		{
			SetFinished();
		}

		/// <summary>Lets go of the manager's events.</summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_adaptationManager.PreviewAdaptationProgress -= AdaptationManager_Progress;
			_adaptationManager.PreviewSaveDragonUserProgress -= AdaptationManager_Progress;
			_adaptationManager.PreviewRestoreDragonUserProgress -= AdaptationManager_Progress;
			_adaptationManager.PreviewVocabularyExtensionProgress -= AdaptationManager_Progress;
			_adaptationManager.AdaptationOperationFinished -= AdaptationManager_AdaptationOperationFinished;
			base.OnFormClosed(e);
		}

		private void AdaptationManager_Progress(AdaptationProgressEventArgs args)
		{
			// A stop request is answered at the next report, on the worker's thread.
			if (_isStopping)
			{
				args.Cancel = true;
			}
			this.InvokeIfRequired(() =>
			{
				if (!string.IsNullOrEmpty(args.Description))
				{
					lblProgress.Text = args.Description;
				}
				progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, args.ProgressValue));
			});
		}

		private void AdaptationManager_AdaptationOperationFinished(AdaptationFinishedEventArgs args)
		{
			if (args.ProgressType != _progressType)
			{
				return;
			}
			FinishReason = args.FinishReason;
			UnknownWords = args.UnknownWords;
			DictationsGrouppedByProfiles = args.Dictations;
			this.InvokeIfRequired(() =>
			{
				if (args.FinishReason == AdaptationFinishReason.Normal)
				{
					progressBar.Value = progressBar.Maximum;
				}
				else if (args.FinishReason == AdaptationFinishReason.UserCanceled)
				{
					lblProgress.Text = Recognition.Resources.Strings.ADAPTATION_CANCELED;
				}
				SetFinished();
			});
		}

		private void SetFinished()
		{
			_hasFinished = true;
			bool hasWords = FinishReason == AdaptationFinishReason.Normal && UnknownWords != null && UnknownWords.Count > 0;
			btnStopClose.Text = hasWords ? Strings.TEXT_NEXT : Strings.TEXT_CLOSE;
			btnStopClose.Enabled = true;
		}

		private void BtnStopClose_Click(object sender, EventArgs e)
		{
			Trace.LogEnter();
			if (_hasFinished)
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			_isStopping = true;
			IsAborting = true;
			btnStopClose.Enabled = false;
			btnStopClose.Text = UICommonStrings.TEXT_CANCELING;
		}
	}
}
