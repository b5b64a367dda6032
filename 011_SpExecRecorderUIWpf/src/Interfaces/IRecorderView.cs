using System.Windows.Interop;

namespace SpExec.Recorder.UI.Wpf.Interfaces {
    /// <summary>
    /// Interface for the recorder window.
    /// </summary>
    public interface IRecorderView {
        /// <summary>
        /// Gives callers access to the window's native handle.
        /// </summary>
        WindowInteropHelper WindowInteropHelper { get; }
    }
}
