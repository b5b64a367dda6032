using System.Text;
using SpExec.Recorder.Types.Audio;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager.ExtensionMethods
{
	/// <summary>
	/// Display texts of the audio states.
	/// </summary>
	public static class AudioStateExtension
	{
		/// <summary>
		/// The state as words, e.g. SpokenInstructionRecording gives "Spoken instruction recording".
		/// </summary>
		public static string ToDescription(this AudioState state)
		{
			string name = state.ToString();
			var text = new StringBuilder(name.Length + 8);
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				if (i > 0 && char.IsUpper(c))
				{
					text.Append(' ').Append(char.ToLowerInvariant(c));
				}
				else
				{
					text.Append(c);
				}
			}
			return text.ToString();
		}
	}
}
