namespace SELive.ActivationStarter.Forms
{
    partial class FrmActivationStarterMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmActivationStarterMain));
            this.panFrame = new System.Windows.Forms.Panel();
            this.panInnerContent = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDummy = new System.Windows.Forms.Button();
            this.panFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // panFrame
            // 
            resources.ApplyResources(this.panFrame, "panFrame");
            this.panFrame.Controls.Add(this.panInnerContent);
            this.panFrame.Name = "panFrame";
            // 
            // panInnerContent
            // 
            resources.ApplyResources(this.panInnerContent, "panInnerContent");
            this.panInnerContent.Name = "panInnerContent";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDummy
            // 
            resources.ApplyResources(this.btnDummy, "btnDummy");
            this.btnDummy.Name = "btnDummy";
            this.btnDummy.UseVisualStyleBackColor = true;
            this.btnDummy.Leave += new System.EventHandler(this.btnDummy_Leave);
            // 
            // FrmActivationStarterMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDummy);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panFrame);
            this.Name = "FrmActivationStarterMain";
            this.panFrame.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panFrame;
        private System.Windows.Forms.Panel panInnerContent;
        internal System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDummy;
    }
}
