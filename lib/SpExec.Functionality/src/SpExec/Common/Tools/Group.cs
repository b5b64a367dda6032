using System.Collections.ObjectModel;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Tools
{
	/// <summary>
	/// A named group of button tools. The group is visible while one of its tools is; a change
	/// of any of its tools is reported as a change of IsVisible.
	/// </summary>
	public class Group : ObservableObject
	{
		private static readonly PropertyChangedEventArgs _TextChangedArgs = CreateArgs<Group>(o => o.Text);
		private static readonly PropertyChangedEventArgs _IsVisibleChangedArgs = CreateArgs<Group>(o => o.IsVisible);

		private string _text;

		/// <summary>
		/// An empty group; the name is also its first text.
		/// </summary>
		public Group(string name)
		{
			Trace.LogEnter("Group", "Group", "{0}", name);
			Name = name;
			_text = name;
			Tools = new ObservableCollection<ButtonTool>();
		}

		/// <summary>
		/// Name (key) of the group.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Text shown for the group.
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
		/// The tools of the group, in the order they were added.
		/// </summary>
		public ObservableCollection<ButtonTool> Tools { get; private set; }

		/// <summary>
		/// Whether one of the tools is visible.
		/// </summary>
		public virtual bool IsVisible
		{
			get
			{
				foreach (ButtonTool tool in Tools)
				{
					if (tool.IsVisible)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Adds the tool at the end and makes this its group.
		/// </summary>
		public void AddTool(ButtonTool tool)
		{
			Trace.LogEnter("Group", "AddTool", "{0}", tool.ID);
			tool.Group = this;
			tool.PropertyChanged += delegate { RaisePropertyChanged(_IsVisibleChangedArgs); };
			Tools.Add(tool);
			RaisePropertyChanged(_IsVisibleChangedArgs);
		}
	}
}
