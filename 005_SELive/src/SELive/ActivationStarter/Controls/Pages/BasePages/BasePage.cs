using System.Windows.Forms;

namespace SELive.ActivationStarter.Controls.Pages.BasePages
{
	/// <summary>
	/// A page shown in the main window's content panel.
	/// </summary>
	public class BasePage : UserControl
	{
	}
}
