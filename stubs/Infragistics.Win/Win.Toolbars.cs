// Stand-in for Infragistics WinForms (Infragistics.Win): members the toolbars and the recognition editors add to the shared types.
namespace Infragistics.Win
{
	public partial class ValueList
	{
		/// <summary>Creates a list; the key number is accepted and ignored.</summary>
		public ValueList(int key) : this() { }
	}
}

namespace Infragistics.Win
{
	public partial class ValueListItem
	{
		/// <summary>The bound list object the item stands for (a bound combo's item).</summary>
		public object ListObject { get; set; }
	}
}

namespace Infragistics.Win
{
	/// <summary>How tips are drawn (all as plain tips here).</summary>
	public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007, WindowsVista, Office2013 }
}

namespace Infragistics.Win.Misc
{
	public partial class UltraPanel
	{
		/// <summary>Application styling (ignored).</summary>
		public bool UseAppStyling { get; set; }
		/// <summary>Style library name (ignored).</summary>
		public string StyleLibraryName { get; set; }
		/// <summary>Style set name (ignored).</summary>
		public string StyleSetName { get; set; }
	}
}
