using System;
using System.ComponentModel;
using System.Windows.Input;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Tools
{
	/// <summary>
	/// A command with its identifier and text, and whether the function it starts is going on
	/// (shown as a checked button).
	/// </summary>
	public class CommandTool : ObservableObject
	{
		private static readonly PropertyChangedEventArgs _IsGoingOnChangedArgs = CreateArgs<CommandTool>(o => o.IsGoingOn);

		private bool _isGoingOn;

		/// <summary>
		/// A command tool without text.
		/// </summary>
		public CommandTool(Enum id, ICommand command)
			: this(id, null, command)
		{
		}

		/// <summary>
		/// A command tool with the given identifier, text and command.
		/// </summary>
		public CommandTool(Enum id, string text, ICommand command)
		{
			Trace.LogEnter("CommandTool", "CommandTool", "{0}, {1}", id, text);
			ID = id;
			Text = text;
			Command = command;
		}

		/// <summary>
		/// Identifier of the command.
		/// </summary>
		public Enum ID { get; private set; }

		/// <summary>
		/// Text of the command.
		/// </summary>
		public string Text { get; private set; }

		/// <summary>
		/// The command that is run.
		/// </summary>
		public ICommand Command { get; private set; }

		/// <summary>
		/// Whether the function the command starts is going on.
		/// </summary>
		public bool IsGoingOn
		{
			get { return _isGoingOn; }
			set
			{
				if (_isGoingOn != value)
				{
					_isGoingOn = value;
					RaisePropertyChanged(_IsGoingOnChangedArgs);
				}
			}
		}
	}
}
