/*
 * Startup activation dialog bound to a StartupActivationVM that keeps keyboard focus on a visible
 * child of the stacki panel. On load it focuses the first visible child and subscribes to that
 * child's visibility changes. If the focused child is hidden, focus moves to whichever child is
 * now first visible.
 */
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndStartupActivation : WndBaseWithHelp
    {
        public WndStartupActivation(StartupActivationVM vm) : base()
        {
            Trace.LogEnter(nameof(WndStartupActivation), nameof(WndStartupActivation));

            InitializeComponent();
            this.DataContext = vm;
            this.HelpId = 130;

            this.Loaded += new RoutedEventHandler(WndStartupActivation_Loaded);
        }

        /// <summary>
        /// Walks stacki's children in order and stops at the first visible one; if none is visible,
        /// nothing gets focus.
        /// </summary>
        private void SetFocusToFirstVisibleChild()
        {
            foreach (var child in this.stacki.Children)
            {
                if ((child as UIElement).Visibility == Visibility.Visible)
                {
                    (child as UIElement).IsVisibleChanged += FocusedChildVisibilityChanged;
                    (child as UIElement).Focus();
                    break;
                }
            }
        }

        private void WndStartupActivation_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusToFirstVisibleChild();
        }

        /// <summary>
        /// Ignores a child becoming visible; only hiding triggers a refocus.
        /// </summary>
        private void FocusedChildVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((sender as UIElement).Visibility != Visibility.Visible)
            {
                SetFocusToFirstVisibleChild();
            }
        }
    }
}
