using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
    /// <summary>
    /// The smart-key licence of the program: whether one was taken, its state, the key's serial
    /// number and the time left.
    /// </summary>
    public class FrmLicInfo : Form
    {
        private readonly Label _lblInfo = new Label { Dock = DockStyle.Fill, Name = "lblInfo" };

        /// <summary>The window.</summary>
        public FrmLicInfo()
        {
            Name = "FrmLicInfo";
            Text = "License";
            ClientSize = new System.Drawing.Size(320, 120);
            Controls.Add(_lblInfo);
        }

        /// <summary>The text shown.</summary>
        public string InfoText => _lblInfo.Text;

        /// <summary>Shows the licence taken from the smart key.</summary>
        public void SetLicenseInfo(bool acquired, DongleLicenseState state, string serialNumber, TimeSpan remaining)
        {
            Trace.LogEnter(nameof(FrmLicInfo), nameof(SetLicenseInfo), "{0}, {1}", acquired, state);
            _lblInfo.Text = acquired
                ? string.Format("{0}\nSerial number: {1}\nRemaining: {2} days", state, serialNumber, (int)remaining.TotalDays)
                : state.ToString();
        }
    }
}
