// Stand-in for the vendor's audio library (SmXAudioLib, a COM server) and the sound device behind it.
// It opens a PCM WAV file, and plays play lists and winds over its timeline in real time on a timer,
// reporting the position and the level of the samples under it; no sound is output.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechMagic.SmXAudioLib
{
	/// <summary>State of the audio object.</summary>
	public enum SmXAudioState
	{
		/// <summary>No file open.</summary>
		Closed,
		/// <summary>A file is open and nothing runs.</summary>
		Ready,
		/// <summary>A play list is playing.</summary>
		Playing,
		/// <summary>Winding forward.</summary>
		FastForwarding,
		/// <summary>Winding backward.</summary>
		Rewinding
	}

	/// <summary>The lights of a SpeechMike.</summary>
	public enum SmXAudioLEDState
	{
		/// <summary>All off.</summary>
		SmLightOff,
		/// <summary>Recording light of on-line dictation.</summary>
		SmLightCombinationLocalOnline
	}

	/// <summary>
	/// The audio object: one open WAV file, its timeline and the device volume.
	/// </summary>
	public class SmXAudio
	{
		private readonly object m_lock = new object();
		private readonly Stopwatch m_clock = new Stopwatch();
		private Timer m_timer;
		private byte[] m_data;
		private int m_byteRate;
		private int m_blockAlign;
		private int m_bitsPerSample;
		private int[,] m_list;
		private int m_listIndex;
		private int m_segmentStart;
		private int m_segmentEnd;
		private int m_position;

		/// <summary>Creates the object (no file open).</summary>
		public SmXAudio()
		{
			State = SmXAudioState.Closed;
			NotificationInterval = 50;
			WindSpeed = 8;
			DefaultPlaybackDeviceVolume = 50;
		}

		/// <summary>Raised with the position (ms) every notification interval while running.</summary>
		public event Action<int> PositionChanged;

		/// <summary>Raised with the sample level (0..100) under the position while running.</summary>
		public event Action<int> LevelChanged;

		/// <summary>Raised when the state changes; Ready after a play list or a wind has ended.</summary>
		public event Action<SmXAudioState> StateChanged;

		/// <summary>The state.</summary>
		public SmXAudioState State { get; private set; }

		/// <summary>Length of the open file in ms.</summary>
		public int SoundLength { get; private set; }

		/// <summary>The current position in ms.</summary>
		public int Position { get { lock (m_lock) return m_position; } }

		/// <summary>Interval of the notifications in ms.</summary>
		public int NotificationInterval { get; set; }

		/// <summary>How many times faster than real time winding runs.</summary>
		public int WindSpeed { get; set; }

		/// <summary>Volume of the playback device (0..100).</summary>
		public int DefaultPlaybackDeviceVolume { get; set; }

		/// <summary>The SpeechMike lights.</summary>
		public SmXAudioLEDState LEDState { get; set; }

		/// <summary>Opens a PCM WAV file.</summary>
		public void Open(string path)
		{
			Close();
			byte[] bytes = File.ReadAllBytes(path);
			if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
			{
				throw new InvalidDataException("Not a WAV file: " + path);
			}
			int offset = 12;
			while (offset + 8 <= bytes.Length)
			{
				string id = Encoding.ASCII.GetString(bytes, offset, 4);
				int size = BitConverter.ToInt32(bytes, offset + 4);
				if (id == "fmt ")
				{
					m_byteRate = BitConverter.ToInt32(bytes, offset + 16);
					m_blockAlign = BitConverter.ToInt16(bytes, offset + 20);
					m_bitsPerSample = BitConverter.ToInt16(bytes, offset + 22);
				}
				else if (id == "data")
				{
					size = Math.Min(size, bytes.Length - offset - 8);
					m_data = new byte[size];
					Buffer.BlockCopy(bytes, offset + 8, m_data, 0, size);
				}
				offset += 8 + size + (size & 1);
			}
			if (m_data == null || m_byteRate <= 0)
			{
				throw new InvalidDataException("No PCM data in " + path);
			}
			SoundLength = (int)(m_data.LongLength * 1000 / m_byteRate);
			m_position = 0;
			SetState(SmXAudioState.Ready);
		}

		/// <summary>Closes the file.</summary>
		public void Close()
		{
			StopTimer();
			m_data = null;
			SoundLength = 0;
			if (State != SmXAudioState.Closed)
			{
				SetState(SmXAudioState.Closed);
			}
		}

		/// <summary>Plays the ranges of the list (row 0 start, row 1 end, in ms) one after another.</summary>
		public void PlayList(int[,] list)
		{
			if (list == null || list.GetLength(0) < 2 || list.GetLength(1) == 0)
			{
				return;
			}
			StopTimer();
			lock (m_lock)
			{
				m_list = list;
				m_listIndex = 0;
				StartSegment(list[0, 0], list[1, 0]);
			}
			SetState(SmXAudioState.Playing);
			StartTimer();
		}

		/// <summary>Winds from one position to another (backward when <paramref name="to"/> is before <paramref name="from"/>).</summary>
		public void WindFromTo(int from, int to)
		{
			StopTimer();
			lock (m_lock)
			{
				m_list = null;
				StartSegment(from, to);
			}
			SetState(to < from ? SmXAudioState.Rewinding : SmXAudioState.FastForwarding);
			StartTimer();
		}

		/// <summary>Stops playing or winding.</summary>
		public void Stop()
		{
			StopTimer();
			if (State != SmXAudioState.Closed && State != SmXAudioState.Ready)
			{
				SetState(SmXAudioState.Ready);
			}
		}

		/// <summary>Releases the device.</summary>
		public void Deinitialize()
		{
			Close();
		}

		/// <summary>Level (0..100) of the samples around a position.</summary>
		public int LevelAt(int positionMs)
		{
			byte[] data = m_data;
			if (data == null || m_blockAlign <= 0)
			{
				return 0;
			}
			long start = (long)positionMs * m_byteRate / 1000;
			start -= start % m_blockAlign;
			int window = Math.Max(m_blockAlign, m_byteRate / 50);
			int peak = 0;
			for (long i = Math.Max(0, start); i < Math.Min(data.LongLength - 1, start + window); i += m_blockAlign)
			{
				int sample = m_bitsPerSample >= 16 ? Math.Abs((int)BitConverter.ToInt16(data, (int)i)) * 100 / 32768 : Math.Abs(data[i] - 128) * 100 / 128;
				peak = Math.Max(peak, sample);
			}
			return peak;
		}

		private void StartSegment(int from, int to)
		{
			m_segmentStart = Math.Max(0, Math.Min(from, SoundLength));
			m_segmentEnd = Math.Max(0, Math.Min(to, SoundLength));
			m_position = m_segmentStart;
			m_clock.Restart();
		}

		private void StartTimer()
		{
			int interval = Math.Max(10, NotificationInterval);
			m_timer = new Timer(Tick, null, interval, interval);
		}

		private void StopTimer()
		{
			Timer timer = m_timer;
			m_timer = null;
			if (timer != null)
			{
				timer.Dispose();
			}
			m_clock.Stop();
		}

		private void Tick(object unused)
		{
			int position;
			bool finished = false;
			lock (m_lock)
			{
				if (m_timer == null)
				{
					return;
				}
				bool backward = m_segmentEnd < m_segmentStart;
				long elapsed = m_clock.ElapsedMilliseconds * (State == SmXAudioState.Playing ? 1 : Math.Max(1, WindSpeed));
				position = backward ? (int)Math.Max(m_segmentEnd, m_segmentStart - elapsed) : (int)Math.Min(m_segmentEnd, m_segmentStart + elapsed);
				if (position == m_segmentEnd)
				{
					if (m_list != null && m_listIndex + 1 < m_list.GetLength(1))
					{
						m_listIndex++;
						StartSegment(m_list[0, m_listIndex], m_list[1, m_listIndex]);
					}
					else
					{
						finished = true;
					}
				}
				m_position = position;
			}
			Action<int> positionChanged = PositionChanged;
			if (positionChanged != null)
			{
				positionChanged(position);
			}
			Action<int> levelChanged = LevelChanged;
			if (levelChanged != null)
			{
				levelChanged(State == SmXAudioState.Playing ? LevelAt(position) * DefaultPlaybackDeviceVolume / 50 : 0);
			}
			if (finished)
			{
				Stop();
			}
		}

		private void SetState(SmXAudioState state)
		{
			State = state;
			Action<SmXAudioState> handler = StateChanged;
			if (handler != null)
			{
				handler(state);
			}
		}
	}
}
