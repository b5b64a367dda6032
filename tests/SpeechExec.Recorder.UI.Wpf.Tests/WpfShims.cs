// Test-only stand-in for the one PresentationFramework type the recorder's view model names in its
// signatures (the audio settings command's parameter); Mono has no PresentationFramework.
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
