using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Tools
{
	/// <summary>
	/// A tool shown as a button: it runs its command tool's command and has a visibility and a
	/// tooltip.
	/// </summary>
	public class ButtonTool : Tool
	{
		private static readonly PropertyChangedEventArgs _IsVisibleChangedArgs = CreateArgs<ButtonTool>(o => o.IsVisible);
		private static readonly PropertyChangedEventArgs _ToolTipTextChangedArgs = CreateArgs<ButtonTool>(o => o.ToolTipText);

		private bool _isVisible;
		private string _toolTipText;

		/// <summary>
		/// A button for the command tool; its identifier is the command tool's, and the text is
		/// also its first tooltip.
		/// </summary>
		public ButtonTool(CommandTool commandTool, string text)
			: base(commandTool.ID, text)
		{
			Trace.LogEnter("ButtonTool", "ButtonTool", "{0}", text);
			CommandTool = commandTool;
			BaseToolTipText = text;
			_toolTipText = text;
			_isVisible = true;
		}

		/// <summary>
		/// The command the button runs, with its checked state.
		/// </summary>
		public CommandTool CommandTool { get; private set; }

		/// <summary>
		/// Whether the button is shown.
		/// </summary>
		public virtual bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				if (_isVisible != value)
				{
					_isVisible = value;
					RaisePropertyChanged(_IsVisibleChangedArgs);
				}
			}
		}

		/// <summary>
		/// Tooltip of the button.
		/// </summary>
		public virtual string ToolTipText
		{
			get { return _toolTipText; }
			set
			{
				if (_toolTipText != value)
				{
					_toolTipText = value;
					RaisePropertyChanged(_ToolTipTextChangedArgs);
				}
			}
		}

		/// <summary>
		/// The tooltip the button was created with, before anything was added to it.
		/// </summary>
		public string BaseToolTipText { get; private set; }
	}
}
