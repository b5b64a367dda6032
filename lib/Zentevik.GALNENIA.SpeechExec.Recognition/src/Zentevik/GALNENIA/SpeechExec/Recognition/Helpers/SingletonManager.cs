using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
	/// <summary>
	/// The engine objects of the process.
	/// </summary>
	public static class SingletonManager
	{
		private static readonly DragonWrapper _dragonWrapper = new DragonWrapper();
		private static readonly DragonProfileManager _profileManager = new DragonProfileManager();

		/// <summary>The engine wrapper.</summary>
		public static DragonWrapper DragonWrapper { get { return _dragonWrapper; } }

		/// <summary>The profile manager.</summary>
		public static DragonProfileManager DragonProfileManager { get { return _profileManager; } }
	}
}
