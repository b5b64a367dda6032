using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
	/// <summary>Where the dictations of a profile were recorded.</summary>
	public enum DictationSource
	{
		/// <summary>Analog recorder or microphone.</summary>
		Analog,
		/// <summary>USB microphone.</summary>
		USB,
	}

	/// <summary>
	/// A user profile of the recognition engine: its name and the folder that holds it. Profiles
	/// with the same folder are the same profile.
	/// </summary>
	public sealed class DragonProfile : IEquatable<DragonProfile>
	{
		/// <summary>Creates the profile <paramref name="userName"/> kept in <paramref name="roamingFolderPath"/>.</summary>
		public DragonProfile(string userName, string roamingFolderPath)
		{
			UserName = userName;
			RoamingFolderPath = roamingFolderPath;
		}

		/// <summary>Name of the user.</summary>
		public string UserName { get; private set; }
		/// <summary>Folder of the profile.</summary>
		public string RoamingFolderPath { get; private set; }
		/// <summary>Recording source of the profile.</summary>
		public DictationSource DictationSource { get; set; }

		/// <summary>Folder of the profile's backup.</summary>
		public string BackupFolderPath
		{
			get { return Path.Combine(RoamingFolderPath, "backup"); }
		}

		/// <summary>Same folder, same profile.</summary>
		public bool Equals(DragonProfile other)
		{
			return other != null && string.Equals(Path.GetFullPath(RoamingFolderPath), Path.GetFullPath(other.RoamingFolderPath), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Same folder, same profile.</summary>
		public override bool Equals(object obj) { return Equals(obj as DragonProfile); }

		/// <summary>Hash of the folder.</summary>
		public override int GetHashCode() { return Path.GetFullPath(RoamingFolderPath).ToUpperInvariant().GetHashCode(); }

		/// <summary>The user name.</summary>
		public override string ToString() { return UserName; }
	}
}
