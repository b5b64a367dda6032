/*
 * Base WPF window that also serves the IWindow and WinForms IWin32Window contracts, so
 * WinForms-style callers can own, invoke and show it. The constructor hides it from the taskbar,
 * and once the native window exists, OnSourceInitialized installs a message hook, strips minimize
 * and maximize, copies the owner's icon and can remove the control box. The modal entry points
 * funnel into BaseWpfShowDialog, which marks the window modal, blocks until it closes, then fires
 * AfterShowDialogAsync handlers on thread-pool threads. Closing raises WindowClosed after WPF's
 * own close handling.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using SpExec.Core.UI.Wpf.WinAPI;
using SpExec.Core.UI.Wpf.Extensions;
using System.Drawing;
using SpeechExec.Core.WinAPI;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using System.Windows.Forms;

namespace SpExec.Core.UI.Wpf.Windows
{
    /// <summary>
    /// General window for WPF, in the MVVM pattern.
    /// Provides handling for Form/Dialog/Confirm/Message windows
    /// </summary>
    public class WndBase : Window, Windows.IWindow, System.Windows.Forms.IWin32Window
    {
        public WndBase()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "WndBase");
          ResizeMode = ResizeMode.CanResizeWithGrip;
          ShowInTaskbar = false;
          ShowControlBox = true;
          this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(WndBase_IsVisibleChanged);
        }

        void WndBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "WndBase_IsVisibleChanged");
          // Fires only on a real change to visible, not on hiding or on a repeated value.
          if ((this.IsVisible == true)&&(e.OldValue != e.NewValue))
          {
            WindowLoadedNotifier.NotifyWindowLoaded(this);
          }
        }

        #region Specific WPF GUI Related

        /// <summary>
        /// Removes the Maximize/Minimize boxes on the top right corner of the window.
        /// Must be called after OnSourceInitialized.
        /// </summary>
        protected void DisableMinimizeMaximizeButton()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "DisableMinimizeMaximizeButton");
          // Handle is IntPtr.Zero until the native window is created, which is why this must run
          // from OnSourceInitialized or later.
          IntPtr hwnd = this.Handle;
            int style = WinAPIHelperForWpf.GetWindowLong(hwnd, (int)WinAPIHelperForWpf.Constants.GWL_STYLE);
            // The style is read, masked and written back, so clearing the two box bits leaves
            // every other style bit as it was.
            style = style & ~(int)WinAPIHelperForWpf.Constants.WS_MAXIMIZEBOX;
            style = style & ~(int)WinAPIHelperForWpf.Constants.WS_MINIMIZEBOX;
            WinAPIHelperForWpf.SetWindowLong(hwnd, (int)WinAPIHelperForWpf.Constants.GWL_STYLE, style);
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "OnSourceInitialized");
            base.OnSourceInitialized(e);

            // The HwndSource exists only after base.OnSourceInitialized, so the hook must be added
            // after that call.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);

            // The constructor sets ShowInTaskbar to false, so windows lose minimize and maximize
            // unless a subclass sets it to true before this point.
            if (!ShowInTaskbar)
            {
                DisableMinimizeMaximizeButton();
            }

            // For dialog windows, we might want to get the icon from the owner window.
            if ((Owner != null) && (Owner.Icon != null))
            {
                this.Icon = Owner.Icon;
            }

            // ShowControlBox defaults to true, so the control box is removed only when a subclass
            // sets it to false.
            if (!ShowControlBox)
            {
                ObjectFactory.GetInstance<WinApiFunctionality>().RemoveControlBox(Handle);
            }
        }


        protected override void OnRender(DrawingContext drawingContext)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "OnRender");
            base.OnRender(drawingContext);
            //Nothing extra for now...
        }
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Returns zero without setting handled, so every message continues to normal
            // processing; subclasses override this to intercept messages.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Shows the window modal.
        /// </summary>
        /// <returns>null (if a technical problem occurred), true (if dialog result was true) or false (if the dialog result was false).</returns>
        public bool? ShowDialog()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "ShowDialog");
          // This hides Window.ShowDialog: calls through a WndBase reference throw, pushing callers
          // to the owner overloads or ShowDialogWithNoParent, though a call through a plain Window
          // reference still reaches the base method.
          throw new NotSupportedException("You must not use ShowDialog without specifying an owner!");
        }

        public virtual bool? ShowDialogWithNoParent()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "ShowDialogWithNoParent");
          bool? res = BaseWpfShowDialog();
          return res;
        }

        public virtual bool? ShowDialog(IntPtr ownerHandle)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "ShowDialog");
          WindowInteropHelper wndHelper = new WindowInteropHelper(this);
          // Taking the owner as a native handle lets a non-WPF window, such as a WinForms form,
          // own this dialog.
          wndHelper.Owner = ownerHandle;
          bool? res = BaseWpfShowDialog();
          return res;
        }

        public virtual bool? ShowDialog(Window owner)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "ShowDialog");
          Owner = owner;
          bool? res = BaseWpfShowDialog();
          return res;
        }

        public virtual void Hide()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "Hide");
          base.Hide();
        }

        public virtual void Show()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "Show");
          base.Show();
        }

        //Interface implementation (must be virtual)
        public virtual bool? DialogResult { get { return base.DialogResult; } set { base.DialogResult = value; } }

        /// <summary>
        /// The new virtual property hides FrameworkElement.DataContext for callers typed as WndBase
        /// but reads and writes the same underlying value.
        /// </summary>
        public virtual new object DataContext { get { return base.DataContext; } set { base.DataContext = value; } } 

        protected virtual bool? BaseWpfShowDialog()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "BaseWpfShowDialog");
            //Add nothing special for now
            IsModal = true;
           
            // IsModal was set before this blocking call, so code running while the dialog is open
            // sees it as modal; it stays true afterwards.
            bool? res = base.ShowDialog();
            // base.ShowDialog blocks until the window closes, so the async handlers start only
            // after the dialog has a result.
            OnAfterShowDialogAsync();
            
            return res;
        }

        /// <summary>
        /// Closes this window.
        /// </summary>
        public virtual void Close()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "Close");
            base.Close();
        }

        public event Action<Windows.IWindow> WindowClosed;

        public event Action<Windows.IWindow> AfterShowDialogAsync;

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs after base.OnClosed, so WPF's Closed event has already been raised when
            // WindowClosed handlers run.
            OnWindowClosed();
        }

        private void OnWindowClosed()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "OnWindowClosed");
            if (WindowClosed != null)
            {
                WindowClosed(this);
            }
        }

        private void OnAfterShowDialogAsync()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "OnAfterShowDialogAsync");
            if (AfterShowDialogAsync != null)
            {
                
                try
                {
                    //Get a list of every method attached to the delegate (every registered callback ...)
                    //and fire the delegate async event and handle in whatever thread
                    foreach (Delegate del in AfterShowDialogAsync.GetInvocationList())
                    {
                        Action<Windows.IWindow> ad = (Action<Windows.IWindow>)del;
                        // BeginInvoke queues each handler on a thread-pool thread, so handlers
                        // must marshal back, for example through Invoke, before touching the
                        // window. EndInvoke is never called, so their exceptions are not reported
                        // here, and the empty catch swallows any failure to start them.
                        ad.BeginInvoke(this, null, null);
                    }
                }
                catch { }
            }
        }

        public bool IsModal { get; private set; }


        public bool ShowControlBox { get; protected set; }
        #endregion



        #region Interface Windows.IWindow Member

        public virtual IntPtr Handle
        {
            // Creates a new helper on each call and returns IntPtr.Zero before the native window
            // exists.
            get { return new WindowInteropHelper(this).Handle; }
        }

        #region IWin32Window members
        public System.Windows.Forms.Cursor FormCursor
        {
            get
            {
                return Cursors.Default;
            }
            // The setter discards the value and the getter always returns the default cursor.
            set { }
        }

        public bool IsInvokeRequired { get { return !CheckAccess(); } }
        #endregion



        public virtual void ActivateForm()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "ActivateForm");
            Activate();
        }

        public void RefreshWindow()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "RefreshWindow");
            this.Refresh();
        }

        public object Invoke(Delegate method)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "Invoke");
            return Invoke(method, null);
        }

        public object Invoke(Delegate method, params object[] args)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBase", "Invoke");
            // Runs the delegate synchronously on the window's dispatcher thread and blocks the
            // caller until it returns.
            return Dispatcher.Invoke(method, args);
        }


        public bool IsDisposed { get { return false; } }

        public bool Disposing { get { return false; } }

        public Icon IconDrawing
        {
            get
            {
                return null;
            }
        }

        bool Windows.IWindow.IsVisible
        {
            get { return this.IsVisible; }
        }

        #endregion
    }
}
