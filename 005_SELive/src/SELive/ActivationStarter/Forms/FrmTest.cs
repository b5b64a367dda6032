/*
 * Designer-built test window that shows the command-line arguments read-only and lets the user
 * pick the Dictation or Transcription role with two radio buttons. The role property maps the
 * checked button to SERole and back, and the constructor starts in Dictation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Forms
{
	public class FrmTest : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;		// Required designer variable.
		private System.Windows.Forms.Label lblCommandLine;
		private System.Windows.Forms.TextBox txtCommandLine;
		private System.Windows.Forms.GroupBox grpRole;
		private System.Windows.Forms.RadioButton radTrans;
		private System.Windows.Forms.RadioButton radDictate;
		private System.Windows.Forms.GroupBox grpInstalledApps;
		private System.Windows.Forms.Label lblOverride;

		public FrmTest()
		{
			InitializeComponent();
			// Set after InitializeComponent, because the radio buttons exist only once it has run;
			// it makes the role read back as Dictation.
			this.radDictate.Checked = true;
		}

		public string[] CommandLineArguments
		{
			set
			{
				// Each array element becomes one line of the multiline text box.
				this.txtCommandLine.Lines = value;
			}
		}

		public SERole SEAppRole
		{
			get
			{
				// Any state where Dictate is unchecked reads as Transcription.
				return radDictate.Checked ? SERole.Dictation : SERole.Transcription;
			}

			// Checking one radio button unchecks the other, since both sit in the same group box.
			set
			{
				(value == SERole.Dictation ? radDictate : radTrans).Checked = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( this.components != null )
				{
					this.components.Dispose();
				}
			}

			// Called on both paths, so the base form frees its own resources even when disposing
			// is false.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCommandLine = new System.Windows.Forms.Label();
			this.txtCommandLine = new System.Windows.Forms.TextBox();
			this.grpRole = new System.Windows.Forms.GroupBox();
			this.radTrans = new System.Windows.Forms.RadioButton();
			this.radDictate = new System.Windows.Forms.RadioButton();
			this.grpInstalledApps = new System.Windows.Forms.GroupBox();
			this.lblOverride = new System.Windows.Forms.Label();
			this.grpRole.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCommandLine
			// 
			this.lblCommandLine.AutoSize = true;
			this.lblCommandLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lblCommandLine.Location = new System.Drawing.Point(11, 10);
			this.lblCommandLine.Name = "lblCommandLine";
			this.lblCommandLine.Size = new System.Drawing.Size(115, 17);
			this.lblCommandLine.TabIndex = 0;
			this.lblCommandLine.Text = "Command-line:";
			// 
			// txtCommandLine
			// 
			this.txtCommandLine.BackColor = System.Drawing.Color.White;
			this.txtCommandLine.Location = new System.Drawing.Point(77, 31);
			this.txtCommandLine.Multiline = true;
			this.txtCommandLine.Name = "txtCommandLine";
			this.txtCommandLine.ReadOnly = true;
			this.txtCommandLine.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtCommandLine.Size = new System.Drawing.Size(640, 54);
			this.txtCommandLine.TabIndex = 1;
			// 
			// grpRole
			// 
			this.grpRole.Controls.Add(this.radTrans);
			this.grpRole.Controls.Add(this.radDictate);
			this.grpRole.Location = new System.Drawing.Point(77, 117);
			this.grpRole.Name = "grpRole";
			this.grpRole.Size = new System.Drawing.Size(640, 46);
			this.grpRole.TabIndex = 3;
			this.grpRole.TabStop = false;
			this.grpRole.Text = "Role";
			// 
			// radTrans
			// 
			this.radTrans.AutoSize = true;
			this.radTrans.Location = new System.Drawing.Point(118, 19);
			this.radTrans.Name = "radTrans";
			this.radTrans.Size = new System.Drawing.Size(52, 17);
			this.radTrans.TabIndex = 1;
			this.radTrans.TabStop = true;
			this.radTrans.Text = "Trans";
			this.radTrans.UseVisualStyleBackColor = true;
			// 
			// radDictate
			// 
			this.radDictate.AutoSize = true;
			this.radDictate.Location = new System.Drawing.Point(6, 19);
			this.radDictate.Name = "radDictate";
			this.radDictate.Size = new System.Drawing.Size(59, 17);
			this.radDictate.TabIndex = 0;
			this.radDictate.TabStop = true;
			this.radDictate.Text = "Dictate";
			this.radDictate.UseVisualStyleBackColor = true;
			// 
			// grpInstalledApps
			// 
			this.grpInstalledApps.Location = new System.Drawing.Point(77, 180);
			this.grpInstalledApps.Name = "grpInstalledApps";
			this.grpInstalledApps.Size = new System.Drawing.Size(640, 180);
			this.grpInstalledApps.TabIndex = 4;
			this.grpInstalledApps.TabStop = false;
			this.grpInstalledApps.Text = "Installed applications";
			// 
			// lblOverride
			// 
			this.lblOverride.AutoSize = true;
			this.lblOverride.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lblOverride.Location = new System.Drawing.Point(9, 94);
			this.lblOverride.Name = "lblOverride";
			this.lblOverride.Size = new System.Drawing.Size(117, 17);
			this.lblOverride.TabIndex = 5;
			this.lblOverride.Text = "Override input:";
			// 
			// FrmTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(729, 372);
			this.Controls.Add(this.lblOverride);
			this.Controls.Add(this.grpInstalledApps);
			this.Controls.Add(this.grpRole);
			this.Controls.Add(this.txtCommandLine);
			this.Controls.Add(this.lblCommandLine);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTest";
			this.Text = "Test values, do not localize anything in this window!";
			this.grpRole.ResumeLayout(false);
			this.grpRole.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
