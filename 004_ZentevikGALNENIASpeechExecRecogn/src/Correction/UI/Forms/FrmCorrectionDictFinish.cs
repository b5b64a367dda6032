/*
 * Runs the dialog shown when a correction is finished. The user picks an export option from the
 * view model's list and sets two adaptation checkboxes and a "do not show again" checkbox, and
 * each choice is written straight into the shared view model. When OK is clicked with one of the
 * two file-export modes selected, a save-file dialog asks for the target name, and the chosen path
 * is stored back in the view model's ExportPath. If that save dialog is cancelled, this form stays
 * open. The caller reads the outcome through SelectedExportOption and DoNotShowAgain once the
 * dialog closes.
 */
using System;
using System.IO;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Properties;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms
{
    /// <summary>
    /// Summary description for FrmCorrectionDictFinish.
    /// </summary>
    public class FrmCorrectionDictFinish : FrmBase
    {
        /// <summary>
        /// Shared with the caller. The bindings and handlers below write every user choice into it,
        /// and the public properties read from it.
        /// </summary>
        private CorrectionFinishDialogViewModel _vm;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pbIcon;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblExport;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraComboEditor cmbExportOptions;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.CheckBox chkAcousticAdaptation;
        private System.Windows.Forms.CheckBox chkLexiconAdaptation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkDoNotShowAgain;

        #region c'tor
        /// <summary>
        /// Initializes a new instance of the FrmCorrectionDictFinish class.
        /// </summary>
        public FrmCorrectionDictFinish(CorrectionFinishDialogViewModel finishDialogViewModel)
        {
            Trace.LogEnter("FrmCorrectionDictFinish", "FrmCorrectionDictFinish");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must be assigned before BindVM runs, because BindVM reads the list and binds against
            // this instance. InitializeComponent must come first because it creates the controls
            // being bound.
            this._vm = finishDialogViewModel;

            this.BindVM();
        }

        #endregion

        private void BindVM()
        {
            Trace.LogEnter("FrmCorrectionDictFinish", "BindVM");
            // Bind control values to VM values
            // Binding of each control is done manually because the main form doesn't handle the controls' event 
            // neither has a notificaiton system which we can despatch pro-grammatically to send values to main form and 
            // then update all the other window's value. So, using Binding we can do same job seaminglessly

            this.cmbExportOptions.DisplayMember = "Name";
            // DisplayMember is set before DataSource, so the items are shown by their Name from
            // the start.
            this.cmbExportOptions.DataSource = this._vm.ExportOptionList;

            // Copies the selected list object into the view model. The "as" cast yields null when
            // the list object is not an ExportOption.
            this.cmbExportOptions.SelectionChanged += (delegate
            {
                this._vm.SelectedExportOption = this.cmbExportOptions.SelectedItem.ListObject as ExportOption;
            });

            // Selects the first export option. The handler above is already attached, so this
            // selection can also reach the view model.
            this.cmbExportOptions.SelectedIndex = 0;

            // OnPropertyChanged pushes each tick or untick to the view model at once, not only
            // when focus leaves the checkbox.
            chkAcousticAdaptation.DataBindings.Add("Checked", this._vm, "AcousticAdaptation", false, DataSourceUpdateMode.OnPropertyChanged);

            chkLexiconAdaptation.DataBindings.Add("Checked", this._vm, "LexiconAdaptation", false, DataSourceUpdateMode.OnPropertyChanged);
            
            // OnValidation writes the value only when the checkbox validates, for example when
            // focus leaves it, not on every click.
            chkDoNotShowAgain.DataBindings.Add("Checked", this._vm, "DoNotShowAgain", false, DataSourceUpdateMode.OnValidation);
        }

        /// <summary>
        /// Closes with OK right away for non-file modes. For the two file modes it closes only
        /// after a file name has been confirmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmCorrectionDictFinish", "btnOK_Click");
            // called only when clicked on OK/Export
            {
                if (this._vm.SelectedExportOption.ID == SRFinishExportMode.ExportFilewithWord ||
                    this._vm.SelectedExportOption.ID == SRFinishExportMode.ExportFilewithCrude)
                {
                    SaveFileDialog exportFileDialog = new SaveFileDialog();

                    // ExportFilewithWord offers only *.doc, and ExportFilewithCrude offers only
                    // *.rtf.
                    exportFileDialog.Filter = this._vm.SelectedExportOption.ID == SRFinishExportMode.ExportFilewithWord ? "*.doc|*.doc" : "*.rtf|*.rtf";

                    exportFileDialog.OverwritePrompt = true;
                    // Strips up to two extensions from the current export file name to suggest a
                    // base name. For example, "report.dict.rtf" becomes "report.dict" and then
                    // "report".
                    exportFileDialog.FileName = Path.ChangeExtension(Path.ChangeExtension(Path.GetFileName(this._vm.ExportPath), null), null);

                    // If the save dialog is cancelled, no DialogResult is set, so this form stays
                    // open for another choice.
                    if (exportFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // After ShowDialog, FileName holds a full path. Path.Combine returns its
                        // second argument when that argument is rooted, so a folder picked in the
                        // dialog wins: Combine("C:\a", "D:\b\x.doc") gives "D:\b\x.doc".
                        this._vm.ExportPath = Path.Combine(Path.GetDirectoryName(this._vm.ExportPath), exportFileDialog.FileName);

                        // Set before Close so that the caller's ShowDialog returns OK.
                        this.DialogResult = DialogResult.OK;
                        Close();
                    }
                    // Reached whether or not a file was chosen, so the save dialog is released in
                    // both cases.
                    exportFileDialog.Dispose();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, so ShowDialog returns Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmCorrectionDictFinish", "btnCancel_Click");
            Close();
        }

        #region Bindable Properties

        /// <summary>
        /// Meant to be read after the dialog closes. It returns whatever the combo's
        /// SelectionChanged handler last stored.
        /// </summary>
        public ExportOption SelectedExportOption
        {
            get
            {
                return this._vm.SelectedExportOption;
            }
        }

        /// <summary>
        /// Because that checkbox binds OnValidation, this returns the value from the last time the
        /// checkbox validated.
        /// </summary>
        public bool DoNotShowAgain
        {
            get
            {
                return this._vm.DoNotShowAgain;
            }
        }

        #endregion Bindable Properties

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCorrectionDictFinish));
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblExport = new System.Windows.Forms.Label();
            this.cmbExportOptions = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraComboEditor();
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkAcousticAdaptation = new System.Windows.Forms.CheckBox();
            this.chkLexiconAdaptation = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkDoNotShowAgain = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExportOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // pbIcon
            // 
            this.pbIcon.Image = global::Zentevik.GALNENIA.SpeechExec.Recognition.UI.Properties.Resources.notepad;
            resources.ApplyResources(this.pbIcon, "pbIcon");
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.TabStop = false;
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lblExport
            // 
            resources.ApplyResources(this.lblExport, "lblExport");
            this.lblExport.Name = "lblExport";
            // 
            // cmbExportOptions
            // 
            resources.ApplyResources(this.cmbExportOptions, "cmbExportOptions");
            this.cmbExportOptions.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbExportOptions.Name = "cmbExportOptions";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // chkAcousticAdaptation
            // 
            resources.ApplyResources(this.chkAcousticAdaptation, "chkAcousticAdaptation");
            this.chkAcousticAdaptation.Name = "chkAcousticAdaptation";
            this.chkAcousticAdaptation.UseVisualStyleBackColor = true;
            // 
            // chkLexiconAdaptation
            // 
            resources.ApplyResources(this.chkLexiconAdaptation, "chkLexiconAdaptation");
            this.chkLexiconAdaptation.Name = "chkLexiconAdaptation";
            this.chkLexiconAdaptation.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkDoNotShowAgain
            // 
            resources.ApplyResources(this.chkDoNotShowAgain, "chkDoNotShowAgain");
            this.chkDoNotShowAgain.Name = "chkDoNotShowAgain";
            this.chkDoNotShowAgain.UseVisualStyleBackColor = true;
            // 
            // FrmCorrectionDictFinish
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkDoNotShowAgain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkLexiconAdaptation);
            this.Controls.Add(this.chkAcousticAdaptation);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.cmbExportOptions);
            this.Controls.Add(this.lblExport);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pbIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmCorrectionDictFinish";
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExportOptions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
