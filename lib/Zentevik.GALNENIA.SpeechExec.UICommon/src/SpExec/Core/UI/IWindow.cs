using System.Windows.Forms;

namespace SpExec.Core.UI
{
	/// <summary>
	/// A window that can own dialogs.
	/// </summary>
	public interface IWindow : IWin32Window
	{
	}
}
