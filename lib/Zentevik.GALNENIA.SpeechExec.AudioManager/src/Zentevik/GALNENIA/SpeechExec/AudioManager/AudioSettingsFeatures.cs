using System;
using SpExec.Recorder.Types.Audio;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The playback and recording settings of the recorder (0..100 each) and its behaviour switches.
	/// </summary>
	public class AudioSettingsFeatures
	{
		private readonly AudioManager _audioManager;
		private int _volume = 50;
		private int _balance = 50;
		private int _speed = 50;
		private int _tone = 50;
		private int _recordingVolume = 50;
		private AudioChannelMode _channelMode = AudioChannelMode.Stereo;

		internal AudioSettingsFeatures(AudioManager audioManager)
		{
			_audioManager = audioManager;
		}

		/// <summary>Raised with the new playback volume.</summary>
		public event Action<int> VolumeChanged;

		/// <summary>Raised with the new balance.</summary>
		public event Action<int> BalanceChanged;

		/// <summary>Raised with the new playback speed.</summary>
		public event Action<int> SpeedChanged;

		/// <summary>Raised with the new tone.</summary>
		public event Action<int> ToneChanged;

		/// <summary>Raised with the new recording volume.</summary>
		public event Action<int> RecordingVolumeChanged;

		/// <summary>Raised with the channel mode whenever it is set (also to the same value, which applies it again).</summary>
		public event Action<AudioChannelMode> ChannelModeChanged;

		/// <summary>Raised when the preferences dialog is asked for, with the parent window handle and whether the recorder asks.</summary>
		public event Action<int, bool> PreferencesDialogRequested;

		/// <summary>Playback volume.</summary>
		public int Volume
		{
			get { return _volume; }
			set { Set(ref _volume, value, VolumeChanged); }
		}

		/// <summary>Balance (0 left, 50 centre, 100 right).</summary>
		public int Balance
		{
			get { return _balance; }
			set { Set(ref _balance, value, BalanceChanged); }
		}

		/// <summary>Playback speed (50 normal).</summary>
		public int Speed
		{
			get { return _speed; }
			set { Set(ref _speed, value, SpeedChanged); }
		}

		/// <summary>Tone (50 neutral).</summary>
		public int Tone
		{
			get { return _tone; }
			set { Set(ref _tone, value, ToneChanged); }
		}

		/// <summary>Recording volume.</summary>
		public int RecordingVolume
		{
			get { return _recordingVolume; }
			set { Set(ref _recordingVolume, value, RecordingVolumeChanged); }
		}

		/// <summary>Which channels of a stereo dictation are played.</summary>
		public AudioChannelMode ChannelMode
		{
			get { return _channelMode; }
			set
			{
				_channelMode = value;
				Action<AudioChannelMode> handler = ChannelModeChanged;
				if (handler != null)
				{
					handler(value);
				}
			}
		}

		/// <summary>Whether playback goes on after the position was moved while playing or winding.</summary>
		public bool AutoResumePlaybackAfterPosChange { get; set; }

		/// <summary>Whether putting a SpeechMike Premium on the desk stops recording.</summary>
		public bool SpeechMikePremium_AutoStopAfterPutOnDesk { get; set; }

		/// <summary>Whether the device's command button records spoken instructions.</summary>
		public bool EnableCMDForSpokenInstruction { get; set; }

		/// <summary>
		/// Asks for the preferences dialog of the audio device. The device stand-in has none: the
		/// request is passed on through <see cref="PreferencesDialogRequested"/>.
		/// </summary>
		public void ShowPreferencesDialog(int parentWindowHandle, bool isRecorder)
		{
			Trace.LogEnter("AudioSettingsFeatures", "ShowPreferencesDialog", "{0}, {1}", parentWindowHandle, isRecorder);
			Action<int, bool> handler = PreferencesDialogRequested;
			if (handler != null)
			{
				handler(parentWindowHandle, isRecorder);
			}
		}

		private static void Set(ref int field, int value, Action<int> changed)
		{
			value = Math.Max(0, Math.Min(100, value));
			if (field != value)
			{
				field = value;
				if (changed != null)
				{
					changed(value);
				}
			}
		}
	}
}
