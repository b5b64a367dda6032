/*
 * Runs a find dialog over a CorrectionControl. Each Find click builds a flag value from the two
 * checkboxes and chooses a start offset from the direction combo and the control's current
 * selection. It then calls FindText and either selects the match or shows a "search finished"
 * message. m_searchDirection follows the combo, except that after a from-beginning search it
 * switches to forward, so repeated clicks step through the matches. Changing the text or the combo
 * resets it to the combo's index. After every search, activation is queued on a thread-pool thread
 * and marshalled back so the window returns to the front.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms
{
    /// <summary>
    /// Summary description for FrmRecognizerControlFind.
    /// </summary>
    public class FrmRecognizerControlFind : Form
    {
        #region private members
        /// <summary>
        /// The control being searched. Cursor moves, selections and the search call itself all go
        /// through it.
        /// </summary>
        private CorrectionControl m_rtfControl;
        /// <summary>
        /// Set from the control's cursor at construction, then replaced by the start offset of each
        /// match found.
        /// </summary>
        private int m_currentPosition;
        /// <summary>
        /// Base flag value, rebuilt at every Find click and then extended with OR.
        /// </summary>
        private int m_searchFlags = 3;
        /// <summary>
        /// Mirrors the combo's index. Find turns 0 into 1 after searching from offset 0, so the
        /// next click continues forward.
        /// </summary>
        private int m_searchDirection = 0; //0 - from begining // 1 - forward //2 - backword 
        #endregion        

        #region c'tor
        /// <summary>
        /// Initializes a new instance of the FrmRecognizerControlFind class.
        /// </summary>		
        public FrmRecognizerControlFind(CorrectionControl rtfControl)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "FrmRecognizerControlFind");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.m_rtfControl = rtfControl;

            // Reads from m_rtfControl, so it must follow the assignment above.
            GetCursorPosition();
        }
        #endregion

        #region events
        private void m_btnFind_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "m_btnFind_Click");
            // Reset first so that flags from an earlier click, such as 128 from a backward search,
            // do not carry over.
            m_searchFlags = 3;


            if (this.m_ckbCaseSensitive.Checked)
            {
                // Worked values: with case sensitive only, 3|17 = 19. With whole word as well,
                // 3|17|32 = 51, and a backward search then makes it 179.
                this.m_searchFlags |= 17;
            }

            if (this.m_chkWholeWord.Checked)
            {
                this.m_searchFlags |= 32;
            }

            int startFrom = 0;

            // A from-beginning search moves the cursor to offset 0 and searches from there. The
            // field is switched to 1 so that the next click resumes after the match instead of
            // restarting.
            if (this.m_searchDirection == 0)
            {
                this.m_searchDirection = 1;

                this.m_rtfControl.SetAbsoluteCursorPosition(0, false);

                startFrom = 0;
            }
            else
            {
                //Get the current selection
                int selectionStart = this.m_rtfControl.GetSelectionStart();
                int selectionEnd = this.m_rtfControl.GetSelectionEnd();

                // Backward is decided by the combo itself. The field only decides whether the
                // search starts at 0.
                if (this.m_cmbSearchDirection.SelectedIndex == 2) // Backword search
                {
                    // set the Backward flag					
                    this.m_searchFlags |= 128;

                    // Starts at the selection start so the current match is skipped. A selection
                    // of 10..15 starts at 10, and with no selection the search starts at the
                    // cursor.
                    startFrom = (selectionEnd != selectionStart) ? selectionStart : this.m_rtfControl.GetAbsoluteCursorPosition();
                }
                else
                {
                    // Starts at the selection end, so the selection 10..15 searches from 15 and
                    // the current match is not found again.
                    startFrom = (selectionEnd != selectionStart) ? selectionEnd : this.m_rtfControl.GetAbsoluteCursorPosition();
                }
            }

            int index = this.m_rtfControl.FindText(this.m_txtSearchText.Text, this.m_searchFlags, startFrom);

            // A negative index means no match. In that case the cursor, selection and direction
            // state are left unchanged.
            if (index > -1)
            {
                this.m_currentPosition = index;
                // The cursor is moved past the match and then the match is selected. For index 40
                // and the text "abc", the cursor goes to 43 and the selection is 40..43.
                this.m_rtfControl.SetAbsoluteCursorPosition(this.m_currentPosition + this.m_txtSearchText.Text.Length, true);
                this.m_rtfControl.SelectText(this.m_currentPosition, this.m_currentPosition + this.m_txtSearchText.Text.Length, true);
            }
            else
            {
                MessageBox.Show(this, SRUIStrings.MESSAGE_INFO_DICTATION_SEARCH_FINISHED,
                            this.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            }

            //Needed when the window has been deactivated earlier
            // because of message boxes. So keep the window in front.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ActivateMe), null);
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "m_btnCancel_Click");
            Close();
        }

        private void m_cmbSearchDirection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "m_cmbSearchDirection_SelectedIndexChanged");
            // Picking "from beginning" again makes the next Find restart at offset 0.
            this.m_searchDirection = this.m_cmbSearchDirection.SelectedIndex;
        }

        private void m_txtSearchText_TextChanged(object sender, System.EventArgs e)
        {
            // After a from-beginning pass has switched the field to 1, editing the text while the
            // combo still shows index 0 makes the next Find restart at 0.
            Trace.LogEnter("FrmRecognizerControlFind", "m_txtSearchText_TextChanged");
            //reset the search first index
            this.m_searchDirection = this.m_cmbSearchDirection.SelectedIndex;
        }

        private void FrmRecognizerControlFind_Load(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "FrmRecognizerControlFind_Load");
            // The items are added in the order that matches the indices Find checks: 0 is from
            // beginning, 1 is forward and 2 is backward.
            this.m_cmbSearchDirection.Items.Clear();
            this.m_cmbSearchDirection.Items.Add(SRUIStrings.FIND_DIRECTION_FROM_BEGINNING);
            this.m_cmbSearchDirection.Items.Add(SRUIStrings.FIND_DIRECTION_FORWARD);
            this.m_cmbSearchDirection.Items.Add(SRUIStrings.FIND_DIRECTION_BACKWARD);

            // Setting the index raises SelectedIndexChanged, so m_searchDirection also becomes 1,
            // meaning forward.
            this.m_cmbSearchDirection.SelectedIndex = 1;
        }

        /// <summary>
        /// Called on a thread-pool thread, where InvokeRequired is true. It re-enters itself on the
        /// UI thread through Invoke, and Activate then runs there.
        /// </summary>
        private void ActivateMe(object o)
        {
            Trace.LogEnter("FrmRecognizerControlFind", "ActivateMe");
            if (InvokeRequired)
            {
                Invoke(new TemplatedVoidDelegate<Object>(ActivateMe), new object[] { o });
                return;
            }

            Activate();
        }

        #endregion

        #region private helper methods
        /// <summary>
        /// gets the cursor current position
        /// </summary>
        private void GetCursorPosition()
        {
            // Captures the cursor offset when the dialog is created, before any search has run.
            Trace.LogEnter("FrmRecognizerControlFind", "GetCursorPosition");
            //GET THE CURRENT CURSOR POSITION
            m_currentPosition = this.m_rtfControl.GetAbsoluteCursorPosition();
        }
        #endregion

        #region public methods

        #region public properties

        /// <summary>
        /// Setting Text raises TextChanged when the value differs, which resets m_searchDirection.
        /// SelectAll lets typing replace the preset text.
        /// </summary>
        public string TextToFind
        {
            set
            {
                m_txtSearchText.Text = value;
                m_txtSearchText.SelectAll();
            }
        }
        #endregion

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnFind;
        private System.Windows.Forms.Label m_lblSearch;
        private System.Windows.Forms.TextBox m_txtSearchText;
        private System.Windows.Forms.CheckBox m_ckbCaseSensitive;
        private System.Windows.Forms.CheckBox m_chkWholeWord;
        private System.Windows.Forms.ComboBox m_cmbSearchDirection;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here. The searched control is
            // not disposed.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRecognizerControlFind));
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnFind = new System.Windows.Forms.Button();
            this.m_lblSearch = new System.Windows.Forms.Label();
            this.m_txtSearchText = new System.Windows.Forms.TextBox();
            this.m_ckbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.m_chkWholeWord = new System.Windows.Forms.CheckBox();
            this.m_cmbSearchDirection = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnFind
            // 
            resources.ApplyResources(this.m_btnFind, "m_btnFind");
            this.m_btnFind.Name = "m_btnFind";
            this.m_btnFind.UseVisualStyleBackColor = true;
            this.m_btnFind.Click += new System.EventHandler(this.m_btnFind_Click);
            // 
            // m_lblSearch
            // 
            resources.ApplyResources(this.m_lblSearch, "m_lblSearch");
            this.m_lblSearch.Name = "m_lblSearch";
            // 
            // m_txtSearchText
            // 
            resources.ApplyResources(this.m_txtSearchText, "m_txtSearchText");
            this.m_txtSearchText.Name = "m_txtSearchText";
            this.m_txtSearchText.TextChanged += new System.EventHandler(this.m_txtSearchText_TextChanged);
            // 
            // m_ckbCaseSensitive
            // 
            resources.ApplyResources(this.m_ckbCaseSensitive, "m_ckbCaseSensitive");
            this.m_ckbCaseSensitive.Name = "m_ckbCaseSensitive";
            this.m_ckbCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // m_chkWholeWord
            // 
            resources.ApplyResources(this.m_chkWholeWord, "m_chkWholeWord");
            this.m_chkWholeWord.Name = "m_chkWholeWord";
            this.m_chkWholeWord.UseVisualStyleBackColor = true;
            // 
            // m_cmbSearchDirection
            // 
            this.m_cmbSearchDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbSearchDirection.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbSearchDirection, "m_cmbSearchDirection");
            this.m_cmbSearchDirection.Name = "m_cmbSearchDirection";
            this.m_cmbSearchDirection.SelectedIndexChanged += new System.EventHandler(this.m_cmbSearchDirection_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // FrmRecognizerControlFind
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.m_btnFind;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_cmbSearchDirection);
            this.Controls.Add(this.m_chkWholeWord);
            this.Controls.Add(this.m_ckbCaseSensitive);
            this.Controls.Add(this.m_txtSearchText);
            this.Controls.Add(this.m_lblSearch);
            this.Controls.Add(this.m_btnFind);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRecognizerControlFind";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmRecognizerControlFind_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
