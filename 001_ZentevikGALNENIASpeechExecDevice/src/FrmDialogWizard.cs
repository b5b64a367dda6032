using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
	/// <summary>
	/// Dialog hosting the device configuration wizard.
	/// </summary>
	public class FrmDialogWizard : FrmBase
	{
        private IWizardControl wizardControl;
        private Zentevik.GALNENIA.SpeechExec.AudioManager.Enums.SpeechMikeDeviceType deviceType;
        private bool _openedFromNewUserWizard;

        public event TemplatedDelegate<bool, bool> SetHandsFreeMode;
        public event TemplatedEmptyDelegate<bool> GetHandsFreeMode;
        public event VoidDelegate ReInitializeAudioControl;

		private Infragistics.Win.Misc.UltraButton btnBack;
		private Infragistics.Win.Misc.UltraButton btnNext;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraLabel lbTitle;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Infragistics.Win.Misc.UltraPanel panWizardControl;

        /// <summary>
        /// DEVICE_TYPE_UNKNOWN falls into the default branch, which shows the SpeechMike wizard.
        /// </summary>
        public FrmDialogWizard()
			: this(SpeechMikeDeviceType.DEVICE_TYPE_UNKNOWN)
		{
		}

        /// <summary>
        /// Cancelled is the default, so closing the dialog by any other path leaves this value
        /// unchanged.
        /// </summary>
        private enDevConfWizResult RetVal = enDevConfWizResult.Cancelled;

		/// <summary>
		/// Initializes a new instance of the <see cref="FrmDialogWizard"/> class.
		/// </summary>
		/// <param name="devType">Type of the dev.</param>
		/// <param name="openedFromNewUserWizard">if set to <c>true</c> [opened from new user wizard].</param>
        public FrmDialogWizard(SpeechMikeDeviceType devType, bool openedFromNewUserWizard = false)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // RS390 style form, make sure we do not display the first transparent
			this.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
            RestoreSizeInFirstPaint = false;
            _openedFromNewUserWizard = openedFromNewUserWizard;

            // display SpeechMike Wizard by default or FootControl Wizard, dependending on the coming parameter
			switch (devType)
			{
				case SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL:
				{
					FootControlWizard wiz = new FootControlWizard();
                    wiz.Dock = DockStyle.Fill;
					// Only the FootControl wizard forwards hands-free and re-initialize requests
					// to this form; the SpeechMike branch subscribes to none of them.
					wiz.GetHandsFreeMode += new TemplatedEmptyDelegate<bool>(wizardControl_GetHandsFreeMode);
					wiz.SetHandsFreeMode += new TemplatedDelegate<bool, bool>(wizardControl_SetHandsFreeMode);
					wiz.ReInitializeAudioControl += new VoidDelegate(wizardControl_ReInitializeAudioControl);

					// subscribe to the wizards radioButton event to enable the next button
					wiz.RadioButtonCheckedChanged += radioBtnCheckedChanged;

					this.panWizardControl.ClientArea.Controls.Add(wiz);
					this.wizardControl = wiz;

					this.Text = DevConfWizResources.TITLE_FOOTCONTROL_WIZARD;
					this.Icon = DevConfWizResources.ICON_FOOTCONTROL;

					//make the window a bit bigger
					Width = Width + 101;
					Height = Height + 14;
					this.lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_FOOTCONTROL;
					break;
				}
				default:
				{
					SpeechMikeWizard wiz = new SpeechMikeWizard();
                    wiz.Dock = DockStyle.Fill;

					this.panWizardControl.ClientArea.Controls.Add(wiz);
					this.wizardControl = wiz;

					this.Text = DevConfWizResources.TITLE_SPEECHMIKE_WIZARD;
					this.Icon = DevConfWizResources.ICON_SPEECHMIKE;
	
					break;
				}
			}

			// store the device type for successful/unsuccesful transfer
			deviceType = devType;
		} // FrmDialogWizard(SpeechMikeDeviceType)

		public enDevConfWizResult retVal
		{
			get
			{
				return this.RetVal;
			}
		} // retVal

		public string Title
		{
			set
			{
				// Two leading spaces pad the caption away from the label edge.
				lbTitle.Text = "  " + value;
			} // set
		} // Title

		/// <summary>
		/// Handles the Click event of the btnCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		    RetVal = enDevConfWizResult.Cancelled;
			Close();
		} // btnCancel_Click

		/// <summary>
		/// Changes the active tab or transfers the configuration
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void changeActiveTab(object sender, System.EventArgs e)
		{
			if(sender.Equals(btnBack))
			{
				// Going back always re-enables Next, because the choice on the earlier page was
				// already made.
				btnNext.Enabled	=	true;
				Title =	wizardControl.ShowPreviousPage();
			}
			else if(sender.Equals(btnNext))
			{
				if(wizardControl.IsLastPage)
				{
					// transfer settings and close the wizard
					try
					{
						// upload settings
						enDevConfWizResult retVal = RetVal = wizardControl.UploadDeviceSettings();

						switch(retVal)
						{
							case enDevConfWizResult.Success:
							{
							    // The FootControl texts are for the foot control wizard; every
							    // other device type gets the SpeechMike texts.
							    MessageBox.Show((deviceType != SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL) ? DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_SPEECHMIKE : DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_FOOTCONTROL,
								                    DevConfWizResources.TITLE_DEVICE_TRANSFER, MessageBoxButtons.OK, MessageBoxIcon.Information);
							    break;
							}
							// An out-of-range result returns before Close and before the button
							// refresh, so the dialog stays open on the last page and Finish can be
							// pressed again.
							case enDevConfWizResult.WirelessOutOfRange:
							{
                                // already handled, the wizard stays open
							    return;
							}
                            // A cancelled upload shows no message and the dialog still closes.
                            case enDevConfWizResult.Cancelled:
                            {
                                break;
                            }
							default:
							{
							    MessageBox.Show((deviceType != SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL) ? DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE : DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL,
								                    DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
							    break;
							}
						}
					}
					catch(System.Runtime.InteropServices.COMException comEx)
					{
                        string message = "";
						// invalid parameter
						if(comEx.ErrorCode == unchecked((int)0x80040010))
						{
							message = (deviceType != SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL) ? DevConfWizResources.MESSAGE_TEXT_INVALID_DEVICE_ID_SPEECHMIKE : DevConfWizResources.MESSAGE_TEXT_INVALID_DEVICE_ID_FOOTCONTROL;
						}
						else
						{
							message = comEx.Message;
						}

						MessageBox.Show(((deviceType != SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL) ? DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON : DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON) + "\n" + message,
							DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch (Exception error)
					{
                        MessageBox.Show(((deviceType != SpeechMikeDeviceType.DEVICE_TYPE_FOOTCONTROL) ? DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON : DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON) + "\n" + error.Message,
							DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					Close();
				} // if ...

				// Next stays disabled on a mandatory selection page until radioBtnCheckedChanged
				// turns it back on.
				btnNext.Enabled =	!wizardControl.IsMandatorySelectionPage;
				Title			=	wizardControl.ShowNextPage();
			}
			else
			{
				// Only btnBack and btnNext drive navigation; any other sender changes nothing.
				return;
			} // if (sender.Equals(btnBack)) else ...

            // Back and Next both end here, so the button states always match the page just shown.
            btnBack.Enabled	=	!wizardControl.IsFirstPage;
			btnNext.Text	=	wizardControl.IsLastPage ? DevConfWizResources.NEXT_BUTTON_TEXT_FINISH : DevConfWizResources.NEXT_BUTTON_TEXT_NEXT;
		} // changeActiveTab

		/// <summary>
		/// Loads the wizard and changes to first page.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DialogWizard_Load(object sender, System.EventArgs e)
		{
			// If the wizard cannot load, the dialog closes with Cancelled.
			if(!wizardControl.LoadWizard())
			{
				RetVal = enDevConfWizResult.Cancelled;
				
				Close();
			} // if ...

			// The as-cast gives null for FootControlWizard, so the header images below apply only
			// to the SpeechMike wizard.
			SpeechMikeWizard wizard = wizardControl as SpeechMikeWizard;

			if (wizard != null)
			{
				switch(wizard.ConnectedDeviceLFHNumber)
				{
					case 3500:
						lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_PREMIUM_3500;
						break;
					case 3510:
						lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_PREMIUM_3510;
						break;
					case 3520:
						lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_PREMIUM_3520;
						break;
					case 3600:
						lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_PREMIUM_3600;
						break;
					case 3610:
						lbTitle.Appearance.ImageBackground = DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_PREMIUM_3610;
						break;
					// Unlisted models fall back on the device flags, and the Air image takes
					// precedence over the SpeechMike 3 image.
					default:
						lbTitle.Appearance.ImageBackground = wizard.IsAirDevice ? DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE_AIR : 
							wizard.IsSpeechMike3Device ? DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE3 : 
							DevConfWizResources.IMAGE_WIZARD_TOP_SPEECHMIKE;
						break;
				}
			}

			// Clearing ImageBackground here also removes the FootControl header image that the
			// constructor set.
			if (wizardControl is FootControlWizard)
			{
				// FootControl needs its own top design as there is no solid color available
				// Remove picture background
				lbTitle.Appearance.ImageBackground = null;
				// Use RS380 font color
				lbTitle.Appearance.BackColor = Color.FromArgb(230, 242, 251);
				lbTitle.Appearance.ForeColor = Color.FromArgb(42, 90, 125);
				// Set text alignment and font size
				lbTitle.Appearance.TextVAlign = Infragistics.Win.VAlign.Bottom;
				lbTitle.Font = new Font(new FontFamily("Calibri"), 22);
				// the title has become taller, do some fixes on the ClientArea
				panWizardControl.Top -= 20;
				panWizardControl.Height += 20;
            }

			Title = wizardControl.FirstPage;

			// When opened from the new user wizard, this simulates a Next click to move past the
			// first page.
			if (_openedFromNewUserWizard)
			{
				this.changeActiveTab(this.btnNext, EventArgs.Empty);
			} // if (_openedFromNewUserWizard)
		} // DialogWizard_Load

		/// <summary>
		/// Enables the next button after a radiobutton has been selected in the FootControl wizard
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioBtnCheckedChanged(object sender, System.EventArgs e)
		{
			btnNext.Enabled = true;
		} // radioBtnCheckedChanged

		/// <summary>
		/// Query implementation for hands free mode
		/// </summary>
		/// <returns></returns>
		private bool wizardControl_GetHandsFreeMode()
		{
			// When the host has no subscriber, hands-free mode reads as false.
			return GetHandsFreeMode != null && GetHandsFreeMode();
		} // wizardControl_GetHandsFreeMode

		/// <summary>
		/// Set implementation for hands free mode
		/// </summary>
		/// <returns></returns>
		private bool wizardControl_SetHandsFreeMode(bool bHandsFreeMode)
		{
			// When the host has no subscriber, the set request reports false and nothing else
			// happens.
			return SetHandsFreeMode != null && SetHandsFreeMode(bHandsFreeMode);
		}// wizardControl_SetHandsFreeMode

		private void wizardControl_ReInitializeAudioControl()
		{
			if (ReInitializeAudioControl != null)
			{
				ReInitializeAudioControl();
			}
		} // wizardControl_ReInitializeAudioControl

		#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDialogWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.lbTitle = new Infragistics.Win.Misc.UltraLabel();
            this.btnBack = new Infragistics.Win.Misc.UltraButton();
            this.btnNext = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.panWizardControl = new Infragistics.Win.Misc.UltraPanel();
            this.panWizardControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            appearance1.ForeColor = System.Drawing.Color.White;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            resources.ApplyResources(appearance1, "appearance1");
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            appearance1.ForceApplyResources = "FontData|";
            this.lbTitle.Appearance = appearance1;
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Name = "lbTitle";
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.changeActiveTab);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.changeActiveTab);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panWizardControl
            // 
            resources.ApplyResources(this.panWizardControl, "panWizardControl");
            this.panWizardControl.Name = "panWizardControl";
            // 
            // FrmDialogWizard
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panWizardControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmDialogWizard";
            this.Load += new System.EventHandler(this.DialogWizard_Load);
            this.panWizardControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
