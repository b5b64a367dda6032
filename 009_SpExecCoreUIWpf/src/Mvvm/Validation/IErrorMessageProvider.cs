/*
 * Contract for reporting per-property errors along with change notification.
 */
using System.ComponentModel;

namespace SpExec.Core.UI.Wpf.Mvvm.Validation
{
    public interface IErrorMessageProvider : INotifyPropertyChanged
	{
	  bool HasError(string propertyName);
	}
}
