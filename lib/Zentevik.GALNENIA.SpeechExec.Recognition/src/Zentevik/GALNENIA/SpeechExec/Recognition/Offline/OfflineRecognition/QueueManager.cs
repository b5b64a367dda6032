using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DragonEngine;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
	/// <summary>
	/// The offline recognition queue. Queued dictations are recognised one after another on a worker
	/// thread by the engine with the profile open; each recognised text is written as an RTF
	/// document beside its audio (same name, .rtf). Changes to the queue table and the events happen
	/// on the thread that created the manager (its synchronization context), so a bound grid and the
	/// panel can use them directly.
	/// </summary>
	public class QueueManager
	{
		private readonly DSRecognitionQueue m_dataSet = new DSRecognitionQueue();
		private readonly SynchronizationContext m_context;
		private readonly ManualResetEvent m_stopped = new ManualResetEvent(true);
		private volatile bool m_stopNow;

		/// <summary>Creates an empty, stopped queue that recognises with <paramref name="profile"/>.</summary>
		public QueueManager(DragonProfile profile)
		{
			Trace.LogEnter("QueueManager", "QueueManager");
			Profile = profile;
			m_context = SynchronizationContext.Current;
			StopType = OfflineRecognitionQueueStopType.Ask;
		}

		/// <summary>The queue content changed (rows added, removed or requeued, a run ended).</summary>
		public event VoidDelegate QueueContentChanged;
		/// <summary>The state of the queue changed.</summary>
		public event TemplatedVoidDelegate<OfflineRecognitionQueueState> QueueStateChange;
		/// <summary>A stop was requested while no stop type was chosen: the handler returns the choice.</summary>
		public event TemplatedEmptyDelegate<OfflineRecognitionQueueStopType> QueueStopping;
		/// <summary>The profile could not be opened (fatal) or had to be created (warning).</summary>
		public event TemplatedVoidDelegate<ProfileRestoreException> ProfileRestoreFailed;

		/// <summary>The profile dictations are recognised with.</summary>
		public DragonProfile Profile { get; private set; }

		/// <summary>The queue table.</summary>
		public DSRecognitionQueue.QueueDataTable Queue
		{
			get { return m_dataSet.Queue; }
		}

		/// <summary>Whether a run is going on.</summary>
		public bool IsQueueRunning { get; private set; }

		/// <summary>How the running queue stops; Ask while nothing was chosen.</summary>
		public OfflineRecognitionQueueStopType StopType { get; private set; }

		/// <summary>Dictations neither finished nor rejected.</summary>
		public int ActiveCount
		{
			get { return Queue.Rows.Cast<DSRecognitionQueue.QueueRow>().Count(r => r.RowState != System.Data.DataRowState.Deleted && !IsDone(r)); }
		}

		/// <summary>Dictations finished in the current (or last) run.</summary>
		public int NumOfFinishedItemsInCurrentProcess { get; private set; }

		/// <summary>Dictations rejected in the current (or last) run.</summary>
		public int NumOfRejectedItemsInCurrentProcess { get; private set; }

		/// <summary>Queues the dictation <paramref name="dictationPath"/> (again, when it is there).</summary>
		public DSRecognitionQueue.QueueRow Add(string dictationPath)
		{
			Trace.LogEnter("QueueManager", "Add", "{0}", dictationPath);
			DSRecognitionQueue.QueueRow row = Queue.FindByDictationPath(dictationPath);
			if (row == null)
			{
				DateTime created = File.Exists(dictationPath) ? File.GetCreationTime(dictationPath) : DateTime.Now;
				row = Queue.AddQueueRow(dictationPath, Path.GetFileName(dictationPath), OfflineRecognitionState.Queued, DateTime.Now, created, Environment.MachineName);
			}
			else
			{
				SetState(row, OfflineRecognitionState.Queued, "");
			}
			Queue.AcceptChanges();
			RaiseContentChanged();
			return row;
		}

		/// <summary>
		/// Removes the dictations of <paramref name="view"/> given by path, paired by index with the
		/// state change dates the caller saw; with <paramref name="onlyIfUnchanged"/> a row whose state
		/// changed since (another date) stays. Running dictations are never removed.
		/// </summary>
		public void Remove(List<string> dictationPaths, OfflineRecognitionView view, List<DateTime> lastStateChangeDates, bool onlyIfUnchanged)
		{
			Trace.LogEnter("QueueManager", "Remove", "{0}, {1}", view, onlyIfUnchanged);
			for (int i = 0; i < dictationPaths.Count; i++)
			{
				DSRecognitionQueue.QueueRow row = Queue.FindByDictationPath(dictationPaths[i]);
				if (row == null || GetView(row) != view || IsRunning(row)) { continue; }
				if (onlyIfUnchanged && (i >= lastStateChangeDates.Count || row.LastStateChangeDate != lastStateChangeDates[i])) { continue; }
				row.Delete();
			}
			Queue.AcceptChanges();
			RaiseContentChanged();
		}

		/// <summary>Queues the rejected dictations again whose state did not change since the given dates.</summary>
		public void RequeueRejectedItem(string[] dictationPaths, DateTime[] lastStateChangeDates)
		{
			Trace.LogEnter("QueueManager", "RequeueRejectedItem");
			for (int i = 0; i < dictationPaths.Length; i++)
			{
				DSRecognitionQueue.QueueRow row = Queue.FindByDictationPath(dictationPaths[i]);
				if (row == null || row.RecognitionState != (int)OfflineRecognitionState.Rejected) { continue; }
				if (i >= lastStateChangeDates.Length || row.LastStateChangeDate != lastStateChangeDates[i]) { continue; }
				SetState(row, OfflineRecognitionState.Queued, "");
			}
			Queue.AcceptChanges();
			RaiseContentChanged();
		}

		/// <summary>Throws <see cref="DragonNotRespondingException"/> when the engine does not answer.</summary>
		public void PingDragon()
		{
			Trace.LogEnter("QueueManager", "PingDragon");
			if (!SpeechEngine.Ping())
			{
				throw new DragonNotRespondingException(RecognitionErrorStrings.DRAGON_CALL_RESET);
			}
		}

		/// <summary>Starts a run over the queued dictations.</summary>
		public void Start()
		{
			Trace.LogEnter("QueueManager", "Start");
			if (IsQueueRunning)
			{
				return;
			}
			IsQueueRunning = true;
			StopType = OfflineRecognitionQueueStopType.Ask;
			m_stopNow = false;
			NumOfFinishedItemsInCurrentProcess = 0;
			NumOfRejectedItemsInCurrentProcess = 0;
			m_stopped.Reset();
			RaiseStateChange(OfflineRecognitionQueueState.Processing);
			new Thread(Process) { IsBackground = true, Name = "OfflineRecognitionQueue" }.Start();
		}

		/// <summary>
		/// Asks how to stop (QueueStopping; without a handler: at once) and stops that way; Ask keeps
		/// the queue running.
		/// </summary>
		public void Stop()
		{
			Trace.LogEnter("QueueManager", "Stop");
			if (!IsQueueRunning)
			{
				return;
			}
			OfflineRecognitionQueueStopType stopType = QueueStopping != null ? QueueStopping() : OfflineRecognitionQueueStopType.Now;
			if (stopType == OfflineRecognitionQueueStopType.Ask || !IsQueueRunning)
			{
				return;
			}
			StopType = stopType;
			if (stopType == OfflineRecognitionQueueStopType.Now)
			{
				m_stopNow = true;
				RaiseStateChange(OfflineRecognitionQueueState.Aborting);
			}
			RaiseContentChanged();
		}

		/// <summary>Waits until no run is going on; false when the time ran out.</summary>
		public bool WaitUntilStopped(int millisecondsTimeout)
		{
			return m_stopped.WaitOne(millisecondsTimeout);
		}

		private void Process()
		{
			OfflineRecognitionQueueState endState = OfflineRecognitionQueueState.FinishedSuccessfully;
			try
			{
				SpeechEngine engine = OpenProfile();
				while (engine != null)
				{
					if (m_stopNow || StopType != OfflineRecognitionQueueStopType.Ask)
					{
						endState = OfflineRecognitionQueueState.Aborted;
						break;
					}
					DSRecognitionQueue.QueueRow row = null;
					OnOwnerThread(() => row = Queue.Rows.Cast<DSRecognitionQueue.QueueRow>()
						.Where(r => r.RecognitionState == (int)OfflineRecognitionState.Queued)
						.OrderBy(r => r.DictationCreationTime).FirstOrDefault());
					if (row == null)
					{
						break;
					}
					OfflineRecognitionQueueState? failure = Recognize(engine, row);
					if (failure.HasValue)
					{
						endState = failure.Value;
						break;
					}
				}
				if (engine == null)
				{
					endState = OfflineRecognitionQueueState.FinishedWithErrorDragonCannotOpenUser;
				}
			}
			catch (EngineException ex)
			{
				Trace.LogError(ex);
				endState = ToQueueState(ex.Fault);
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
				endState = OfflineRecognitionQueueState.FinishedWithError;
			}
			OnOwnerThread(() =>
			{
				IsQueueRunning = false;
				StopType = OfflineRecognitionQueueStopType.Ask;
				RaiseStateChange(endState);
				RaiseContentChanged();
			});
			m_stopped.Set();
		}

		/// <summary>Opens the profile; null (after ProfileRestoreFailed) when it cannot be opened.</summary>
		private SpeechEngine OpenProfile()
		{
			bool existed = Directory.Exists(Profile.RoamingFolderPath);
			try
			{
				SpeechEngine engine = new SpeechEngine(Profile.RoamingFolderPath);
				if (!existed)
				{
					RaiseProfileRestoreFailed(new ProfileRestoreException(string.Format(Strings.PROFILE_CREATED, Profile.UserName), false));
				}
				return engine;
			}
			catch (EngineException ex) when (ex.Fault == EngineFault.CannotOpenUser)
			{
				RaiseProfileRestoreFailed(new ProfileRestoreException(RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR, true, ex));
				return null;
			}
		}

		/// <summary>Recognises one dictation; returns the queue state to end with when the run must stop.</summary>
		private OfflineRecognitionQueueState? Recognize(SpeechEngine engine, DSRecognitionQueue.QueueRow row)
		{
			string path = null;
			OnOwnerThread(() => { path = row.DictationPath; SetState(row, OfflineRecognitionState.Converting, ""); });
			try
			{
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Recognizing, ""));
				string text = engine.Recognize(path, value =>
				{
					if (m_stopNow) { throw new OperationCanceledException(); }
					OnOwnerThread(() => row.Progress = value);
				});
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Synchronizing, ""));
				File.WriteAllText(Path.ChangeExtension(path, ".rtf"), ToRtf(text));
				OnOwnerThread(() => { row.Progress = 100; SetState(row, OfflineRecognitionState.Finished, ""); });
				NumOfFinishedItemsInCurrentProcess++;
				return null;
			}
			catch (OperationCanceledException)
			{
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Queued, ""));
				return OfflineRecognitionQueueState.Aborted;
			}
			catch (EngineException ex) when (ex.Fault == EngineFault.None)
			{
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Rejected, ex.Message));
				NumOfRejectedItemsInCurrentProcess++;
				return null;
			}
			catch (EngineException ex)
			{
				Trace.LogError(ex);
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Queued, ""));
				return ToQueueState(ex.Fault);
			}
			catch (IOException ex)
			{
				OnOwnerThread(() => SetState(row, OfflineRecognitionState.Rejected, ex.Message));
				NumOfRejectedItemsInCurrentProcess++;
				return null;
			}
		}

		private static OfflineRecognitionQueueState ToQueueState(EngineFault fault)
		{
			switch (fault)
			{
				case EngineFault.Crashed: return OfflineRecognitionQueueState.FinishedWithErrorDragonCrashed;
				case EngineFault.CannotOpenUser: return OfflineRecognitionQueueState.FinishedWithErrorDragonCannotOpenUser;
				case EngineFault.InUse: return OfflineRecognitionQueueState.FinishedWithErrorDragonInUse;
				default: return OfflineRecognitionQueueState.FinishedWithError;
			}
		}

		private static string ToRtf(string text)
		{
			StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}') { sb.Append('\\').Append(c); }
				else if (c == '\n') { sb.Append(@"\par "); }
				else if (c == '\r') { }
				else if (c > 127) { sb.Append(@"\u").Append((int)(short)c).Append('?'); }
				else { sb.Append(c); }
			}
			return sb.Append('}').ToString();
		}

		private void SetState(DSRecognitionQueue.QueueRow row, OfflineRecognitionState state, string errorMessage)
		{
			row.RecognitionState = (int)state;
			row.ErrorMessage = errorMessage;
			if (state == OfflineRecognitionState.Queued) { row.Progress = 0; }
			row.LastStateChangeDate = DateTime.Now;
		}

		private static bool IsDone(DSRecognitionQueue.QueueRow row)
		{
			return row.RecognitionState == (int)OfflineRecognitionState.Finished || row.RecognitionState == (int)OfflineRecognitionState.Rejected;
		}

		private static bool IsRunning(DSRecognitionQueue.QueueRow row)
		{
			return row.RecognitionState != (int)OfflineRecognitionState.Queued && !IsDone(row);
		}

		private static OfflineRecognitionView GetView(DSRecognitionQueue.QueueRow row)
		{
			switch ((OfflineRecognitionState)row.RecognitionState)
			{
				case OfflineRecognitionState.Finished: return OfflineRecognitionView.Finished;
				case OfflineRecognitionState.Rejected: return OfflineRecognitionView.Rejected;
				default: return OfflineRecognitionView.Active;
			}
		}

		private void OnOwnerThread(Action action)
		{
			if (m_context == null || SynchronizationContext.Current == m_context)
			{
				action();
			}
			else
			{
				m_context.Send(delegate { action(); }, null);
			}
		}

		private void RaiseStateChange(OfflineRecognitionQueueState state)
		{
			OnOwnerThread(() => { if (QueueStateChange != null) { QueueStateChange(state); } });
		}

		private void RaiseContentChanged()
		{
			OnOwnerThread(() => { if (QueueContentChanged != null) { QueueContentChanged(); } });
		}

		private void RaiseProfileRestoreFailed(ProfileRestoreException ex)
		{
			OnOwnerThread(() => { if (ProfileRestoreFailed != null) { ProfileRestoreFailed(ex); } });
		}
	}
}
