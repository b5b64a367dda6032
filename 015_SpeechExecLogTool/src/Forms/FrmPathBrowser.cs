/*
 * A modal dialog for choosing a log-file path that may contain percent-delimited path variables.
 * The constructor builds a three-row table of variables and their current values and binds it to a
 * grid. The user inserts a variable with the row's cell button or by double-clicking the row, or
 * uses the folder browser, which writes the chosen folder plus the exe-file-name variable and
 * ".log". Every change to the path text is run through Helper.ResolvePath into a read-only
 * preview. OK validates the resolved form, but SelectedPath returns the unresolved text, so a
 * caller should read it only after the dialog returns OK.
 */
namespace SpeechExecLogTool.Forms
{
    #region using directives

    using System;
    using System.IO;
    using System.Windows.Forms;

    using Infragistics.Win.Misc;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;

    using SpeechExecLogTool.DataHandling;
    using SpeechExecLogTool.DataSets;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
    using SpeechExecLogTool.Resources;

    #endregion
    internal class FrmPathBrowser : Form
    {
        #region static

        /// <summary>
        /// Static and created lazily on the first Browse click, so one dialog object is shared by
        /// every instance of this form and keeps its last settings between uses.
        /// </summary>
        private static FolderBrowserDialog m_dlg = null;

        #endregion

        #region fields ...

        /// <summary>
        /// Passed to every Helper.ResolvePath call, and its enum name is shown as the value of the
        /// exe-file-name variable.
        /// </summary>
        private SEApplicationType m_appTye;
        /// <summary>
        /// Backing data for griVariables; AddSelectedVariable and FormatGrid look up its column
        /// names to find cells and columns.
        /// </summary>
        DSVariables m_ds = null;

        #endregion

        #region constructors ...

        internal FrmPathBrowser(SEApplicationType appType, string sInitialPath)
        {
            // Must run before Initialize, because the grid that Initialize binds and formats is
            // created here.
            InitializeComponent();
            m_appTye = appType;
            Initialize();
            // Set last so that the TextChanged handler it raises already has m_appTye and fills
            // the resolved-path preview.
            txtPath.Text = sInitialPath;
        }

        private void Initialize()
        {
            CreateDataSet();
            BindDataSet();
            FormatGrid();
        }

        #endregion

        #region methods ...

        /// <summary>
        /// Adds exactly three rows: app-data folder, temp folder and exe file name. AcceptChanges
        /// then marks them unchanged, as if they had been loaded.
        /// </summary>
        private void CreateDataSet()
        {
            m_ds = new DSVariables();
            DSVariables.T_VariableRow row;
            row = m_ds.T_Variable.NewT_VariableRow();
            row.C_ID = Helper.GetPathVariableWithPercentSigns(enPathVariable.SPEXECAPPDATA);
            row.C_Value = Helper.SpeechExecAppDataFolder;
            m_ds.T_Variable.AddT_VariableRow(row);
            row = m_ds.T_Variable.NewT_VariableRow();
            row.C_ID = Helper.GetPathVariableWithPercentSigns(enPathVariable.TEMP);
            row.C_Value = Path.GetTempPath();
            m_ds.T_Variable.AddT_VariableRow(row);
            row = m_ds.T_Variable.NewT_VariableRow();
            row.C_ID = Helper.GetPathVariableWithPercentSigns(enPathVariable.EXEFILENAME);
            row.C_Value = m_appTye.ToString();
            m_ds.T_Variable.AddT_VariableRow(row);
            m_ds.AcceptChanges();
        }

        private void BindDataSet()
        {
            griVariables.DataSource = m_ds;
            griVariables.DataMember = m_ds.T_Variable.TableName;
        }

