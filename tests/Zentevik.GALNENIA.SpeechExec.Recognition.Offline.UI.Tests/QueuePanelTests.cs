/*
 * Hosts a RecognitionQueuePanel on a shown form over a QueueManager filled with dictations, then
 * drives it as a user would. Its private tab control, explorer bars, grid and labels are reached
 * by reflection. The tests then check row counts per recognition state, label texts and raised
 * events. Host must run first in every test, because it sets m_panel and m_queue, which all the
 * other helpers read. The engine's behaviour is steered through the static SpeechEngine.Fault and
 * StepDelay, and AutoPilot answers the task dialogs that open modally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DragonEngine;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
	/// <summary>The queue panel's jobs, through its tabs, task and action items, as the worklist hosts it.</summary>
	public class QueuePanelTests : TestBase
	{
		/// <summary>
		/// Both fields are set by Host and stay null until it runs.
		/// </summary>
		private RecognitionQueuePanel m_panel;
		private QueueManager m_queue;

		/// <summary>Hosts a panel over a queue of <paramref name="count"/> dictations (texts give words; "reject" ones have none).</summary>
		private void Host(int count, params OfflineRecognitionState[] states)
		{
			// The base class keeps this form and disposes it after the test.
			Form form = ShowHost();
			m_panel = new RecognitionQueuePanel { Dock = DockStyle.Fill };
			form.Controls.Add(m_panel);
			m_queue = new QueueManager(Profile);
			for (int i = 0; i < count; i++)
			{
				DSRecognitionQueue.QueueRow row = m_queue.Add(Dictation(DictationFolder, "d" + i + ".wav", "the patient is well"));
				// Only the first states.Length rows get a state and a "no speech i" reason; with
				// count 6 and three states, rows 3 to 5 keep the Queued state Add gives them.
				if (i < states.Length) { row.RecognitionState = (int)states[i]; row.ErrorMessage = "no speech " + i; }
			}
			// Marks the edited rows as unchanged before the panel sees the table.
			m_queue.Queue.AcceptChanges();
			// The queue is assigned only once its rows are in place, so the first binding already
			// holds them all.
			m_panel.QueueManager = m_queue;
			m_panel.IsSrAvailableAndEnabled = true;
		}

		/// <summary>
		/// Read anew on each access, so it always returns the grid the panel currently holds.
		/// </summary>
		private RecognitionGrid Grid { get { return Field<RecognitionGrid>(m_panel, "griRecognition"); } }

		private void SelectTab(string key)
		{
			UltraTabControl tabs = Field<UltraTabControl>(m_panel, "tabRecognition");
			// Selecting the tab by key is what makes the panel switch its view.
			tabs.SelectedTab = tabs.Tabs[key];
		}

		private void Click(string barName, string itemKey)
		{
			UltraExplorerBar bar = Field<UltraExplorerBar>(m_panel, barName);
			// Only the first group of the bar is searched for the item key.
			bar.Groups[0].Items[itemKey].PerformClick();
		}

		private int Count(OfflineRecognitionState state)
		{
			// The state column holds an int, so the enum is cast for the comparison.
			return m_queue.Queue.Rows.Cast<DSRecognitionQueue.QueueRow>().Count(r => r.RecognitionState == (int)state);
		}

		[Fact]
		public void ActiveViewIsBoundOnFirstLoad()
		{
			Host(3);

			Assert.Equal(3, Grid.Rows.Count);
			// Rows added without a state show as Queued.
			Assert.Equal("Queued", Grid.Rows[0].Cells["RecognitionState"].Text);
		}

		[Theory]
		[InlineData("ITEM_TAB_ACTIVE", 2)]
		[InlineData("ITEM_TAB_FINISHED", 1)]
		[InlineData("ITEM_TAB_REJECTED", 3)]
		[InlineData("ITEM_TAB_ADAPTATION", 2)]
		public void TabsShowTheirRows(string tabKey, int rows)
		{
			Dictation(AdaptationFolder, "a1.wav", "x");
			Dictation(AdaptationFolder, "a2.wav", "y", "Acoustic");
			// Six rows: one Finished, three Rejected and two left Queued. This gives Active 2,
			// Finished 1 and Rejected 3, while the adaptation tab lists a1.wav and a2.wav.
			Host(6, OfflineRecognitionState.Finished, OfflineRecognitionState.Rejected, OfflineRecognitionState.Rejected, OfflineRecognitionState.Rejected);
			m_panel.StartAdaptationFolderMonitoring();

			SelectTab(tabKey);

			Assert.Equal(rows, Grid.Rows.Count);
		}

		[Theory]
		[InlineData("ITEM_TAB_ACTIVE", "ITEM_COMMAND_ACTIVE_REMOVE", true, 2, 1, 2)]
		[InlineData("ITEM_TAB_FINISHED", "ITEM_COMMAND_FINISHED_CLEAR", false, 3, 0, 2)]
		[InlineData("ITEM_TAB_REJECTED", "ITEM_COMMAND_REJECTED_REMOVE", true, 3, 1, 1)]
		[InlineData("ITEM_TAB_REJECTED", "ITEM_COMMAND_REJECTED_REQUEUE", true, 4, 1, 1)]
		[InlineData("ITEM_TAB_REJECTED", "ITEM_COMMAND_REJECTED_REQUEUE_ALL", false, 5, 1, 0)]
		public void TaskItemsChangeTheQueue(string tabKey, string itemKey, bool selectFirst, int queued, int finished, int rejected)
		{
			// Rows: Finished, Rejected, Rejected, then three Queued. For example, requeueing all
			// rejected rows gives 3 + 2 = 5 queued and 0 rejected.
			Host(6, OfflineRecognitionState.Finished, OfflineRecognitionState.Rejected, OfflineRecognitionState.Rejected);
			SelectTab(tabKey);
			// Row 0 of whichever view the selected tab shows.
			if (selectFirst) { Grid.Selected.Rows.Add(Grid.Rows[0]); }

			Click("explRecognition", itemKey);

			Assert.Equal(new[] { queued, finished, rejected }, new[] { Count(OfflineRecognitionState.Queued), Count(OfflineRecognitionState.Finished), Count(OfflineRecognitionState.Rejected) });
		}

		[Fact]
		public void RefreshListsTheAdaptationFolder()
		{
			Host(1);
			SelectTab("ITEM_TAB_ADAPTATION");
			// Written after the tab is shown, so only the refresh can list it.
			Dictation(AdaptationFolder, "a1.wav", "x", "Vocabulary");

			Click("explRecognition", "ITEM_COMMAND_ADAPTATION_REFRESH");

			Assert.Equal(1, Grid.Rows.Count);
			Assert.Equal(Strings.TEXT_ADAPTATION_VOCABULARY_MODE, Grid.Rows[0].Cells["AdaptationMode"].Text);
		}

		[Theory]
		[InlineData("btnOption0", OfflineRecognitionQueueState.Aborted, 0)]
		[InlineData("btnOption1", OfflineRecognitionQueueState.Aborted, 1)]
		[InlineData("btnOption2", OfflineRecognitionQueueState.FinishedSuccessfully, 3)]
		public void StopAsksAbortWaitOrKeep(string option, OfflineRecognitionQueueState end, int finished)
		{
			// A 300 ms step keeps the first dictation recognizing long enough for the stop click
			// to land mid-run.
			SpeechEngine.StepDelay = 300;
			Host(3);
			OfflineRecognitionQueueState last = OfflineRecognitionQueueState.Idle;
			// Records the queue's last state change, which the asserts compare against.
			m_queue.QueueStateChange += s => last = s;
			Click("explActions", "ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION");
			Pump(() => Count(OfflineRecognitionState.Recognizing) == 1);

			using (AutoPilot pilot = new AutoPilot("FrmTaskDialog/" + option))
			{
				// Clicking the same item while the queue runs opens a task dialog. Option 0 aborts
				// with nothing finished, option 1 aborts after one finished, and option 2 ends
				// successfully with all 3 finished.
				Click("explActions", "ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION");
				Pump(() => !m_queue.IsQueueRunning);
			}

			Assert.Equal(end, last);
			Assert.Equal(finished, Count(OfflineRecognitionState.Finished));
			// The panel holds no message box once the run has ended.
			Assert.Null(m_panel.DisplayedAdvancedMessageBox);
		}

		[Theory]
		[InlineData(EngineFault.None, "OFFLINE_RECOGNITION_QUEUE_FINISHED")]
		[InlineData(EngineFault.Crashed, "OFFLINE_RECOGNITION_QUEUE_DRAGON_CRASHED")]
		[InlineData(EngineFault.InUse, "OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE")]
		public void BannerShowsHowTheRunEnded(EngineFault fault, string key)
		{
			Host(2);
			Dictation(DictationFolder, "mute.wav", null);
			// Two dictations with text plus one whose audio has no text.
			m_queue.Add(Path.Combine(DictationFolder, "mute.wav"));
			SpeechEngine.Fault = fault;

			m_queue.Start();
			Pump(() => !m_queue.IsQueueRunning);

			// The in-use case shows the error string as it is; the other cases format the panel
			// resource with 2 and 1.
			string expected = key == "OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE" ? Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE
				: string.Format(Strings.ResourceManager.GetString(key), 2, 1);
			Assert.Equal(expected, Field<UltraLabel>(m_panel, "lblSrInformation").Text);
		}

		[Fact]
		public void ProfileThatCannotBeOpenedShowsTheErrorBox()
		{
			Host(1);
			SpeechEngine.Fault = EngineFault.CannotOpenUser;

			using (AutoPilot pilot = new AutoPilot("FrmMessageWithDisableChk/btnOK"))
			{
				m_queue.Start();
				// Waits both for the run to stop and for the message box to be clicked once.
				Pump(() => !m_queue.IsQueueRunning && pilot.Clicked.Count == 1);
			}

			Assert.Equal(Recognition.Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR, Field<UltraLabel>(m_panel, "lblSrInformation").Text);
			// The dictation that could not be recognized stays queued.
			Assert.Equal(1, Count(OfflineRecognitionState.Queued));
		}

		[Fact]
		public void SelectedRejectedRowShowsItsReason()
		{
			Host(2, OfflineRecognitionState.Rejected, OfflineRecognitionState.Rejected);
			SelectTab("ITEM_TAB_REJECTED");

			Grid.Selected.Rows.Add(Grid.Rows[1]);
			// The reason is read while only row 1 is selected, then row 0 is added, so two rows
			// are selected.
			string reason = Field<UltraLabel>(m_panel, "lblRejectionReason").Text;
			Grid.Selected.Rows.Add(Grid.Rows[0]);

			Assert.Equal(string.Format(Strings.TEXT_REJECTION_REASON, "no speech 1"), reason);
			// With two rows selected, the path label shows the multiple-selection text instead of
			// a path.
			Assert.Equal(Strings.TEXT_REJECTION_MULTIPLE_DICT_SELECTED, Field<UltraLabel>(m_panel, "lblRejectedDictationPath").Text);
		}

		[Fact]
		public void SettingsItemRaisesShowSRSettings()
		{
			Host(1);
			int raised = 0;
			m_panel.ShowSRSettings += () => raised++;

			Click("explActions", "ITEM_ACTION_SR_SETTINGS");

			Assert.Equal(1, raised);
		}

		[Fact]
		public void StartAdaptationOffersTheChoiceAndRestartsTheMonitor()
		{
			Host(1);
			// Started first so that it can be seen running again after the dialog closes.
			m_panel.StartAdaptationFolderMonitoring();

			using (AutoPilot pilot = new AutoPilot("FrmTaskDialog/btnOption2"))
			{
				Click("explActions", "ITEM_ACTION_START_ADAPTATION");
				Assert.Equal(new[] { "FrmTaskDialog/btnOption2" }, pilot.Clicked);
			}

			// When the host had no pinger registered, none is left registered after the dialog.
			Assert.False(ObjectFactory.ContainsInstance<DragonPinger>());
			Assert.True(m_panel.AdaptationFolderMonitor.IsRunning);

			// A pinger the host registered is back once the dialog closes.
			DragonPinger hostPinger = new DragonPinger();
			ObjectFactory.RegisterInstance(hostPinger);
			using (new AutoPilot("FrmTaskDialog/btnOption2"))
			{
				Click("explActions", "ITEM_ACTION_START_ADAPTATION");
			}

			Assert.Same(hostPinger, ObjectFactory.GetInstance<DragonPinger>());
		}
	}
}
