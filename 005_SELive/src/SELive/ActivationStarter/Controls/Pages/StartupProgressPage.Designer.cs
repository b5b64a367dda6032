namespace SELive.ActivationStarter.Controls.Pages
{
    partial class StartupProgressPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProgressText = new System.Windows.Forms.Label();
            this.progProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblProgressText
            // 
            this.lblProgressText.AutoSize = true;
            this.lblProgressText.Location = new System.Drawing.Point(3, 40);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(155, 13);
            this.lblProgressText.TabIndex = 0;
            this.lblProgressText.Text = "Progress text. Do not localize it!";
            // 
            // progProgressBar
            // 
            this.progProgressBar.Location = new System.Drawing.Point(6, 11);
            this.progProgressBar.Name = "progProgressBar";
            this.progProgressBar.Size = new System.Drawing.Size(349, 23);
            this.progProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progProgressBar.TabIndex = 1;
            // 
            // StartupProgressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progProgressBar);
            this.Controls.Add(this.lblProgressText);
            this.Name = "StartupProgressControl";
            this.Size = new System.Drawing.Size(569, 81);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblProgressText;
        private System.Windows.Forms.ProgressBar progProgressBar;
    }
}