        private void FormatGrid()
        {
            // The column settings below follow the template copy.
            TemplateFormWrapper.I.CopyGridTemplate(griVariables);
            griVariables.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            UltraGridColumn col;
            col = griVariables.DisplayLayout.Bands[0].Columns[m_ds.T_Variable.C_IDColumn.ColumnName];
            col.Header.Caption = SELogToolStrings.COL_VARIABLE_NAME;
            // The always-visible edit button on the variable-name cell raises ClickCellButton,
            // which is the single-click way to insert a variable.
            col.ButtonDisplayStyle = ButtonDisplayStyle.Always;
            col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;
            col.CellActivation = Activation.NoEdit;
            col.MinWidth = 150;
            col = griVariables.DisplayLayout.Bands[0].Columns[m_ds.T_Variable.C_ValueColumn.ColumnName];
            col.Header.Caption = SELogToolStrings.COL_VARIABLE_VALUE;
            col.CellActivation = Activation.NoEdit;
        }

        /// <summary>
        /// Finds the variable-name cell by a case-insensitive, trimmed key match, strips leading
        /// and trailing '%' for the enum lookup, and writes the untrimmed cell text into txtPath.
        /// </summary>
        private void AddSelectedVariable(UltraGridRow row)
        {
            if (row == null)
                return;
            string sValue = "";
            string sVar = "";
            foreach (UltraGridCell cell in row.Cells)
            {
                if (cell != null && cell.Column.Key.Trim().ToLower() == m_ds.T_Variable.C_IDColumn.ColumnName.Trim().ToLower())
                {
                    sVar = cell.Text;
                    break;
                }
            }
            sValue = sVar == null ? "" : sVar.Trim().ToLower();
            sValue = sValue.TrimStart('%').TrimEnd('%');
            enPathVariable pathVar = Helper.GetPathVariableEnumFromString(sValue);
            switch (pathVar)
            {
                // Folder variables replace the whole path. For example, a path of
                // "C:\\logs\\x.log" becomes just the temp cell text.
                case enPathVariable.SPEXECAPPDATA:
                case enPathVariable.TEMP:
                    txtPath.Text = sVar;
                    break;
                // The file-name variable is appended, not replaced, with ".log" added. A path
                // ending in a folder therefore gains the variable text followed by ".log" as its
                // file name.
                case enPathVariable.EXEFILENAME:
                    txtPath.Text += sVar + ".log";
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region eventhandlers

        private void FrmPathBrowser_Shown(object sender, EventArgs e)
        {
            txtPath.SelectionLength = 0;
        }

        private void linkClearPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            txtPath.Text = "";
        }

        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPath.Text))
            {
                string s = txtPath.Text;
                int iPos = 0;
                // When a variable token appears after position 0, everything before it is cut off.
                // For example, "C:\\x\\%temp%\\a.log" becomes "%temp%\\a.log". Writing Text
                // re-enters this handler, but the token is then at index 0, so the test fails and
                // the text is only resolved. Matching is case-insensitive, and the temp token is
                // checked first when both tokens appear.
                if ((iPos = s.ToLower().IndexOf("%" + enPathVariable.TEMP.ToString().ToLower() + "%")) > 0)
                {
                    txtPath.Text = s.Remove(0, iPos);
                }
                else if ((iPos = s.ToLower().IndexOf("%" + enPathVariable.SPEXECAPPDATA.ToString().ToLower() + "%")) > 0)
                {
                    txtPath.Text = s.Remove(0, iPos);
                }
                txtResolvedPath.Text = Helper.ResolvePath(txtPath.Text, m_appTye);
                return;
            }
            txtResolvedPath.Text = "";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (m_dlg == null)
            {
                m_dlg = new FolderBrowserDialog();
                m_dlg.Description = SELogToolStrings.TEXT_SELECT_FOLDER_FOR_LOG_FILES;
                m_dlg.ShowNewFolderButton = true;
            }
            // Preselects the resolved folder if it exists, otherwise its parent directory. If
            // neither exists, the dialog keeps whatever SelectedPath it had from an earlier use.
            string sPath = Helper.ResolvePath(txtPath.Text ?? "", m_appTye);
            if (Helper.DirectoryExists(sPath))
            {
                m_dlg.SelectedPath = sPath;
            }
            else
            {
                sPath = Helper.GetDirectoryName(sPath);
                if (Helper.DirectoryExists(sPath))
                {
                    m_dlg.SelectedPath = sPath;
                }
            }
            if (m_dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The new text goes through txtPath_TextChanged, which refreshes the preview.
                txtPath.Text = Path.Combine(m_dlg.SelectedPath, Helper.GetPathVariableWithPercentSigns(enPathVariable.EXEFILENAME) + ".log");
            }
        }

        private void griVariables_ClickCellButton(object sender, CellEventArgs e)
        {
            AddSelectedVariable(e.Cell.Row);
        }

        /// <summary>
        /// Acts only on a left-button double-click with exactly one selected row. Any exception
        /// thrown while reading the selection is swallowed.
        /// </summary>
        private void griVariables_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                MouseEventArgs mArgs = e as MouseEventArgs;
                if (mArgs != null && mArgs.Button != MouseButtons.Left)
                    return;
                Selected selected = null;
                selected = griVariables.Selected;
                if (selected == null || selected.Rows.Count != 1)
                    return;
                UltraGridRow selRow = selected.Rows[0];
                if (selRow == null)
                    return;
                AddSelectedVariable(selRow);
            }
            catch
            {
                // ignore
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sPath = txtPath.Text;
            if (sPath == null)
                sPath = "";
            // A path ending in a backslash names only a folder, so the exe-file-name variable plus
            // ".log" is added as the file name before validation.
            if (sPath.EndsWith("\\"))
            {
                sPath += Helper.GetPathVariableWithPercentSigns(enPathVariable.EXEFILENAME) + ".log";
                txtPath.Text = sPath;
            }
            string sResolvedPath = Helper.ResolvePath(sPath, m_appTye);
            // On an invalid path the message is shown and the dialog stays open, because neither
            // DialogResult nor Close is reached.
            if (!Helper.IsValidPath(sResolvedPath))
            {
                MessageBox.Show(this, string.Format(SELogToolStrings.MESSAGE_TEXT_INVALID_PATH, sResolvedPath),
                    SELogToolStrings.TEXT_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The button's DialogResult is set to Cancel in InitializeComponent, so closing here
        /// reports Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region properties

        /// <summary>
        /// Returns the path with variables still unresolved, not the preview text.
        /// </summary>
        internal string SelectedPath
        {
            get { return txtPath.Text; }
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel linkClearPath;
        private System.Windows.Forms.Label lblResolvedPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lblPathResolvedNote;
        private Infragistics.Win.UltraWinGrid.UltraGrid griVariables;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtResolvedPath;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPath;
        private Infragistics.Win.Misc.UltraButton btnBrowse;
        private Infragistics.Win.Misc.UltraGroupBox grpVariables;
        private Infragistics.Win.Misc.UltraLabel lblDescription;
        private Infragistics.Win.Misc.UltraLabel lblPathVariables;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires every event handler used above and makes btnOK the
        /// AcceptButton, so pressing Enter runs the same validation as clicking OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPathBrowser));
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            this.linkClearPath = new System.Windows.Forms.LinkLabel();
            this.lblResolvedPath = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.griVariables = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblPathResolvedNote = new System.Windows.Forms.Label();
            this.txtResolvedPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnBrowse = new Infragistics.Win.Misc.UltraButton();
            this.grpVariables = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblPathVariables = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.griVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtResolvedPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVariables)).BeginInit();
            this.grpVariables.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkClearPath
            // 
            resources.ApplyResources(this.linkClearPath, "linkClearPath");
            this.linkClearPath.Name = "linkClearPath";
            this.linkClearPath.TabStop = true;
            this.linkClearPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClearPath_LinkClicked);
            // 
            // lblResolvedPath
            // 
            resources.ApplyResources(this.lblResolvedPath, "lblResolvedPath");
            this.lblResolvedPath.Name = "lblResolvedPath";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // griVariables
            // 
            resources.ApplyResources(this.griVariables, "griVariables");
            appearance15.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.griVariables.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance20.ForeColor = System.Drawing.SystemColors.GrayText;
            this.griVariables.DisplayLayout.GroupByBox.BandLabelAppearance = appearance20;
            this.griVariables.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.griVariables.DisplayLayout.GroupByBox.Hidden = true;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.griVariables.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.griVariables.DisplayLayout.Override.ActiveCellAppearance = appearance18;
            appearance22.BackColor = System.Drawing.SystemColors.Highlight;
            appearance22.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.griVariables.DisplayLayout.Override.ActiveRowAppearance = appearance22;
            this.griVariables.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.griVariables.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            this.griVariables.DisplayLayout.Override.CardAreaAppearance = appearance21;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.griVariables.DisplayLayout.Override.CellAppearance = appearance23;
            this.griVariables.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.griVariables.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.griVariables.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            resources.ApplyResources(appearance25, "appearance25");
            this.griVariables.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.griVariables.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.griVariables.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.griVariables.DisplayLayout.Override.RowAppearance = appearance26;
            this.griVariables.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.griVariables.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.griVariables.Name = "griVariables";
            this.griVariables.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.griVariables_ClickCellButton);
            this.griVariables.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.griVariables_MouseDoubleClick);
            // 
            // lblPathResolvedNote
            // 
            resources.ApplyResources(this.lblPathResolvedNote, "lblPathResolvedNote");
            this.lblPathResolvedNote.Name = "lblPathResolvedNote";
            // 
            // txtResolvedPath
            // 
            resources.ApplyResources(this.txtResolvedPath, "txtResolvedPath");
            appearance28.BorderColor = System.Drawing.SystemColors.ControlDark;
            appearance28.TextTrimming = Infragistics.Win.TextTrimming.PathEllipsis;
            resources.ApplyResources(appearance28, "appearance28");
            this.txtResolvedPath.Appearance = appearance28;
            this.txtResolvedPath.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.txtResolvedPath.Name = "txtResolvedPath";
            this.txtResolvedPath.ReadOnly = true;
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            appearance29.BorderColor = System.Drawing.SystemColors.ControlDark;
            appearance29.TextTrimming = Infragistics.Win.TextTrimming.PathEllipsis;
            resources.ApplyResources(appearance29, "appearance29");
            this.txtPath.Appearance = appearance29;
            this.txtPath.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.txtPath.Name = "txtPath";
            this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            appearance30.Image = global::SpeechExecLogTool.Properties.Resources.browse_for_folder_normal_20x20;
            this.btnBrowse.Appearance = appearance30;
            this.btnBrowse.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010ButtonSeamlessOnTab;
            appearance31.Image = global::SpeechExecLogTool.Properties.Resources.browse_for_folder_hottrack_20x20;
            this.btnBrowse.HotTrackAppearance = appearance31;
            this.btnBrowse.ImageSize = new System.Drawing.Size(20, 20);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.ShowFocusRect = false;
            this.btnBrowse.ShowOutline = false;
            this.btnBrowse.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnBrowse.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnBrowse.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // grpVariables
            // 
            resources.ApplyResources(this.grpVariables, "grpVariables");
            this.grpVariables.Controls.Add(this.lblPathVariables);
            this.grpVariables.Controls.Add(this.lblDescription);
            this.grpVariables.Controls.Add(this.griVariables);
            resources.ApplyResources(appearance32.FontData, "appearance6.FontData");
            this.grpVariables.HeaderAppearance = appearance32;
            this.grpVariables.Name = "grpVariables";
            this.grpVariables.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2010;
            // 
            // lblPathVariables
            // 
            resources.ApplyResources(this.lblPathVariables, "lblPathVariables");
            appearance33.BackColor = System.Drawing.Color.Transparent;
            appearance33.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblPathVariables.Appearance = appearance33;
            this.lblPathVariables.Name = "lblPathVariables";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            appearance34.BackColor = System.Drawing.Color.Transparent;
            appearance34.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblDescription.Appearance = appearance34;
            this.lblDescription.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lblDescription.Name = "lblDescription";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmPathBrowser
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpVariables);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.txtResolvedPath);
            this.Controls.Add(this.linkClearPath);
            this.Controls.Add(this.lblResolvedPath);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblPathResolvedNote);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPathBrowser";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.FrmPathBrowser_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.griVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtResolvedPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVariables)).EndInit();
            this.grpVariables.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
