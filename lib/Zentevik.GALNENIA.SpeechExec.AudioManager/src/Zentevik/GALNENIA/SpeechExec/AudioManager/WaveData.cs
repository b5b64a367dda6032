using System;
using System.IO;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
	/// <summary>
	/// The PCM samples of a dictation in memory, edited by position in ms and written as a WAV file.
	/// </summary>
	internal class WaveData
	{
		private byte[] _data;

		private WaveData(int sampleRate, short channels, short bitsPerSample, byte[] data)
		{
			SampleRate = sampleRate;
			Channels = channels;
			BitsPerSample = bitsPerSample;
			_data = data;
		}

		public int SampleRate { get; private set; }

		public short Channels { get; private set; }

		public short BitsPerSample { get; private set; }

		private int BlockAlign
		{
			get { return Channels * BitsPerSample / 8; }
		}

		private int ByteRate
		{
			get { return SampleRate * BlockAlign; }
		}

		/// <summary>Length of the samples in ms.</summary>
		public int LengthMs
		{
			get { return (int)(_data.LongLength * 1000 / ByteRate); }
		}

		/// <summary>An empty dictation of the given format.</summary>
		public static WaveData Create(int sampleRate, short channels, short bitsPerSample)
		{
			return new WaveData(sampleRate, channels, bitsPerSample, new byte[0]);
		}

		/// <summary>Reads a PCM WAV file.</summary>
		public static WaveData Read(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
			{
				throw new InvalidDataException("Not a WAV file: " + path);
			}
			int sampleRate = 0;
			short channels = 0;
			short bits = 0;
			byte[] data = null;
			int offset = 12;
			while (offset + 8 <= bytes.Length)
			{
				string id = Encoding.ASCII.GetString(bytes, offset, 4);
				int size = BitConverter.ToInt32(bytes, offset + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(bytes, offset + 10);
					sampleRate = BitConverter.ToInt32(bytes, offset + 12);
					bits = BitConverter.ToInt16(bytes, offset + 22);
				}
				else if (id == "data")
				{
					size = Math.Min(size, bytes.Length - offset - 8);
					data = new byte[size];
					Buffer.BlockCopy(bytes, offset + 8, data, 0, size);
				}
				offset += 8 + size + (size & 1);
			}
			if (data == null || sampleRate <= 0 || channels <= 0 || bits <= 0)
			{
				throw new InvalidDataException("No PCM data in " + path);
			}
			return new WaveData(sampleRate, channels, bits, data);
		}

		/// <summary>Writes the samples as a PCM WAV file.</summary>
		public void Write(string path)
		{
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + _data.Length);
				writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);
				writer.Write(Channels);
				writer.Write(SampleRate);
				writer.Write(ByteRate);
				writer.Write((short)BlockAlign);
				writer.Write(BitsPerSample);
				writer.Write(Encoding.ASCII.GetBytes("data"));
				writer.Write(_data.Length);
				writer.Write(_data);
			}
		}

		/// <summary>Silence (zero samples) of the given length in ms.</summary>
		public byte[] Silence(int milliseconds)
		{
			return new byte[ToOffset(milliseconds)];
		}

		/// <summary>Puts samples in at a position; returns their length in ms.</summary>
		public int Insert(int positionMs, byte[] samples)
		{
			int at = Math.Min(ToOffset(positionMs), _data.Length);
			var data = new byte[_data.Length + samples.Length];
			Buffer.BlockCopy(_data, 0, data, 0, at);
			Buffer.BlockCopy(samples, 0, data, at, samples.Length);
			Buffer.BlockCopy(_data, at, data, at + samples.Length, _data.Length - at);
			_data = data;
			return ToMs(samples.Length);
		}

		/// <summary>Writes samples over the ones from a position, lengthening as needed; returns their length in ms.</summary>
		public int Overwrite(int positionMs, byte[] samples)
		{
			int at = Math.Min(ToOffset(positionMs), _data.Length);
			if (at + samples.Length > _data.Length)
			{
				var data = new byte[at + samples.Length];
				Buffer.BlockCopy(_data, 0, data, 0, at);
				_data = data;
			}
			Buffer.BlockCopy(samples, 0, _data, at, samples.Length);
			return ToMs(samples.Length);
		}

		/// <summary>Cuts the samples from start to end (ms) out and returns them.</summary>
		public byte[] Cut(int startMs, int endMs)
		{
			int start = Math.Min(ToOffset(startMs), _data.Length);
			int end = Math.Min(ToOffset(endMs), _data.Length);
			var cut = new byte[end - start];
			Buffer.BlockCopy(_data, start, cut, 0, cut.Length);
			var data = new byte[_data.Length - cut.Length];
			Buffer.BlockCopy(_data, 0, data, 0, start);
			Buffer.BlockCopy(_data, end, data, start, _data.Length - end);
			_data = data;
			return cut;
		}

		private int ToOffset(int milliseconds)
		{
			long offset = (long)Math.Max(0, milliseconds) * ByteRate / 1000;
			return (int)(offset - offset % BlockAlign);
		}

		private int ToMs(int bytes)
		{
			return (int)((long)bytes * 1000 / ByteRate);
		}
	}
}
