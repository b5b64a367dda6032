using System;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Tools
{
	/// <summary>
	/// A named item of a toolbar or menu, identified by an enum value.
	/// </summary>
	public class Tool : ObservableObject
	{
		private static readonly PropertyChangedEventArgs _TextChangedArgs = CreateArgs<Tool>(o => o.Text);
		private static readonly PropertyChangedEventArgs _GroupChangedArgs = CreateArgs<Tool>(o => o.Group);

		private string _text;
		private Group _group;

		/// <summary>
		/// A tool without text.
		/// </summary>
		public Tool(Enum id)
			: this(id, null)
		{
		}

		/// <summary>
		/// A tool with the given identifier and text.
		/// </summary>
		public Tool(Enum id, string text)
		{
			Trace.LogEnter("Tool", "Tool", "{0}, {1}", id, text);
			ID = id;
			_text = text;
		}

		/// <summary>
		/// Identifier of the tool; tools are looked up by it.
		/// </summary>
		public Enum ID { get; private set; }

		/// <summary>
		/// Text shown for the tool.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set
			{
				if (_text != value)
				{
					_text = value;
					RaisePropertyChanged(_TextChangedArgs);
				}
			}
		}

		/// <summary>
		/// The group the tool was added to, or null.
		/// </summary>
		public Group Group
		{
			get { return _group; }
			internal set
			{
				if (_group != value)
				{
					_group = value;
					RaisePropertyChanged(_GroupChangedArgs);
				}
			}
		}
	}
}
