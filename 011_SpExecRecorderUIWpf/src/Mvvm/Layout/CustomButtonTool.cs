/*
 * Models a toolbar button bound to a command, and the one-argument constructor labels it with the
 * command's own Text.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Common.Tools;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
	/// <summary>
	/// Button in the toolbar that will execute an action
	/// </summary>
	public class CustomButtonTool : ButtonTool
	{
		#region Constructors

		public CustomButtonTool(CommandTool commandTool)
			: this(commandTool, commandTool.Text)
		{
			this.LogEnter();
		}

		public CustomButtonTool(CommandTool commandTool, string text)
			: base(commandTool, text)
		{
			this.LogEnter(text);
		}
		#endregion

		#region Public Member(s)

		/// <summary>
		/// Neither constructor assigns this path, so it stays null until a caller sets it.
		/// </summary>
		public string IconSource { get; set; }
		#endregion
	}
}
