using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of the special instruction rules.
	/// </summary>
	public class SpecialInstructionCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public SpecialInstructionCanExecuteArgs(AudioState state, bool isFileNameSet, bool doesFileExist)
		{
			State = state;
			IsFileNameSet = isFileNameSet;
			DoesFileExist = doesFileExist;
		}

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }

		/// <summary>
		/// Whether the special instruction has a file name.
		/// </summary>
		public bool IsFileNameSet { get; private set; }

		/// <summary>
		/// Whether the special instruction file exists.
		/// </summary>
		public bool DoesFileExist { get; private set; }
	}
}
