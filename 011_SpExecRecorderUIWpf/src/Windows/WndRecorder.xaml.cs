/*
 * The recorder window: on load it moves itself to the centre of the primary screen when no
 * screen's working area fully contains it, and in compact mode it docks its title strip above or
 * below the content as the window nears the top edge. Its WndProc turns WM_CLOSE into the view
 * model's exit command unless SilentClose set a flag first, and lets SystemShutdownInitiated
 * handlers refuse WM_QUERYENDSESSION. A barcode passed to ShowDialog is held in a field and raised
 * through BarcodeScanned on the next activation, after the audio device control is activated.
 * SetRecorderTemplate and FindRecorderControl both reach the control named "recorderControl"
 * inside RecorderWindowContent's template.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using SpExec.Core.UI.Wpf.Mvvm;
using SpExec.Core.UI.Wpf.Win32;
using SpExec.Core.UI.Wpf.Windows;
using SpExec.Controls.Wpf.Common.Controls;
using SpExec.Recorder.Resources;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Controls;
using SpExec.Recorder.UI.Wpf.Interfaces;
using SpExec.Recorder.UI.Wpf.Mvvm;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Conversion;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Audio;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Application = System.Windows.Application;

using System.Windows;
using System.Windows.Interop;

namespace SpExec.Recorder.UI.Wpf.Windows {
    /// <summary>
    /// Interaction logic for WndRecorder.xaml
    /// </summary>
    public partial class WndRecorder : WndBaseWithHelp, IBarcodeScan, IRecorderView {
        /// <summary>
        /// Barcode waiting to be delivered. ShowDialog sets it, and recorderWindow_Activated clears
        /// it before raising it, so it is raised at most once.
        /// </summary>
        private BarcodeScanArgs _barcodeScanArgs = null;
        /// <summary>
        /// Set only by SilentClose and never reset; while true, WM_CLOSE gets default processing
        /// instead of running the exit command.
        /// </summary>
        private bool _silentClose = false;

        public virtual event BarcodeScanEventHandler BarcodeScanned;
        /// <summary>
        /// Handlers may set Cancel on the shared args to refuse a session end; see
        /// OnSystemShutdownInitiated.
        /// </summary>
        public virtual event CancelEventHandler SystemShutdownInitiated;

        /// <summary>
        /// Defaults to false; WndRecorder_LocationChanged sets it to true while the compact title
        /// is docked below the content.
        /// </summary>
        public static readonly DependencyProperty IsBottomTitleProperty = DependencyProperty.Register("IsBottomTitle", typeof(bool), typeof(WndRecorder), new UIPropertyMetadata(false));

        public bool IsBottomTitle
        {
            get { return (bool)GetValue(IsBottomTitleProperty); }
            set { base.SetValue(IsBottomTitleProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the WndRecorder class.
        /// </summary>
        public WndRecorder() {
            Trace.LogEnter("WndRecorder", "WndRecorder");
            // InitializeComponent runs here, before the handlers are attached, so named elements
            // such as CompactRecorderWindowTitle already exist when they fire.
            Initialize();
            this.Loaded += WndRecorder_Loaded;
            this.LocationChanged += WndRecorder_LocationChanged;
        }

        /// <summary>
        /// check whether the Window is out of screen area after window loaded, and then adjust Window position
        /// </summary>
        private void WndRecorder_Loaded(object sender, RoutedEventArgs e) {
            Trace.LogEnter("WndRecorder", "WndRecorder_Loaded");
            var recorderWindow = sender as WndRecorder;
            var screens = System.Windows.Forms.Screen.AllScreens;

            // Only full containment counts, so a window that is partly outside every working area
            // is treated as off screen.
            System.Drawing.Rectangle rectangleWindow = new System.Drawing.Rectangle((int)recorderWindow.Left, (int)recorderWindow.Top, (int)recorderWindow.Width, (int)recorderWindow.Height);
            bool InScreenDisplay = false;

            for (int i = 0; i < screens.Length; i++) {
                var workingArea = screens[i].WorkingArea;
                // if the recorded Window's location coordinate is in the secondary screen area, keep the last opened position
                if (workingArea.Contains(rectangleWindow)) {
                    InScreenDisplay = true;
                    break;
                }
            }

            // Example: a primary screen 1920 wide and a window 400 wide give Left = 760; a window
            // wider or taller than the screen gives a negative start, which is clamped to 0.
            if (!InScreenDisplay) {
                var primaryScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                int startLeft = (primaryScreenBounds.Width - rectangleWindow.Width) / 2;
                recorderWindow.Left = (startLeft < 0) ? 0 : startLeft;

                int startTop = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - rectangleWindow.Height) / 2;
                recorderWindow.Top = (startTop < 0) ? 0 : startTop;
            }

        }

        private void WndRecorder_LocationChanged(object sender, EventArgs e) {
            Trace.LogEnter("WndRecorder", "WndRecorder_LocationChanged");
            try {
                // Only compact mode moves the title. A DataContext that is not a RecorderVM makes
                // the cast throw, and the catch below just logs it.
                if (((RecorderVM)this.DataContext).LayoutVM.UIMode == UIMode.Compact) {//Compact mode
                    if (DockPanel.GetDock(CompactRecorderWindowTitle) == Dock.Top) {
                        // The title moves below the content once the window's top goes above the
                        // screen's top edge, unless TitleBarInCompactMode is AlwaysDisplay.
                        if (this.Top < 0 && ((RecorderVM)this.DataContext).LayoutVM.TitleBarInCompactMode != TitleBarInCompactModeType.AlwaysDisplay) {
                            DockPanel.SetDock(CompactRecorderWindowTitle, Dock.Bottom);
                            DockPanel.SetDock(RecorderWindowContent, Dock.Bottom);

                            //adjust the Compact window title display for leftTransparentPanel/layoutControl mode
                            ContentControl compactRecorderWindowTitleSubContent = ((ContentControl)CompactRecorderWindowTitle.Template.FindName("CompactRecorderWindowTitleSubContent", CompactRecorderWindowTitle));
                            // FindName returns null when the template has no such part; the cast
                            // of null then fails on the next member access and lands in the catch.
                            Border compactTitleBorder = (Border)compactRecorderWindowTitleSubContent.Template.FindName("CompactTitleBorder", compactRecorderWindowTitleSubContent);
                            compactTitleBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                            IsBottomTitle = true;
                        }
                    }
                    else {
                        // The title returns to the top only when there is room for it above the
                        // window. Example: Top 30 with a title 24 high gives 6 > 0, so it moves;
                        // Top 20 keeps it at the bottom. The gap between this threshold and Top <
                        // 0 stops it flipping back and forth.
                        if (this.Top - CompactRecorderWindowTitle.ActualHeight > 0) {
                            DockPanel.SetDock(CompactRecorderWindowTitle, Dock.Top);
                            DockPanel.SetDock(RecorderWindowContent, Dock.Top);

                            //adjust the Compact window title display for leftTransparentPanel/layoutControl mode
                            ContentControl compactRecorderWindowTitleSubContent = ((ContentControl)CompactRecorderWindowTitle.Template.FindName("CompactRecorderWindowTitleSubContent", CompactRecorderWindowTitle));
                            Border compactTitleBorder = (Border)compactRecorderWindowTitleSubContent.Template.FindName("CompactTitleBorder", compactRecorderWindowTitleSubContent);
                            compactTitleBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                            IsBottomTitle = false;
                        }
                    }
                }
            }
            catch (Exception exp) {
                Trace.LogError(exp);
            }
        }

        public virtual void Initialize() {
            Trace.LogEnter("WndRecorder", "Initialize");
            InitializeComponent();
        }

        /// <summary>
        /// The flag must be set before Close, or WM_CLOSE would run the exit command instead of
        /// closing.
        /// </summary>
        public virtual void SilentClose() {
            Trace.LogEnter("WndRecorder", "SilentClose");
            _silentClose = true;
            Close();
        }

        /// <summary>
        /// Overrides the standard WndProc, because it needs to intercept the system notifications for application close and
        /// system close
        /// </summary>
        /// <param name="hwnd">Window's handle</param>
        /// <param name="msg">Windows message to intercept</param>
        /// <param name="wParam">first Windows message value to intercept</param>
        /// <param name="lParam">second Windows message value to intercept</param>
        /// <param name="handled">return back if the setting is OK or not</param>
        /// <returns>IntPtr.Zero</returns>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            switch (msg) {
                case (int)WindowsMessages.WM_CLOSE:
                    Trace.LogDebug("WndRecorder.WndProc({0}, {1})", msg, handled);
                    // Setting handled keeps default processing from closing the window here,
                    // leaving the close to the exit command; without a RecorderVM, the close goes
                    // ahead normally.
                    if (DataContext is RecorderVM && !_silentClose) {
                        ((RecorderVM)DataContext).AudioVM.ExitCommand.ExecuteIfEnabled();
                        handled = true;
                    }
                    break;
                case (int)WindowsMessages.WM_QUERYENDSESSION:
                    Trace.LogDebug("WndRecorder.WndProc({0}, {1})", msg, handled);
                    // When a handler cancels, handled makes the returned IntPtr.Zero the answer,
                    // and Windows reads a zero reply to WM_QUERYENDSESSION as a refusal to end the
                    // session.
                    if (OnSystemShutdownInitiated() == false)
                        handled = true;
                    break;
            }
            // The return value counts only when handled is true.
            return IntPtr.Zero;
        }

        public override void ActivateForm() {
            Trace.LogEnter("WndRecorder", "ActivateForm");
            // A minimized window is only restored; base activation runs only when the window is
            // not minimized.
            if (WindowState == WindowState.Minimized) {
                this.WindowState = WindowState.Normal;
            } else
                base.ActivateForm();
        }

        public void SetRecorderTemplate(ResourceDictionary dictionary, string styleKey) {
            Trace.LogEnter("WndRecorder", "SetRecorderTemplate", "{0}", styleKey);
            // A null dictionary or key does nothing. The dictionary is merged before the lookup so
            // Resources[styleKey] can resolve from it; each call adds one more merged dictionary.
            if (dictionary != null && styleKey != null) {
                Resources.MergedDictionaries.Add(dictionary);
                FrameworkElement recorderControl = FindRecorderControl();
                recorderControl.Style = (Style)Resources[styleKey];
            }
        }

        /// <summary>
        /// Utility function to get the RecorderControl
        /// </summary>
        /// <returns>RecorderControl</returns>
        public RecorderControl FindRecorderControl() {
            // ApplyTemplate builds the template if it has not been built yet, so FindName can find
            // the part even before the window has been shown.
            RecorderWindowContent.ApplyTemplate();
            return (RecorderControl)RecorderWindowContent.Template.FindName("recorderControl", RecorderWindowContent);
        }

        /// <summary>
        /// Overrides the standard ShowDialog() so we can transmit a first barcode.
        /// </summary>
        /// <param name="barcodeScanArgs">new barcode for a work</param>
        public virtual void ShowDialog(BarcodeScanArgs barcodeScanArgs) {
            Trace.LogEnter("WndRecorder", "ShowDialog");
            // Not raised here; recorderWindow_Activated forwards it after the window has been
            // activated and the device control has been started.
            _barcodeScanArgs = barcodeScanArgs;
            ShowDialogWithNoParent();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e) {
            Trace.LogEnter("WndRecorder", "btnMinimize_Click");
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Executes when this window is activated.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void recorderWindow_Activated(object sender, EventArgs e) {
            Trace.LogEnter("WndRecorder", "recorderWindow_Activated");

            // The type check skips a null DataContext or one of another type.
            if (DataContext is RecorderVM) {
                ((RecorderVM)DataContext).AudioVM.ActivateDeviceControl();
            }

            if (_barcodeScanArgs != null) {
                // Copy and clear before raising, so an activation during the handlers does not
                // deliver the same barcode twice.
                BarcodeScanArgs args = _barcodeScanArgs;
                _barcodeScanArgs = null;
                NewBarcodeScanned(args);
            }
        }

        private bool OnSystemShutdownInitiated() {
            Trace.LogEnter("WndRecorder", "OnSystemShutdownInitiated");
            // raise an event that session should end and decides if closing needs to be cancelled
            if (SystemShutdownInitiated != null) {
                // All handlers share one args object, so whatever Cancel value the last handler
                // leaves is the one that decides.
                CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
                SystemShutdownInitiated(this, cancelEventArgs);
                return !cancelEventArgs.Cancel;
            }
            // With no subscribers the session end is allowed.
            return true;
        }

        private void HeaderRectangle_MouseDown(object sender, MouseButtonEventArgs e) {
            Trace.LogEnter("WndRecorder", "HeaderRectangle_MouseDown");
            // DragMove is only called while the left button is pressed, letting the header drag
            // the window.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        ///  Needed to get the barcodes from BarcodeController
        /// </summary>
        /// <param name="barcodeArgs"></param>
        public void NewBarcodeScanned(BarcodeScanArgs barcodeArgs) {
            Trace.LogEnter("WndRecorder", "NewBarcodeScanned");
            // Raising the event with no subscribers would throw, hence the null check.
            if (BarcodeScanned != null) {
                BarcodeScanned(barcodeArgs);
            }
        }

        public WindowInteropHelper WindowInteropHelper
        {
            // A new helper is created on each access, wrapping this window.
            get { return new WindowInteropHelper(this); }
        }

        bool IBarcodeScan.IsActive
        {
            // Explicit interface member that reports the WPF Window.IsActive state.
            get { return this.IsActive; }
        }

    }

}
