/*
 * Keeps a header scroll viewer in step with the content scroll viewer on every content scroll.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALNENIA.SpeechAir.Editor
{
    public partial class SettingListEditorControl : UserControl
    {
        public SettingListEditorControl()
        {
            InitializeComponent();
        }

        #region UI

        private void ContentScrollView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Width not in the viewport, such as a vertical scrollbar (300 - 283 = 17), clamped at
            // 0.
            RightScollbarWidthPlaceholder.Width = Math.Max(0,
                ContentScrollView.ActualWidth - ContentScrollView.ViewportWidth);
            HeaderScrollView.ScrollToHorizontalOffset(e.HorizontalOffset);
        }

        #endregion
    }
}
