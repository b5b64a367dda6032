// Stand-in for the USB bus and the driver of the pocket memo (DPM) recorders: which recorders are
// plugged in. It keeps them in a small XML file, so a run or a test can plug a recorder in or pull
// it out by writing the file. The file path comes from PocketMemoBus.FilePath, else the environment
// variable DPM_DEVICES_FILE. No file (or no path) means no recorder is connected. A recorder's
// recordings are the files of its folder.
//
// <pocketmemos>
//   <device id="1" model="DPM8000" serial="DPM0001" firmware="1.20" folder="/path/of/its/recordings" />
// </pocketmemos>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace DPMDevices
{
	/// <summary>
	/// A pocket memo plugged in: its id on the bus, model name, serial number and firmware.
	/// </summary>
	public class PocketMemo
	{
		/// <summary>Id of the recorder on the bus.</summary>
		public long Id { get; set; }
		/// <summary>Model name (e.g. DPM8000).</summary>
		public string Model { get; set; }
		/// <summary>Serial number.</summary>
		public string Serial { get; set; }
		/// <summary>Firmware version.</summary>
		public string Firmware { get; set; }
		/// <summary>The folder holding the recordings (null: none).</summary>
		public string Folder { get; set; }

		/// <summary>The recordings on the recorder (DSS/DS2 files of its folder).</summary>
		public string[] Recordings()
		{
			if (String.IsNullOrEmpty(Folder) || !Directory.Exists(Folder)) { return new string[0]; }
			return Directory.GetFiles(Folder).Where(f => f.EndsWith(".dss", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".ds2", StringComparison.OrdinalIgnoreCase))
				.OrderBy(f => f, StringComparer.Ordinal).ToArray();
		}
	}

	/// <summary>
	/// The connected pocket memos, read from the device file; a watcher reports recorders plugged in
	/// and pulled out.
	/// </summary>
	public class PocketMemoBus : IDisposable
	{
		/// <summary>The environment variable that names the device file.</summary>
		public const string FileVariable = "DPM_DEVICES_FILE";

		private readonly Dictionary<long, PocketMemo> m_known = new Dictionary<long, PocketMemo>();
		private SynchronizationContext m_context;
		private Timer m_timer;

		/// <summary>The device file set by the host; null falls back to the environment variable.</summary>
		public static string FilePath { get; set; }

		/// <summary>The device file in use, or null.</summary>
		public static string CurrentFile
		{
			get { return FilePath ?? Environment.GetEnvironmentVariable(FileVariable); }
		}

		/// <summary>A recorder was plugged in.</summary>
		public event Action<PocketMemo> Connected;

		/// <summary>A recorder (its id) was pulled out.</summary>
		public event Action<long> Disconnected;

		/// <summary>The recorders plugged in now (read afresh on each call).</summary>
		public static List<PocketMemo> Devices()
		{
			string path = CurrentFile;
			if (String.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return new List<PocketMemo>();
			}
			return XDocument.Load(path).Root.Elements("device").Select(e => new PocketMemo
			{
				Id = (long?)e.Attribute("id") ?? 0,
				Model = (string)e.Attribute("model"),
				Serial = (string)e.Attribute("serial"),
				Firmware = (string)e.Attribute("firmware"),
				Folder = (string)e.Attribute("folder")
			}).ToList();
		}

		/// <summary>
		/// Watches the device file every <paramref name="intervalMs"/> milliseconds; the events come
		/// on the thread that called Start when it has a synchronization context (a window's thread).
		/// </summary>
		public void Start(int intervalMs)
		{
			m_context = SynchronizationContext.Current;
			Poll();
			m_timer = new Timer(delegate { Report(); }, null, intervalMs, intervalMs);
		}

		/// <summary>Compares the file with the recorders known and raises the events now.</summary>
		public void Poll()
		{
			List<PocketMemo> now;
			try
			{
				now = Devices();
			}
			catch (Exception)
			{
				// A file being written is read again at the next look.
				return;
			}
			List<PocketMemo> connected = new List<PocketMemo>();
			List<long> disconnected = new List<long>();
			lock (m_known)
			{
				foreach (PocketMemo device in now)
				{
					if (!m_known.ContainsKey(device.Id)) { m_known[device.Id] = device; connected.Add(device); }
				}
				foreach (long id in m_known.Keys.ToList())
				{
					if (!now.Any(d => d.Id == id)) { m_known.Remove(id); disconnected.Add(id); }
				}
			}
			foreach (long id in disconnected) { Disconnected?.Invoke(id); }
			foreach (PocketMemo device in connected) { Connected?.Invoke(device); }
		}

		private void Report()
		{
			if (m_context != null) { m_context.Post(delegate { Poll(); }, null); }
			else { Poll(); }
		}

		/// <summary>Stops watching.</summary>
		public void Dispose()
		{
			if (m_timer != null) { m_timer.Dispose(); m_timer = null; }
		}
	}
}
