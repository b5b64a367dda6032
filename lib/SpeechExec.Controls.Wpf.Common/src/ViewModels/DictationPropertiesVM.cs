using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Common.ViewModels
{
	/// <summary>
	/// One dictation property in the panel.
	/// </summary>
	public class DictationPropertyVM : ObservableObject
	{
		private static readonly PropertyChangedEventArgs _ValueChangedArgs = CreateArgs<DictationPropertyVM>(o => o.Value);
		private string _value;

		/// <summary>The name shown.</summary>
		public string Name { get; set; }

		/// <summary>Whether the property must have a value.</summary>
		public bool IsMandatory { get; set; }

		/// <summary>The value.</summary>
		public string Value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					_value = value;
					RaisePropertyChanged(_ValueChangedArgs);
				}
			}
		}
	}

	/// <summary>
	/// The dictation properties shown beside an editor.
	/// </summary>
	public class DictationPropertiesVM : ObservableObject
	{
		private Action _commandAction;

		/// <summary>
		/// Creates the view model with no properties.
		/// </summary>
		public DictationPropertiesVM()
		{
			Properties = new ObservableCollection<DictationPropertyVM>();
			Command = new RelayCommand(() =>
			{
				if (_commandAction != null)
				{
					_commandAction();
				}
			});
		}

		/// <summary>
		/// The properties shown.
		/// </summary>
		public ObservableCollection<DictationPropertyVM> Properties { get; private set; }

		/// <summary>
		/// The panel's command (runs the registered action).
		/// </summary>
		public ICommand Command { get; private set; }

		/// <summary>
		/// Registers the action run when the panel's command is invoked.
		/// </summary>
		public void RegisterCommandAction(Action action)
		{
			_commandAction = action;
		}

		/// <summary>
		/// Checks the edited properties; returns the message to show, or an empty string when they are valid.
		/// </summary>
		public string ValidateDictationPropertyChanges()
		{
			string[] missing = Properties.Where(p => p.IsMandatory && string.IsNullOrWhiteSpace(p.Value)).Select(p => p.Name).ToArray();
			return missing.Length == 0 ? string.Empty : "These dictation properties need a value: " + string.Join(", ", missing);
		}
	}
}
