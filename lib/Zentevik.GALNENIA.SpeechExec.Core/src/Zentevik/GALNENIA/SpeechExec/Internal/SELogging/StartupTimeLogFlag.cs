namespace Zentevik.GALNENIA.SpeechExec.Internal.SELogging
{
	/// <summary>
	/// Shared by the Trace classes of all assemblies: the start-up banner is written once per process.
	/// </summary>
	public static class StartupTimeLogFlag
	{
		public static bool AssemblyInfoHasBeenLogged { get; set; }
	}
}
