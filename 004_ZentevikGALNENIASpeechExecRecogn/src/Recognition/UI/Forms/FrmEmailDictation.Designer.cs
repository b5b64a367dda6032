namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.UI.Forms
{
    public class FrmEmailDictation : Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmBase
    {
        #region Designer variables

        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.ComboBox cmbEmailSendOption;
        private System.Windows.Forms.Label lblExplainGenSett;
        private System.Windows.Forms.CheckBox chkRemember;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox picQuestion;

        #endregion

        #region Constructor

        public FrmEmailDictation()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmEmailDictation", "FrmEmailDictation");
            InitializeComponent();
            picQuestion.Image = System.Drawing.SystemIcons.Question.ToBitmap();

            cmbEmailSendOption.DataSource = new GALNENIA.SpeechExec.UICommon.Enums.LocalizedEnumValues<Zentevik.GALNENIA.SpeechExec.Recognition.Enums.EmailDocumentOption>("DEL_EMAILOPTION_ITEM_").GetAllExceptFor(Zentevik.GALNENIA.SpeechExec.Recognition.Enums.EmailDocumentOption.NotSet);
            
        }

        #endregion

        #region Public Property

        public bool RememberDecision
        {
            get { return chkRemember.Checked; }
        }

        public Zentevik.GALNENIA.SpeechExec.Recognition.Enums.EmailDocumentOption EmailDocumentOption
        {
            get
            {
                return (Zentevik.GALNENIA.SpeechExec.Recognition.Enums.EmailDocumentOption)((Common.Property.EnumValue)cmbEmailSendOption.SelectedItem).Value.Id;
            }
            set
            {
                // The list leaves out NotSet (0), so each option sits one place before its number.
                cmbEmailSendOption.SelectedIndex = (int)value - 1;
            }
        }

        #endregion

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEmailDictation));
            this.lblQuestion = new System.Windows.Forms.Label();
            this.cmbEmailSendOption = new System.Windows.Forms.ComboBox();
            this.lblExplainGenSett = new System.Windows.Forms.Label();
            this.chkRemember = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.picQuestion = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picQuestion)).BeginInit();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            // 
            // cmbEmailSendOption
            // 
            resources.ApplyResources(this.cmbEmailSendOption, "cmbEmailSendOption");
            this.cmbEmailSendOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmailSendOption.FormattingEnabled = true;
            this.cmbEmailSendOption.Name = "cmbEmailSendOption";
            // 
            // lblExplainGenSett
            // 
            resources.ApplyResources(this.lblExplainGenSett, "lblExplainGenSett");
            this.lblExplainGenSett.Name = "lblExplainGenSett";
            // 
            // chkRemember
            // 
            resources.ApplyResources(this.chkRemember, "chkRemember");
            this.chkRemember.Name = "chkRemember";
            this.chkRemember.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // picQuestion
            // 
            resources.ApplyResources(this.picQuestion, "picQuestion");
            this.picQuestion.Name = "picQuestion";
            this.picQuestion.TabStop = false;
            // 
            // FrmEmailDictation
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picQuestion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkRemember);
            this.Controls.Add(this.lblExplainGenSett);
            this.Controls.Add(this.cmbEmailSendOption);
            this.Controls.Add(this.lblQuestion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FrmEmailDictation";
            this.RestorePositionInFirstPaint = false;
            this.RestoreSizeInFirstPaint = false;
            ((System.ComponentModel.ISupportInitialize)(this.picQuestion)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
