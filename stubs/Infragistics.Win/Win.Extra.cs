// Stand-in for the Infragistics WinForms appearance: the member the device configuration wizard
// (001) needs beyond Win.cs.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		/// <summary>Image drawn stretched behind the element (labels draw it).</summary>
		public Image ImageBackground { get; set; }
		/// <summary>Fore colour of the disabled element (ignored).</summary>
		public Color ForeColorDisabled { get; set; }
	}
}
