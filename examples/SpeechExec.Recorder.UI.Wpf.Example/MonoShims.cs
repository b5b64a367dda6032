// Compiled only off Windows: a stand-in for the one PresentationFramework type the recorder's view
// model names in its signatures (the audio settings command's parameter); Mono has no
// PresentationFramework.
using System;

namespace System.Windows.Interop
{
	public class WindowInteropHelper
	{
		public IntPtr Handle { get; set; }
	}
}

namespace System.Windows.Controls
{
}
