/*
 * Builds a fixed-size WinForms panel for a toolbar that hosts the WPF volume meter through an
 * ElementHost, with the given view model set as the meter's data context. The panel gets a rounded
 * border in the given color and a transparent background. The caller receives a descriptor whose
 * only content is the outer panel.
 */
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using System.Drawing;
using Infragistics.Win;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    class SRControlHelper
    {
        public const int VOLUME_METER_WIDTH = 214;
        public const int VOLUME_METER_HEIGHT = 30;

        internal static VolumeMeterHostDescriptor CreateVolumeMeterHostControlForToolbar(Color borderColor, SpExec.Core.UI.Wpf.Mvvm.Foundation.ObservableObject volumeMeterVM)
        {
            Infragistics.Win.Misc.UltraPanel meterPanel = new Infragistics.Win.Misc.UltraPanel();
            meterPanel.UseAppStyling = false;
            // The panel and the element host use the same 214 by 30 size constants, so the meter
            // fills the panel even before docking takes over.
            meterPanel.Size = new Size(VOLUME_METER_WIDTH, VOLUME_METER_HEIGHT);
            meterPanel.BorderStyle = UIElementBorderStyle.Rounded;
            meterPanel.Appearance.BorderColor = borderColor;
            meterPanel.Appearance.BorderAlpha = Alpha.UseAlphaLevel;           
            meterPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            meterPanel.Appearance.BackColorAlpha = Alpha.UseAlphaLevel;

            var volumeMeterHostDesc = new VolumeMeterHostDescriptor(meterPanel);
            var volumeMeter = new VolumeMeterControl();
            volumeMeter.DataContext = volumeMeterVM;
            var elementHost = new System.Windows.Forms.Integration.ElementHost();

            elementHost.Size = new System.Drawing.Size(VOLUME_METER_WIDTH, VOLUME_METER_HEIGHT);
            elementHost.BackColor = System.Drawing.Color.Black;
            elementHost.BackColorTransparent = true;
            elementHost.Child = volumeMeter;
            // Layout is suspended while the host is added to the panel's client area, then
            // recalculated once.
            meterPanel.SuspendLayout();
            meterPanel.ClientArea.Controls.Add(elementHost);
            meterPanel.ResumeLayout(false);
            meterPanel.PerformLayout();
            // Dock is set after the host is parented, so from then on it fills the client area.
            elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            return volumeMeterHostDesc;
        }
        
    }

    /// <summary>
    /// Carries only the outer panel; the meter is reached through the controls in the panel's
    /// client area.
    /// </summary>
    class VolumeMeterHostDescriptor
    {
        public UltraPanel ContainerPanel { get; private set; }

        public VolumeMeterHostDescriptor(UltraPanel containerPanel)
        {
            ContainerPanel = containerPanel;
        }
    }



}
