/*
 * Displays configuration text in a read-only rich text box, with a button that copies it to the
 * clipboard and a Close button. The ConfigInfo property reads and writes the box's text directly.
 * Close is also the form's Accept and Cancel button, so Enter and Esc both close it.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

#endregion

namespace SpeechExecLogTool.Forms
{
    internal class FrmConfigurationInfo : Form
    {
        #region Public methods
        internal FrmConfigurationInfo()
        {
            InitializeComponent();
        }

        #endregion

        #region Protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private methods
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmConfigurationInfo));
            this.rtbConfigInfo = new RichTextBox();
            this.btnCopyToClipboard = new UltraButton();
            this.btnClose = new UltraButton();
            this.SuspendLayout();
            // 
            // rtbConfigInfo
            // 
            resources.ApplyResources(this.rtbConfigInfo, "rtbConfigInfo");
            this.rtbConfigInfo.BackColor = Color.White;
            this.rtbConfigInfo.HideSelection = false;
            this.rtbConfigInfo.Name = "rtbConfigInfo";
            this.rtbConfigInfo.ReadOnly = true;
            // 
            // btnCopyToClipboard
            // 
            resources.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.UseFlatMode = DefaultableBoolean.False;
            this.btnCopyToClipboard.UseHotTracking = DefaultableBoolean.True;
            this.btnCopyToClipboard.UseOsThemes = DefaultableBoolean.True;
            this.btnCopyToClipboard.Click += new EventHandler(this.btnCopyToClipboard_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseFlatMode = DefaultableBoolean.False;
            this.btnClose.UseHotTracking = DefaultableBoolean.True;
            this.btnClose.UseOsThemes = DefaultableBoolean.True;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FrmConfigurationInfo
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.White;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.rtbConfigInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigurationInfo";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            // The second argument true keeps the text on the clipboard after the application
            // exits.
            Clipboard.SetDataObject(this.rtbConfigInfo.Text, true);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion


        #region Private properties
        #endregion


        #region Internal properties
        /// <summary>
        /// The text is not stored anywhere else, so a get returns what the box currently holds.
        /// </summary>
        internal string ConfigInfo
        {
            get
            {
                return rtbConfigInfo.Text;
            }
            set
            {
                rtbConfigInfo.Text = value;
            }
        }
        #endregion


        #region Private Fields
        private RichTextBox rtbConfigInfo;
        private Container m_components;
        private UltraButton btnCopyToClipboard;
        private UltraButton btnClose;
        #endregion
    }
}
