/*
 * Implements the window interface for the wizard's view model with no real window. Close only
 * counts, and the dialog methods return whatever DialogResult holds. Invoke runs the delegate at
 * once on the calling thread, and the two events drop every handler.
 */
using System;
using System.Drawing;
using SpExec.Core.UI.Wpf.Windows;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// The wizard's window as its view model sees it; counts Close.
    /// </summary>
    internal class FakeWindow : IWindow
    {
        /// <summary>
        /// Read by the wizard tests, which expect exactly one Close after the last page.
        /// </summary>
        internal int Closed;

        public IntPtr Handle { get { return IntPtr.Zero; } }
        public bool IsVisible { get { return true; } }
        public bool? ShowDialog(IntPtr ownerHandle) { return DialogResult; }
        public bool? ShowDialogWithNoParent() { return DialogResult; }
        public bool? DialogResult { get; set; }
        public object DataContext { get; set; }
        public void Show() { }
        public void Hide() { }
        public void Close() { Closed++; }
        public event Action<IWindow> WindowClosed { add { } remove { } }
        public event Action<IWindow> AfterShowDialogAsync { add { } remove { } }
        public System.Windows.Forms.Cursor FormCursor { get; set; }
        public bool IsInvokeRequired { get { return false; } }
        public void ActivateForm() { }
        public void RefreshWindow() { }
        /// <summary>
        /// With IsInvokeRequired false, calls meant for the UI thread run right away through
        /// DynamicInvoke.
        /// </summary>
        public object Invoke(Delegate method) { return method.DynamicInvoke(); }
        public object Invoke(Delegate method, params object[] args) { return method.DynamicInvoke(args); }
        public bool IsDisposed { get { return false; } }
        public bool Disposing { get { return false; } }
        public Icon IconDrawing { get { return null; } }
    }
}
