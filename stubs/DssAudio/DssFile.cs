// Stand-in for the vendor's DSS/DS2 audio format library: reads the header of a dictation's audio
// file (who recorded it, its length, whether it is encrypted, the dictation's state) and splits a
// recording into two at a position. A file of the stand-in is one text line:
//
//   DSS vendor=Zentevik length=180000 encrypted=false state=Dictated
//
// (length in milliseconds). A file without that first word is no DSS file; a split writes two such
// files whose lengths add up to the original's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DssAudio
{
	/// <summary>
	/// The header of a DSS/DS2 file.
	/// </summary>
	public class DssFile
	{
		/// <summary>Who recorded the file (e.g. Zentevik or another vendor).</summary>
		public string Vendor { get; set; }
		/// <summary>Length of the recording in milliseconds.</summary>
		public long LengthMs { get; set; }
		/// <summary>The audio is encrypted.</summary>
		public bool Encrypted { get; set; }
		/// <summary>The dictation's state as stored in the file (e.g. Dictated).</summary>
		public string State { get; set; }

		/// <summary>The file was recorded by a Zentevik device or program.</summary>
		public bool IsZentevik { get { return string.Equals(Vendor, "Zentevik", StringComparison.OrdinalIgnoreCase); } }

		/// <summary>Reads the header; throws InvalidDataException for a file that is no DSS file.</summary>
		public static DssFile Open(string path)
		{
			string[] words = File.ReadAllText(path).Trim().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0] != "DSS")
			{
				throw new InvalidDataException("Not a DSS file: " + path);
			}
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 1; i < words.Length; i++)
			{
				int eq = words[i].IndexOf('=');
				if (eq > 0) { values[words[i].Substring(0, eq)] = words[i].Substring(eq + 1); }
			}
			string value;
			return new DssFile
			{
				Vendor = values.TryGetValue("vendor", out value) ? value : "",
				LengthMs = values.TryGetValue("length", out value) ? long.Parse(value, CultureInfo.InvariantCulture) : 0,
				Encrypted = values.TryGetValue("encrypted", out value) && bool.Parse(value),
				State = values.TryGetValue("state", out value) ? value : "Dictated"
			};
		}

		/// <summary>Writes the header to the file.</summary>
		public void Save(string path)
		{
			File.WriteAllText(path, string.Format(CultureInfo.InvariantCulture, "DSS vendor={0} length={1} encrypted={2} state={3}",
				Vendor, LengthMs, Encrypted ? "true" : "false", State));
		}

		/// <summary>
		/// Splits the recording at <paramref name="positionMs"/> into two files; throws when the
		/// position is not inside the recording.
		/// </summary>
		public void Split(long positionMs, string firstPath, string secondPath)
		{
			if (positionMs <= 0 || positionMs >= LengthMs)
			{
				throw new ArgumentOutOfRangeException("positionMs", "The split position must lie inside the recording.");
			}
			new DssFile { Vendor = Vendor, LengthMs = positionMs, Encrypted = Encrypted, State = State }.Save(firstPath);
			new DssFile { Vendor = Vendor, LengthMs = LengthMs - positionMs, Encrypted = Encrypted, State = State }.Save(secondPath);
		}
	}
}
