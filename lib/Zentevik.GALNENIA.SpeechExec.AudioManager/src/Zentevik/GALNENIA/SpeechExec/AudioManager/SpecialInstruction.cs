using System;
using System.Diagnostics;
using System.IO;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The special instruction of a dictation: a separate audio file (e.g. a note for the typist)
	/// recorded and played beside the dictation. Recording writes silence of the recorded length
	/// as a PCM WAV file. While it records the state is MuteRecording, while it plays MutePlaying;
	/// when it stops it reports Stop and then Closed.
	/// </summary>
	public class SpecialInstruction
	{
		private readonly AudioManager _audioManager;
		private readonly Stopwatch _recordClock = new Stopwatch();
		private SmXAudio _player;
		private string _fileName;
		private AudioState _state = AudioState.Closed;

		internal SpecialInstruction(AudioManager audioManager)
		{
			_audioManager = audioManager;
		}

		/// <summary>Raised with the state of the special instruction.</summary>
		public event Action<AudioState> AudioStateChanged;

		/// <summary>Raised with the file name when it is set or the file is written or deleted.</summary>
		public event Action<string> SpecialInstructionFileExistenceChanged;

		/// <summary>Raised with the level (0..100) while it plays.</summary>
		public event Action<int> VolumeChanged;

		/// <summary>The path of the special instruction file; null for none.</summary>
		public string FileName
		{
			get { return _fileName; }
			set
			{
				Trace.LogEnter("SpecialInstruction", "FileName", "{0}", value);
				Stop();
				_fileName = value;
				RaiseExistenceChanged();
			}
		}

		/// <summary>The state of the special instruction.</summary>
		public AudioState State
		{
			get { return _state; }
		}

		/// <summary>Starts recording (replacing the file); does nothing without a file name.</summary>
		public void Record()
		{
			Trace.LogEnter("SpecialInstruction", "Record");
			Stop();
			if (string.IsNullOrEmpty(_fileName))
			{
				return;
			}
			_recordClock.Restart();
			SetState(AudioState.MuteRecording);
		}

		/// <summary>Plays the file; does nothing when it does not exist.</summary>
		public void Play()
		{
			Trace.LogEnter("SpecialInstruction", "Play");
			Stop();
			if (string.IsNullOrEmpty(_fileName) || !File.Exists(_fileName))
			{
				return;
			}
			if (_player == null)
			{
				_player = new SmXAudio();
				_player.StateChanged += Player_StateChanged;
				_player.LevelChanged += Player_LevelChanged;
			}
			_player.Open(_fileName);
			SetState(AudioState.MutePlaying);
			_player.PlayList(new int[,] { { 0 }, { _player.SoundLength } });
		}

		/// <summary>Stops recording (writing the file) or playing.</summary>
		public void Stop()
		{
			Trace.LogEnter("SpecialInstruction", "Stop");
			if (_state == AudioState.MuteRecording)
			{
				_recordClock.Stop();
				WaveData file = WaveData.Create(16000, 1, 16);
				file.Insert(0, file.Silence((int)_recordClock.ElapsedMilliseconds));
				file.Write(_fileName);
				EndRun();
				RaiseExistenceChanged();
			}
			else if (_state == AudioState.MutePlaying)
			{
				_player.Stop();
			}
		}

		/// <summary>Deletes the file.</summary>
		public void Delete()
		{
			Trace.LogEnter("SpecialInstruction", "Delete");
			Stop();
			if (!string.IsNullOrEmpty(_fileName) && File.Exists(_fileName))
			{
				if (_player != null)
				{
					_player.Close();
				}
				File.Delete(_fileName);
			}
			RaiseExistenceChanged();
		}

		private void Player_StateChanged(SmXAudioState smState)
		{
			if (smState == SmXAudioState.Ready && _state == AudioState.MutePlaying)
			{
				_audioManager.RaiseOnContext(EndRun);
			}
		}

		private void Player_LevelChanged(int level)
		{
			Action<int> handler = VolumeChanged;
			if (handler != null)
			{
				_audioManager.RaiseOnContext(delegate { handler(level); });
			}
		}

		private void EndRun()
		{
			SetState(AudioState.Stop);
			SetState(AudioState.Closed);
		}

		private void SetState(AudioState state)
		{
			_state = state;
			Action<AudioState> handler = AudioStateChanged;
			if (handler != null)
			{
				handler(state);
			}
		}

		private void RaiseExistenceChanged()
		{
			Action<string> handler = SpecialInstructionFileExistenceChanged;
			if (handler != null)
			{
				handler(_fileName);
			}
		}
	}
}
