using SpExec.Recorder.Types.Audio;

namespace SpExec.Functionality.Recorder.Args
{
	/// <summary>
	/// The input of a rule that depends on the audio state alone.
	/// </summary>
	public class AudioStateCanExecuteArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public AudioStateCanExecuteArgs(AudioState state)
		{
			State = state;
		}

		/// <summary>
		/// The state of the audio.
		/// </summary>
		public AudioState State { get; private set; }
	}
}
