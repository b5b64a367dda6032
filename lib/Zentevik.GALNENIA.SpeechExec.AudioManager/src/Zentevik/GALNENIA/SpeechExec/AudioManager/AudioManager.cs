using System;
using System.Threading;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The audio player of the correction editor, over the audio library: opens a dictation's audio,
	/// plays play lists and winds, and reports state, position and level. Events are raised on the
	/// thread that opened the audio when it has a synchronization context (the UI thread).
	/// </summary>
	public partial class AudioManager
	{
		private readonly SmXAudio _smAudio;
		private SynchronizationContext _context;
		private AudioState _state = AudioState.Closed;

		/// <summary>
		/// Creates the player over a new audio object.
		/// </summary>
		public AudioManager() : this(new SmXAudio())
		{
		}

		/// <summary>
		/// Creates the player over an audio object.
		/// </summary>
		public AudioManager(SmXAudio smAudio)
		{
			Trace.LogEnter("AudioManager", "AudioManager");
			_smAudio = smAudio;
			_smAudio.StateChanged += SmAudio_StateChanged;
			_smAudio.PositionChanged += SmAudio_PositionChanged;
			_smAudio.LevelChanged += SmAudio_LevelChanged;
		}

		/// <summary>
		/// Raised when the player state changes: Playing, FastForwarding, Rewinding, Paused (stopped or finished), Closed.
		/// </summary>
		public event Action<AudioState> AudioStateChanged;

		/// <summary>
		/// Raised with the position in ms while playing or winding.
		/// </summary>
		public event Action<int> SoundPositionChanged;

		/// <summary>
		/// Raised with the level (0..100) of the audio played.
		/// </summary>
		public event Action<int> VolumeChanged;

		/// <summary>
		/// The audio library object.
		/// </summary>
		public SmXAudio SmAudio
		{
			get { return _smAudio; }
		}

		/// <summary>
		/// The player state.
		/// </summary>
		public AudioState AudioState
		{
			get { return _state; }
		}

		/// <summary>
		/// Length of the open audio in ms.
		/// </summary>
		public int SoundLength
		{
			get { return _smAudio.SoundLength; }
		}

		/// <summary>
		/// Interval of the position notifications in ms.
		/// </summary>
		public int NotificationIntervalPosLength
		{
			get { return _smAudio.NotificationInterval; }
			set { _smAudio.NotificationInterval = value; }
		}

		/// <summary>
		/// Interval of the level notifications in ms (the audio library uses one interval for both).
		/// </summary>
		public int NotificationIntervalAudio
		{
			get { return _smAudio.NotificationInterval; }
			set { _smAudio.NotificationInterval = value; }
		}

		/// <summary>
		/// Whether the audio is heard while winding.
		/// </summary>
		public bool AudioFeedback { get; set; }

		/// <summary>
		/// Opens the audio of a dictation for correction.
		/// </summary>
		public void OpenForCorrection(string audioFilePath)
		{
			Trace.LogEnter("AudioManager", "OpenForCorrection", "{0}", audioFilePath);
			_context = SynchronizationContext.Current;
			_smAudio.Open(audioFilePath);
		}

		/// <summary>
		/// Closes the audio opened for correction.
		/// </summary>
		public void CloseForCorrection()
		{
			Trace.LogEnter("AudioManager", "CloseForCorrection");
			_smAudio.Close();
		}

		/// <summary>
		/// Plays the ranges of the list (row 0 start, row 1 end, in ms).
		/// </summary>
		public void PlayList(int[,] soundPlayList)
		{
			Trace.LogEnter("AudioManager", "PlayList");
			_smAudio.PlayList(soundPlayList);
		}

		/// <summary>
		/// Winds from one position to another; backward when <paramref name="to"/> is before <paramref name="from"/>.
		/// </summary>
		public void WindFromTo(int from, int to)
		{
			Trace.LogEnter("AudioManager", "WindFromTo", "{0}, {1}", from, to);
			_smAudio.WindFromTo(from, to);
		}

		/// <summary>
		/// Stops playing or winding.
		/// </summary>
		public void Stop()
		{
			Trace.LogEnter("AudioManager", "Stop");
			_smAudio.Stop();
			// The recorder's playing, winding and recording stop too (AudioManager.Recorder.cs).
			StopRecorder();
		}

		private void SmAudio_StateChanged(SmXAudioState smState)
		{
			AudioState state;
			switch (smState)
			{
				case SmXAudioState.Playing:
					state = AudioState.Playing;
					break;
				case SmXAudioState.FastForwarding:
					state = AudioState.FastForwarding;
					break;
				case SmXAudioState.Rewinding:
					state = AudioState.Rewinding;
					break;
				case SmXAudioState.Closed:
					state = AudioState.Closed;
					break;
				default:
					state = AudioState.Paused;
					break;
			}
			Raise(delegate
			{
				_state = state;
				Action<AudioState> handler = AudioStateChanged;
				if (handler != null)
				{
					handler(state);
				}
			});
		}

		private void SmAudio_PositionChanged(int position)
		{
			Raise(delegate
			{
				Action<int> handler = SoundPositionChanged;
				if (handler != null)
				{
					handler(position);
				}
			});
		}

		private void SmAudio_LevelChanged(int level)
		{
			Raise(delegate
			{
				Action<int> handler = VolumeChanged;
				if (handler != null)
				{
					handler(level);
				}
			});
		}

		private void Raise(Action action)
		{
			SynchronizationContext context = _context;
			if (context != null && SynchronizationContext.Current != context)
			{
				context.Post(delegate { action(); }, null);
			}
			else
			{
				action();
			}
		}
	}
}
