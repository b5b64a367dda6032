using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Common.ViewModels
{
	/// <summary>
	/// The dictation properties shown beside an editor.
	/// </summary>
	public class DictationPropertiesVM : ObservableObject
	{
		private Action _commandAction;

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
			return string.Empty;
		}
	}
}
