/*
 * Progress dialog bound to a ProgressVM, with ShowControlBox turned off. Its window procedure
 * marks WM_CLOSE as handled, which keeps the window open, unless the view model currently shows a
 * Close or Retry option. The view model is kept in a field for that check.
 */
using System;
using System.Windows.Interop;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;
using static SpExec.Core.UI.Wpf.Windows.WndStyles;
using static SpExec.Core.UI.Wpf.Windows.WndMessages;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    /// <summary>
    /// Dialog showing progress information to the user.
    /// </summary>
    public partial class WndProgress : WndBase
    {
        private ProgressVM _viewModel;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewModel"></param>
        public WndProgress(ProgressVM viewModel) : base()
        {
            Trace.LogEnter(nameof(WndProgress), nameof(WndProgress));

            Initialize(viewModel);
        }

        /// <summary>
        /// Virtual, and called from the constructor, so an override in a derived dialog runs before
        /// that derived constructor's own body.
        /// </summary>
        protected virtual void Initialize(ProgressVM viewModel)
        {
            Trace.LogEnter(nameof(WndProgress), nameof(Initialize));

            InitializeComponent();
            this._viewModel = viewModel;

            this.DataContext = viewModel;
            this.ShowControlBox = false;
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch(msg)
            {
                case WM_CLOSE:
                    // Ignore the close request (X button) if "hard" close is not allowed.
                    Trace.LogDebug("WndProgress.WndProc({0})", msg);
                    // Example: with both flags false, handled is set and the close request is
                    // swallowed; if either flag is true, the message passes on to default
                    // handling.
                    if (!this._viewModel.IsCloseVisible && !this._viewModel.IsRetryVisible)
                    {
                        handled = true;
                    }
                    break;
            }
            // Returns zero in every case; only the handled flag decides whether a message is
            // consumed.
            return IntPtr.Zero;
        }
    }
}
