using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The recorder side of the audio manager: opens a dictation for the recorder window, plays and
	/// winds it, records in overwrite, insert or append mode, keeps a selection, spoken instructions,
	/// index markers and a special instruction, and follows the device buttons. Recording has no
	/// sound source here: it puts silence of the recorded length into the dictation, which
	/// <see cref="Save"/> writes as a PCM WAV file. The state is the one of
	/// <see cref="AudioStateChanged"/>: Closed, Stop, Playing, FastForward, FastRewind, Recording,
	/// SpokenInstructionRecording.
	/// </summary>
	public partial class AudioManager
	{
		private const int NewFileSampleRate = 16000;
		private const short NewFileChannels = 1;
		private const short NewFileBitsPerSample = 16;

		private readonly object _recorderLock = new object();
		private readonly Stopwatch _recordClock = new Stopwatch();
		private readonly List<int[]> _spokenInstructions = new List<int[]>();
		private readonly Dictionary<string, bool> _defaultDeviceHandling = new Dictionary<string, bool>();
		private SmXAudio _recorderAudio;
		private Timer _recordTimer;
		private WaveData _dictation;
		private string _workingCopy;
		private AudioState _previousState = AudioState.Closed;
		private AudioState _recordingState;
		private int _soundPosition;
		private int _recordStart;
		private int _recordBaseLength;
		private RecordMode _recordMode = RecordMode.Overwrite;
		private int _selectionStart = -1;
		private int _selectionEnd = -1;
		private byte[] _deletedData;
		private int _deletedAt;
		private bool _isDictationOpenedReadOnly;
		private bool _isDeviceControlActive;
		private bool _isOutOfRange;
		private AudioSettingsFeatures _audioSettingsFeatures;
		private SpecialInstruction _specialInstruction;

		/// <summary>Raised with the new length in ms (also while recording).</summary>
		public event Action<int> SoundLengthChanged;

		/// <summary>Raised with the channel count of the opened dictation.</summary>
		public event Action<short> AudioChannelNumberChanged;

		/// <summary>Raised with the level (0..100) of the left and the right channel.</summary>
		public event Action<int, int> VolumeStereoChanged;

		/// <summary>Raised with the new selection (-1 for an open end).</summary>
		public event Action<int, int> SelectionChanged;

		/// <summary>Raised when the record mode changes.</summary>
		public event Action<RecordMode> RecordModeChanged;

		/// <summary>Raised with the path of the opened dictation (empty when closed).</summary>
		public event Action<string> FilePathChanged;

		/// <summary>Raised with the file name of the opened dictation (empty when closed).</summary>
		public event Action<string> FileNameChanged;

		/// <summary>Raised when <see cref="DeleteHappened"/> changes.</summary>
		public event Action DeleteHappenedChanged;

		/// <summary>Raised when the spoken instructions or index markers change.</summary>
		public event Action SpokenInstructionChanged;

		/// <summary>Raised when the read-only flag of the opened dictation changes.</summary>
		public event Action<bool> IsDictationOpenedReadOnlyChanged;

		/// <summary>Raised for device events the recorder may handle itself (see <see cref="SetDefaultControlDeviceHandling"/>).</summary>
		public event Action<AudioControlDeviceEvent, AudioControlDeviceType> AudioControlDeviceEventOccured;

		/// <summary>Raised after <see cref="Finish"/>, <see cref="Suspend"/>, <see cref="Exit"/> or <see cref="CloseInUI"/> closed the dictation.</summary>
		public event Action<AudioState> DictationClosed;

		/// <summary>The recorder state.</summary>
		public AudioState State
		{
			get { return _state; }
		}

		/// <summary>The state before the current one.</summary>
		public AudioState PreviousState
		{
			get { return _previousState; }
		}

		/// <summary>Whether this manager drives the recorder (true) or the player (false).</summary>
		public bool IsRecorder { get; set; }

		/// <summary>Whether every recording is appended at the end, whatever the record mode.</summary>
		public bool ForceAppendMode { get; set; }

		/// <summary>Whether the dictation is part of a sequenced recording (no suspend).</summary>
		public bool IsSequencedRecording { get; set; }

		/// <summary>Whether the host offers a cancel (exit and close without finishing).</summary>
		public bool IsCancelVisible { get; set; }

		/// <summary>The path of the opened dictation, or null.</summary>
		public string FilePath { get; private set; }

		/// <summary>The file name of the opened dictation, or empty.</summary>
		public string FileName
		{
			get { return string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetFileName(FilePath); }
		}

		/// <summary>Whether the opened dictation may not be changed.</summary>
		public bool IsDictationOpenedReadOnly
		{
			get { return _isDictationOpenedReadOnly; }
			set
			{
				if (_isDictationOpenedReadOnly != value)
				{
					_isDictationOpenedReadOnly = value;
					RaiseRecorder(IsDictationOpenedReadOnlyChanged, value);
				}
			}
		}

		/// <summary>Whether a deletion can be undone.</summary>
		public bool DeleteHappened
		{
			get { return _deletedData != null; }
		}

		/// <summary>The channel count of the opened dictation (0 when closed).</summary>
		public short AudioChannelNumber
		{
			get { return _dictation == null ? (short)0 : _dictation.Channels; }
		}

		/// <summary>The position in ms; setting it moves the recorder there (within the length).</summary>
		public int SoundPosition
		{
			get { return _soundPosition; }
			set
			{
				Trace.LogEnter("AudioManager", "SoundPosition", "{0}", value);
				if (_dictation == null || IsRecordingState(_state))
				{
					return;
				}
				int position = Math.Max(0, Math.Min(value, RecorderLength));
				bool wasRunning = _state == AudioState.Playing || _state == AudioState.FastForward || _state == AudioState.FastRewind;
				if (wasRunning)
				{
					StopRecorderAudio();
				}
				SetPosition(position);
			}
		}

		/// <summary>Start of the selection in ms, -1 for none.</summary>
		public int SelectionStart
		{
			get { return _selectionStart; }
			set
			{
				if (_selectionStart != value)
				{
					_selectionStart = value;
					RaiseRecorder(SelectionChanged, _selectionStart, _selectionEnd);
				}
			}
		}

		/// <summary>End of the selection in ms, -1 for an open end.</summary>
		public int SelectionEnd
		{
			get { return _selectionEnd; }
			set
			{
				if (_selectionEnd != value)
				{
					_selectionEnd = value;
					RaiseRecorder(SelectionChanged, _selectionStart, _selectionEnd);
				}
			}
		}

		/// <summary>How the next recording goes into the dictation.</summary>
		public RecordMode RecordMode
		{
			get { return ForceAppendMode ? RecordMode.Append : _recordMode; }
			set
			{
				if (_recordMode != value)
				{
					_recordMode = value;
					RaiseRecorder(RecordModeChanged, value);
				}
			}
		}

		/// <summary>
		/// The spoken instructions (row 0 start, row 1 end, in ms; start equals end for an index
		/// marker) in the order of their start, or null when no dictation is open.
		/// </summary>
		public int[,] SpokenInstructions
		{
			get
			{
				lock (_recorderLock)
				{
					if (_dictation == null)
					{
						return null;
					}
					var sorted = _spokenInstructions.OrderBy(s => s[0]).ToList();
					var result = new int[2, sorted.Count];
					for (int i = 0; i < sorted.Count; i++)
					{
						result[0, i] = sorted[i][0];
						result[1, i] = sorted[i][1];
					}
					return result;
				}
			}
		}

		/// <summary>Volume, balance, speed, tone, recording volume and channel mode.</summary>
		public AudioSettingsFeatures AudioSettingsFeatures
		{
			get
			{
				if (_audioSettingsFeatures == null)
				{
					_audioSettingsFeatures = new AudioSettingsFeatures(this);
				}
				return _audioSettingsFeatures;
			}
		}

		/// <summary>The special instruction of the dictation.</summary>
		public SpecialInstruction SpecialInstruction
		{
			get
			{
				if (_specialInstruction == null)
				{
					_specialInstruction = new SpecialInstruction(this);
				}
				return _specialInstruction;
			}
		}

		private int RecorderLength
		{
			get { return _dictation == null ? 0 : _dictation.LengthMs; }
		}

		/// <summary>
		/// Opens a dictation for the recorder; a path that does not exist yet gives a new, empty
		/// dictation (16 kHz, 16 bit, mono) that is written on <see cref="Save"/>.
		/// </summary>
		public void Open(string filePath)
		{
			Trace.LogEnter("AudioManager", "Open", "{0}", filePath);
			CloseRecorder();
			_context = SynchronizationContext.Current;
			WaveData dictation = File.Exists(filePath) ? WaveData.Read(filePath) : WaveData.Create(NewFileSampleRate, NewFileChannels, NewFileBitsPerSample);
			lock (_recorderLock)
			{
				_dictation = dictation;
				_spokenInstructions.Clear();
				_deletedData = null;
				FilePath = filePath;
			}
			IsDictationOpenedReadOnly = File.Exists(filePath) && (File.GetAttributes(filePath) & FileAttributes.ReadOnly) != 0;
			_selectionStart = -1;
			_selectionEnd = -1;
			ReloadRecorderAudio();
			RaiseRecorder(FilePathChanged, filePath);
			RaiseRecorder(FileNameChanged, FileName);
			RaiseRecorder(AudioChannelNumberChanged, AudioChannelNumber);
			RaiseRecorder(SoundLengthChanged, RecorderLength);
			SetPosition(0);
			RaiseRecorder(SelectionChanged, -1, -1);
			RaiseRecorder(SpokenInstructionChanged);
			SetRecorderState(AudioState.Stop);
		}

		/// <summary>Plays from the position to the end; while playing it stops instead (play/pause).</summary>
		public void Play()
		{
			Trace.LogEnter("AudioManager", "Play");
			if (_dictation == null)
			{
				return;
			}
			if (IsRecordingState(_state))
			{
				StopRecording();
			}
			if (_state == AudioState.Playing)
			{
				StopRecorderAudio();
				return;
			}
			int position = _soundPosition >= RecorderLength ? 0 : _soundPosition;
			_recorderAudio.PlayList(new int[,] { { position }, { RecorderLength } });
		}

		/// <summary>Winds forward from the position to the end.</summary>
		public void FastForward()
		{
			Trace.LogEnter("AudioManager", "FastForward");
			Wind(RecorderLength);
		}

		/// <summary>Winds back from the position to the start.</summary>
		public void FastRewind()
		{
			Trace.LogEnter("AudioManager", "FastRewind");
			Wind(0);
		}

		/// <summary>Goes to the start.</summary>
		public void Home()
		{
			Trace.LogEnter("AudioManager", "Home");
			SoundPosition = 0;
		}

		/// <summary>Goes to the end.</summary>
		public void End()
		{
			Trace.LogEnter("AudioManager", "End");
			SoundPosition = RecorderLength;
		}

		/// <summary>
		/// Starts recording at the position in the record mode (append mode starts at the end); while
		/// recording it stops instead.
		/// </summary>
		public void Record()
		{
			Trace.LogEnter("AudioManager", "Record");
			StartRecording(AudioState.Recording);
		}

		/// <summary>
		/// Records a spoken instruction: inserted at the position and marked from its start to its end.
		/// </summary>
		public void RecordSpokenInstruction()
		{
			Trace.LogEnter("AudioManager", "RecordSpokenInstruction");
			StartRecording(AudioState.SpokenInstructionRecording);
		}

		/// <summary>Sets an index marker at the position.</summary>
		public void RecordIndexMarker()
		{
			Trace.LogEnter("AudioManager", "RecordIndexMarker");
			if (_dictation == null)
			{
				return;
			}
			lock (_recorderLock)
			{
				_spokenInstructions.Add(new[] { _soundPosition, _soundPosition });
			}
			RaiseRecorder(SpokenInstructionChanged);
		}

		/// <summary>Removes the selection.</summary>
		public void ClearSelection()
		{
			Trace.LogEnter("AudioManager", "ClearSelection");
			if (_selectionStart != -1 || _selectionEnd != -1)
			{
				_selectionStart = -1;
				_selectionEnd = -1;
				RaiseRecorder(SelectionChanged, -1, -1);
			}
		}

		/// <summary>Cuts the selected audio out of the dictation; <see cref="UndoDeleteSelection"/> puts it back.</summary>
		public void DeleteSelection()
		{
			Trace.LogEnter("AudioManager", "DeleteSelection", "{0}, {1}", _selectionStart, _selectionEnd);
			if (_dictation == null || _selectionStart < 0 || _selectionEnd <= _selectionStart)
			{
				return;
			}
			StopRecorderAudio();
			int start = Math.Min(_selectionStart, RecorderLength);
			int end = Math.Min(_selectionEnd, RecorderLength);
			lock (_recorderLock)
			{
				_deletedData = _dictation.Cut(start, end);
				_deletedAt = start;
				ShiftSpokenInstructions(end, start - end);
			}
			ClearSelection();
			AfterDictationChanged(start);
			RaiseRecorder(DeleteHappenedChanged);
		}

		/// <summary>Puts the last deleted audio back.</summary>
		public void UndoDeleteSelection()
		{
			Trace.LogEnter("AudioManager", "UndoDeleteSelection");
			if (_dictation == null || _deletedData == null)
			{
				return;
			}
			StopRecorderAudio();
			int length;
			lock (_recorderLock)
			{
				length = _dictation.Insert(_deletedAt, _deletedData);
				ShiftSpokenInstructions(_deletedAt, length);
				_deletedData = null;
			}
			AfterDictationChanged(_deletedAt);
			RaiseRecorder(DeleteHappenedChanged);
		}

		/// <summary>Writes the dictation to its path as a PCM WAV file.</summary>
		public void Save()
		{
			Trace.LogEnter("AudioManager", "Save", "{0}", FilePath);
			if (_dictation == null || IsDictationOpenedReadOnly)
			{
				return;
			}
			if (IsRecordingState(_state))
			{
				StopRecording();
			}
			lock (_recorderLock)
			{
				_dictation.Write(FilePath);
			}
		}

		/// <summary>Saves and closes the dictation as finished.</summary>
		public void Finish()
		{
			Trace.LogEnter("AudioManager", "Finish");
			Save();
			CloseDictation();
		}

		/// <summary>Saves and closes the dictation to go on with it later.</summary>
		public void Suspend()
		{
			Trace.LogEnter("AudioManager", "Suspend");
			Save();
			CloseDictation();
		}

		/// <summary>Closes the dictation without saving (cancel).</summary>
		public void Exit()
		{
			Trace.LogEnter("AudioManager", "Exit");
			CloseDictation();
		}

		/// <summary>Closes the dictation from the window without saving.</summary>
		public void CloseInUI()
		{
			Trace.LogEnter("AudioManager", "CloseInUI");
			CloseDictation();
		}

		/// <summary>Whether the first SpeechMike has reported that it is out of the reach of its receiver.</summary>
		public bool CheckFirstSpeechMikeIsOutOfRange()
		{
			Trace.LogEnter("AudioManager", "CheckFirstSpeechMikeIsOutOfRange");
			return _isOutOfRange;
		}

		/// <summary>Lets the device buttons drive the recorder.</summary>
		public void ActivateDeviceControl()
		{
			Trace.LogEnter("AudioManager", "ActivateDeviceControl");
			if (!_isDeviceControlActive)
			{
				_isDeviceControlActive = true;
				SmXDeviceEvents.ButtonEvent += Recorder_DeviceButtonEvent;
			}
		}

		/// <summary>Stops the device buttons from driving the recorder.</summary>
		public void DeactivateDeviceControl()
		{
			Trace.LogEnter("AudioManager", "DeactivateDeviceControl");
			if (_isDeviceControlActive)
			{
				_isDeviceControlActive = false;
				SmXDeviceEvents.ButtonEvent -= Recorder_DeviceButtonEvent;
			}
		}

		/// <summary>
		/// Whether the recorder carries out its own reaction to a device event (a SpeechMike Premium
		/// put on the desk stops recording) besides raising <see cref="AudioControlDeviceEventOccured"/>.
		/// </summary>
		public void SetDefaultControlDeviceHandling(AudioControlDeviceEvent audioControlDeviceEvent, AudioControlDeviceType audioControlDeviceType, bool isEnabled)
		{
			Trace.LogEnter("AudioManager", "SetDefaultControlDeviceHandling", "{0}, {1}, {2}", audioControlDeviceEvent, audioControlDeviceType, isEnabled);
			_defaultDeviceHandling[audioControlDeviceEvent + "/" + audioControlDeviceType] = isEnabled;
		}

		/// <summary>Applies the audio settings to the device after the preferences dialog.</summary>
		public void InitAudioControls()
		{
			Trace.LogEnter("AudioManager", "InitAudioControls");
			if (_recorderAudio != null)
			{
				_recorderAudio.DefaultPlaybackDeviceVolume = AudioSettingsFeatures.Volume;
			}
		}

		/// <summary>Stops playing, winding and recording of the recorder (part of <see cref="Stop"/>).</summary>
		private void StopRecorder()
		{
			if (IsRecordingState(_state))
			{
				StopRecording();
			}
			else
			{
				StopRecorderAudio();
			}
		}

		private static bool IsRecordingState(AudioState state)
		{
			return state == AudioState.Recording || state == AudioState.SpokenInstructionRecording;
		}

		private void Wind(int to)
		{
			if (_dictation == null)
			{
				return;
			}
			if (IsRecordingState(_state))
			{
				StopRecording();
			}
			_recorderAudio.WindFromTo(_soundPosition, to);
		}

		private void StartRecording(AudioState recordingState)
		{
			if (_dictation == null || IsDictationOpenedReadOnly)
			{
				return;
			}
			if (_state == recordingState)
			{
				StopRecording();
				return;
			}
			if (IsRecordingState(_state))
			{
				// Switching between recording and spoken instruction recording goes on without a
				// stop in between, so the previous state tells where to return to.
				StopRecording(false);
			}
			StopRecorderAudio();
			lock (_recorderLock)
			{
				_recordingState = recordingState;
				_recordStart = RecordMode == RecordMode.Append && recordingState == AudioState.Recording ? RecorderLength : _soundPosition;
				_recordBaseLength = RecorderLength;
				_recordClock.Restart();
			}
			SetPosition(_recordStart);
			SetRecorderState(recordingState);
			int interval = Math.Max(10, NotificationIntervalPosLength);
			_recordTimer = new Timer(RecordTimer_Tick, null, interval, interval);
		}

		private bool InsertsWhileRecording
		{
			get { return _recordingState == AudioState.SpokenInstructionRecording || RecordMode == RecordMode.Insert; }
		}

		private void RecordTimer_Tick(object state)
		{
			int position;
			int length;
			lock (_recorderLock)
			{
				if (_recordTimer == null)
				{
					return;
				}
				int recorded = (int)_recordClock.ElapsedMilliseconds;
				position = _recordStart + recorded;
				length = InsertsWhileRecording ? _recordBaseLength + recorded : Math.Max(_recordBaseLength, position);
			}
			RaiseRecorder(SoundLengthChanged, length);
			SetPosition(position);
			RaiseRecorder(VolumeStereoChanged, 0, 0);
		}

		/// <summary>Ends the recording and stops: silence of the recorded length goes into the dictation.</summary>
		private void StopRecording()
		{
			StopRecording(true);
		}

		private void StopRecording(bool setStop)
		{
			int end;
			lock (_recorderLock)
			{
				if (_recordTimer == null)
				{
					return;
				}
				_recordTimer.Dispose();
				_recordTimer = null;
				_recordClock.Stop();
				int recorded = (int)_recordClock.ElapsedMilliseconds;
				if (InsertsWhileRecording)
				{
					int length = _dictation.Insert(_recordStart, _dictation.Silence(recorded));
					ShiftSpokenInstructions(_recordStart, length);
					if (_recordingState == AudioState.SpokenInstructionRecording)
					{
						_spokenInstructions.Add(new[] { _recordStart, _recordStart + length });
					}
					end = _recordStart + length;
				}
				else
				{
					end = _recordStart + _dictation.Overwrite(_recordStart, _dictation.Silence(recorded));
				}
			}
			AfterDictationChanged(end);
			if (_recordingState == AudioState.SpokenInstructionRecording)
			{
				RaiseRecorder(SpokenInstructionChanged);
			}
			if (setStop)
			{
				SetRecorderState(AudioState.Stop);
			}
		}

		/// <summary>Moves spoken instructions that start at or after a position by an amount (ms).</summary>
		private void ShiftSpokenInstructions(int from, int amount)
		{
			foreach (int[] instruction in _spokenInstructions)
			{
				if (instruction[0] >= from)
				{
					instruction[0] += amount;
					instruction[1] += amount;
				}
			}
			_spokenInstructions.RemoveAll(s => s[0] < 0);
		}

		private void AfterDictationChanged(int position)
		{
			ReloadRecorderAudio();
			RaiseRecorder(SoundLengthChanged, RecorderLength);
			SetPosition(Math.Min(position, RecorderLength));
		}

		/// <summary>Gives the audio object the current dictation through a temporary working copy.</summary>
		private void ReloadRecorderAudio()
		{
			if (_recorderAudio == null)
			{
				_recorderAudio = new SmXAudio();
				_recorderAudio.StateChanged += RecorderAudio_StateChanged;
				_recorderAudio.PositionChanged += RecorderAudio_PositionChanged;
				_recorderAudio.LevelChanged += RecorderAudio_LevelChanged;
			}
			if (_workingCopy == null)
			{
				_workingCopy = Path.Combine(Path.GetTempPath(), "recorder_" + Guid.NewGuid().ToString("N") + ".wav");
			}
			lock (_recorderLock)
			{
				_dictation.Write(_workingCopy);
			}
			_recorderAudio.NotificationInterval = NotificationIntervalPosLength;
			_recorderAudio.Open(_workingCopy);
		}

		private void StopRecorderAudio()
		{
			if (_recorderAudio != null)
			{
				_recorderAudio.Stop();
			}
		}

		private void RecorderAudio_StateChanged(SmXAudioState smState)
		{
			switch (smState)
			{
				case SmXAudioState.Playing:
					SetRecorderState(AudioState.Playing);
					break;
				case SmXAudioState.FastForwarding:
					SetRecorderState(AudioState.FastForward);
					break;
				case SmXAudioState.Rewinding:
					SetRecorderState(AudioState.FastRewind);
					break;
				case SmXAudioState.Ready:
					// The audio object is reopened after every change of the dictation; only the end
					// of playing or winding is a stop of the recorder.
					if (_state == AudioState.Playing || _state == AudioState.FastForward || _state == AudioState.FastRewind)
					{
						SetPosition(_recorderAudio.Position);
						SetRecorderState(AudioState.Stop);
					}
					break;
			}
		}

		private void RecorderAudio_PositionChanged(int position)
		{
			if (!IsRecordingState(_state))
			{
				SetPosition(position);
			}
		}

		private void RecorderAudio_LevelChanged(int level)
		{
			RaiseRecorder(VolumeStereoChanged, level, level);
		}

		private void SetPosition(int position)
		{
			if (_soundPosition != position)
			{
				_soundPosition = position;
				RaiseRecorder(SoundPositionChanged, position);
			}
		}

		private void SetRecorderState(AudioState state)
		{
			if (_state != state)
			{
				_previousState = _state;
				_state = state;
				Action<AudioState> handler = AudioStateChanged;
				Raise(delegate
				{
					if (handler != null)
					{
						handler(state);
					}
				});
			}
		}

		private void CloseDictation()
		{
			CloseRecorder();
			RaiseRecorder(DictationClosed, _previousState);
		}

		/// <summary>Stops everything and forgets the dictation and its working copy.</summary>
		private void CloseRecorder()
		{
			if (_dictation == null)
			{
				return;
			}
			StopRecorder();
			SpecialInstruction.Stop();
			if (_recorderAudio != null)
			{
				_recorderAudio.Close();
			}
			if (_workingCopy != null && File.Exists(_workingCopy))
			{
				File.Delete(_workingCopy);
			}
			_workingCopy = null;
			lock (_recorderLock)
			{
				_dictation = null;
				_spokenInstructions.Clear();
				_deletedData = null;
				FilePath = null;
			}
			_soundPosition = 0;
			_selectionStart = -1;
			_selectionEnd = -1;
			RaiseRecorder(FilePathChanged, string.Empty);
			RaiseRecorder(FileNameChanged, string.Empty);
			RaiseRecorder(SoundLengthChanged, 0);
			RaiseRecorder(SoundPositionChanged, 0);
			RaiseRecorder(SpokenInstructionChanged);
			SetRecorderState(AudioState.Closed);
		}

		/// <summary>
		/// The device buttons (events of the audio library by name): play, stop, record and wind
		/// drive the recorder; a SpeechMike Premium put on the desk is passed on and, with the default
		/// handling on, stops recording; out of reach blocks the commands that check for it.
		/// </summary>
		private void Recorder_DeviceButtonEvent(string eventName, int source)
		{
			Raise(delegate
			{
				Trace.LogEnter("AudioManager", "Recorder_DeviceButtonEvent", "{0}, {1}", eventName, source);
				AudioControlDeviceType deviceType = source == 2 ? AudioControlDeviceType.FootControl : AudioControlDeviceType.SpeechMike;
				switch (eventName)
				{
					case "OutOfReach":
					case "SAudioEventOutOfRange":
						_isOutOfRange = true;
						return;
					case "SpeechMikePremium_SpeechMicPutOnDesk":
						OnDeviceEvent(AudioControlDeviceEvent.SpeechMikePremiumSwitchedToCradle, deviceType);
						return;
					case "SpeechMikePremium_SpeechMicPickedUp":
						OnDeviceEvent(AudioControlDeviceEvent.SpeechMikePremiumSwitchedFromCradle, deviceType);
						break;
				}
				_isOutOfRange = false;
				switch (eventName)
				{
					case "PLAY_START":
					case "PlayTriggerPlayBtn":
						Play();
						break;
					case "STOP_START":
					case "StopTriggerDock":
						Stop();
						break;
					case "RECORD_START":
					case "RecordTriggerRecBtn":
						Record();
						break;
					case "FORWARD_START":
					case "FastforwardTrigger":
						FastForward();
						break;
					case "REWIND_START":
					case "RewindTrigger":
						FastRewind();
						break;
				}
			});
		}

		private void OnDeviceEvent(AudioControlDeviceEvent deviceEvent, AudioControlDeviceType deviceType)
		{
			bool isDefaultHandled;
			if (_defaultDeviceHandling.TryGetValue(deviceEvent + "/" + deviceType, out isDefaultHandled) && isDefaultHandled &&
				deviceEvent == AudioControlDeviceEvent.SpeechMikePremiumSwitchedToCradle && IsRecordingState(_state))
			{
				StopRecording();
			}
			Action<AudioControlDeviceEvent, AudioControlDeviceType> handler = AudioControlDeviceEventOccured;
			if (handler != null)
			{
				handler(deviceEvent, deviceType);
			}
		}

		/// <summary>Runs an action on the thread that opened the dictation (for the special instruction).</summary>
		internal void RaiseOnContext(Action action)
		{
			Raise(action);
		}

		private void RaiseRecorder(Action handler)
		{
			if (handler != null)
			{
				Raise(handler);
			}
		}

		private void RaiseRecorder<T>(Action<T> handler, T value)
		{
			if (handler != null)
			{
				Raise(delegate { handler(value); });
			}
		}

		private void RaiseRecorder<T1, T2>(Action<T1, T2> handler, T1 value1, T2 value2)
		{
			if (handler != null)
			{
				Raise(delegate { handler(value1, value2); });
			}
		}
	}
}
