using System;
using System.Runtime.InteropServices;

namespace SpExec.Functionality.Execution
{
	/// <summary>
	/// Shows errors of the recorder to the user; implemented by the host.
	/// </summary>
	public interface IErrorDisplayer
	{
		/// <summary>
		/// Handles a device error raised when playback starts. Returns the exception to throw in its
		/// place, or null to throw the original one.
		/// </summary>
		Exception HandleDeviceOpenErrorDuringPlayback(COMException exception);

		/// <summary>
		/// Handles a device error raised when recording starts. Returns the exception to throw in its
		/// place, or null to throw the original one.
		/// </summary>
		Exception HandleDeviceOpenErrorDuringRecording(COMException exception);

		/// <summary>
		/// Shows an error that ended a command.
		/// </summary>
		void DisplayError(Exception exception);
	}
}
