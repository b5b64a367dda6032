/*
 * Lets the user choose which log files to send, using a grid of checkable paths bound to a
 * DSMailSend table. The constructor loads the given paths as checked rows, binds and styles the
 * grid, and sets the Send button's enabled state. Clicking a Send cell or pressing Space toggles
 * rows. With several rows selected, the toggle writes the shared m_bChecked value and flips it.
 * AfterSelectChange then puts back the selection that the click replaced. The Add button appends
 * paths picked in a file dialog, skipping ones already listed, and LogFilesToSend returns only the
 * checked paths.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using SpeechExecLogTool.DataSets;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
using SpeechExecLogTool.Resources;

#endregion

namespace SpeechExecLogTool.Forms
{
    internal class FrmSendLogs : Form
    {
        #region Public methods
        internal FrmSendLogs(StringCollection logFiles)
        {
            InitializeComponent();
            this.Initialize(logFiles);
            this.InitializeGridAppearance();
            this.UpdateSendButtonEnabledState();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSendLogs));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.griLogFiles = new UltraGrid();
            this.grpSendLogFiles = new UltraGroupBox();
            this.lblSelectLogFilesToSend = new UltraLabel();
            this.lblDescription = new UltraLabel();
            this.btnAddLogfiles = new UltraButton();
            this.btnSendLogFiles = new UltraButton();
            this.btnCancel = new UltraButton();
            ((ISupportInitialize)(this.griLogFiles)).BeginInit();
            ((ISupportInitialize)(this.grpSendLogFiles)).BeginInit();
            this.grpSendLogFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // griLogFiles
            // 
            resources.ApplyResources(this.griLogFiles, "griLogFiles");
            appearance1.BackColor = SystemColors.ActiveBorder;
            appearance1.BackColor2 = SystemColors.ControlDark;
            appearance1.BackGradientStyle = GradientStyle.Vertical;
            appearance1.BorderColor = SystemColors.Window;
            this.griLogFiles.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = SystemColors.GrayText;
            this.griLogFiles.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.griLogFiles.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            this.griLogFiles.DisplayLayout.GroupByBox.Hidden = true;
            appearance3.BackColor = SystemColors.ControlLightLight;
            appearance3.BackColor2 = SystemColors.Control;
            appearance3.BackGradientStyle = GradientStyle.Horizontal;
            appearance3.ForeColor = SystemColors.GrayText;
            this.griLogFiles.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            appearance4.BackColor = SystemColors.Window;
            appearance4.ForeColor = SystemColors.ControlText;
            this.griLogFiles.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = SystemColors.Highlight;
            appearance5.ForeColor = SystemColors.HighlightText;
            this.griLogFiles.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.griLogFiles.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.griLogFiles.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance6.BackColor = SystemColors.Window;
            this.griLogFiles.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = Color.Silver;
            appearance7.TextTrimming = TextTrimming.EllipsisCharacter;
            this.griLogFiles.DisplayLayout.Override.CellAppearance = appearance7;
            this.griLogFiles.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = SystemColors.Control;
            appearance8.BackColor2 = SystemColors.ControlDark;
            appearance8.BackGradientAlignment = GradientAlignment.Element;
            appearance8.BackGradientStyle = GradientStyle.Horizontal;
            appearance8.BorderColor = SystemColors.Window;
            this.griLogFiles.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            resources.ApplyResources(appearance9, "appearance10");
            this.griLogFiles.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.griLogFiles.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.griLogFiles.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = SystemColors.Window;
            appearance10.BorderColor = Color.Silver;
            this.griLogFiles.DisplayLayout.Override.RowAppearance = appearance10;
            this.griLogFiles.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance11.BackColor = SystemColors.ControlLight;
            this.griLogFiles.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.griLogFiles.Name = "griLogFiles";
            this.griLogFiles.MouseDown += new MouseEventHandler(this.griLogFiles_MouseDown);
            this.griLogFiles.AfterSelectChange += new AfterSelectChangeEventHandler(this.griLogFiles_AfterSelectChange);
            this.griLogFiles.KeyDown += new KeyEventHandler(this.griLogFiles_KeyDown);
            // 
            // grpSendLogFiles
            // 
            resources.ApplyResources(this.grpSendLogFiles, "grpSendLogFiles");
            this.grpSendLogFiles.Controls.Add(this.lblSelectLogFilesToSend);
            this.grpSendLogFiles.Controls.Add(this.griLogFiles);
            this.grpSendLogFiles.Controls.Add(this.lblDescription);
            resources.ApplyResources(appearance12.FontData, "appearance6.FontData");
            this.grpSendLogFiles.HeaderAppearance = appearance12;
            this.grpSendLogFiles.Name = "grpSendLogFiles";
            this.grpSendLogFiles.ViewStyle = GroupBoxViewStyle.Office2003;
            // 
            // lblSelectLogFilesToSend
            // 
            resources.ApplyResources(this.lblSelectLogFilesToSend, "lblSelectLogFilesToSend");
            appearance13.BackColor = Color.Transparent;
            appearance13.ForeColor = Color.DarkBlue;
            this.lblSelectLogFilesToSend.Appearance = appearance13;
            this.lblSelectLogFilesToSend.Name = "lblSelectLogFilesToSend";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            appearance14.BackColor = Color.Transparent;
            appearance14.ForeColor = Color.DarkBlue;
            this.lblDescription.Appearance = appearance14;
            this.lblDescription.BorderStyleOuter = UIElementBorderStyle.Dotted;
            this.lblDescription.Name = "lblDescription";
            // 
            // btnAddLogfiles
            // 
            resources.ApplyResources(this.btnAddLogfiles, "btnAddLogfiles");
            this.btnAddLogfiles.Name = "btnAddLogfiles";
            this.btnAddLogfiles.UseFlatMode = DefaultableBoolean.False;
            this.btnAddLogfiles.UseHotTracking = DefaultableBoolean.True;
            this.btnAddLogfiles.UseOsThemes = DefaultableBoolean.True;
            this.btnAddLogfiles.Click += new EventHandler(this.btnAddLogfiles_Click);
            // 
            // btnSendLogFiles
            // 
            resources.ApplyResources(this.btnSendLogFiles, "btnSendLogFiles");
            this.btnSendLogFiles.DialogResult = DialogResult.OK;
            this.btnSendLogFiles.Name = "btnSendLogFiles";
            this.btnSendLogFiles.UseFlatMode = DefaultableBoolean.False;
            this.btnSendLogFiles.UseHotTracking = DefaultableBoolean.True;
            this.btnSendLogFiles.UseOsThemes = DefaultableBoolean.True;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseFlatMode = DefaultableBoolean.False;
            this.btnCancel.UseHotTracking = DefaultableBoolean.True;
            this.btnCancel.UseOsThemes = DefaultableBoolean.True;
            // 
            // FrmSendLogs
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSendLogFiles);
            this.Controls.Add(this.btnAddLogfiles);
            this.Controls.Add(this.grpSendLogFiles);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSendLogs";
            this.ShowInTaskbar = false;
            ((ISupportInitialize)(this.griLogFiles)).EndInit();
            ((ISupportInitialize)(this.grpSendLogFiles)).EndInit();
            this.grpSendLogFiles.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void Initialize(StringCollection logFiles)
        {
            m_ds = new DSMailSend();

            if (logFiles != null)
            {
                foreach (string logFile in logFiles)
                {
                    this.AddLogFile(logFile);
                }
            }
            // Marks the starting rows as unchanged before the table is bound to the grid.
            m_ds.AcceptChanges();

            griLogFiles.DataSource = m_ds;
            // Binds the grid to the single T_LogFile table inside the dataset rather than to the
            // dataset as a whole.
            griLogFiles.DataMember = m_ds.T_LogFile.TableName;

        }

        private void InitializeGridAppearance()
        {
            // The column settings below come after the template copy, so they are applied on top
            // of whatever the template sets.
            TemplateFormWrapper.I.CopyGridTemplate(this.griLogFiles);

            griLogFiles.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Band 0 is the T_LogFile table, and its columns are found by the dataset's own column
            // names.
            UltraGridColumn colCheckedColumn = griLogFiles.DisplayLayout.Bands[0].Columns[m_ds.T_LogFile.C_CheckedColumn.ColumnName];
            colCheckedColumn.Header.Caption = SELogToolStrings.COL_SEND;
            colCheckedColumn.Width = 70;
            colCheckedColumn.CellAppearance.Cursor = Cursors.Hand;
            UltraGridColumn colLogFilePathColumn = griLogFiles.DisplayLayout.Bands[0].Columns[m_ds.T_LogFile.C_LogFilePathColumn.ColumnName];
            colLogFilePathColumn.Header.Caption = SELogToolStrings.COL_LOG_FILE_PATH;
        }

        private void AddLogFile(string sLogFile)
        {
            // Null or empty paths are dropped, so no blank row is added.
            if (string.IsNullOrEmpty(sLogFile)) return;

            DSMailSend.T_LogFileRow rowLogFile = null;

            rowLogFile = m_ds.T_LogFile.NewT_LogFileRow();
            // New rows start checked, so files passed in or added are selected for sending by
            // default.
            rowLogFile.C_Checked = true;
            rowLogFile.C_LogFilePath = sLogFile;

            m_ds.T_LogFile.AddT_LogFileRow(rowLogFile);
        }

        /// <summary>
        /// With false it returns every path in table order; with true it returns only rows whose
        /// Checked value is set.
        /// </summary>
        private StringCollection GetLogFiles(bool bOnlySelectedLogFiles)
        {
            StringCollection logFiles = new StringCollection();
            bool bAdd = false;

            foreach (DSMailSend.T_LogFileRow logFileRow in m_ds.T_LogFile.Rows)
            {
                if (logFileRow == null) continue;

                bAdd = bOnlySelectedLogFiles ? logFileRow.C_Checked : true;
                if (bAdd)
                {
                    logFiles.Add(logFileRow.C_LogFilePath);
                }
            }

            return logFiles;
        }

        /// <summary>
        /// The button is enabled as soon as one checked row is found; an empty grid leaves it
        /// disabled.
        /// </summary>
        private void UpdateSendButtonEnabledState()
        {
            bool bValidData = false;
            bool bSelected = false;

            foreach (UltraGridRow row in griLogFiles.Rows)
            {
                if (row == null) continue;

                bSelected = (bool)row.Cells[m_ds.T_LogFile.C_CheckedColumn.ColumnName].Value;

                if (bSelected)
                {
                    bValidData = true;
                    break;
                }
            }
            this.btnSendLogFiles.Enabled = bValidData;
        }

        /// <summary>
        /// Holds the selection saved before a multi-row toggle, so it can be restored after the
        /// grid changes the selection on click.
        /// </summary>
        private List<UltraGridRow> m_lastSelectedRows = new List<UltraGridRow>();
        private void griLogFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Space counts. Every selected row gets m_bChecked, which then flips:
            // starting from false, the first Space unchecks the selection and the next one checks
            // it.
            if ((e.KeyCode == Keys.Space) && (e.Modifiers == Keys.None))
            {
                Selected currentSelection = griLogFiles.Selected;

                if (currentSelection != null)
                {
                    if (currentSelection.Rows.Count > 0)
                    {
                        foreach (UltraGridRow row in currentSelection.Rows)
                        {
                            if (row == null) continue;
                            row.Cells[m_ds.T_LogFile.C_CheckedColumn.ColumnName].Value = m_bChecked;
                        }
                        // Tells the next AfterSelectChange to restore m_lastSelectedRows instead
                        // of saving a new snapshot.
                        m_bNowUpdated = true;
                        m_bChecked = !m_bChecked;
                        this.UpdateSendButtonEnabledState();
                    }
                }
            }
        }

        private void griLogFiles_MouseDown(object sender, MouseEventArgs e)
        {
            // Only single left clicks are handled, so double clicks and other buttons leave the
            // check state alone.
            if ((e.Button != MouseButtons.Left) || (e.Clicks != 1)) return;

            // Get the UIElement the cursor is currently over.
            UIElement element = griLogFiles.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));

            if (element == null) return;

            // Get the cell the cursor is currently over.
            UltraGridCell cell = element.GetContext(typeof (UltraGridCell), true) as UltraGridCell;

            if (cell == null) return;

            // The key is compared to the Checked column name with surrounding spaces trimmed and
            // case ignored.
            if (cell.Column.Key.Trim().ToLower() != m_ds.T_LogFile.C_CheckedColumn.ColumnName.Trim().ToLower()) return;

            // Clicked on Checked column cell -> works for multiple selected items as well
            Selected currentSelection = griLogFiles.Selected;
            if (currentSelection != null)
            {
                if (currentSelection.Rows.Count > 0)
                {
                    // With one selected row, that row's own value is inverted, and m_bChecked is
                    // left unchanged.
                    if (currentSelection.Rows.Count == 1)
                    {
                        UltraGridRow row = currentSelection.Rows[0];
                        if (row != null)
                        {
                            bool bCheckedOrig = (bool)row.Cells[m_ds.T_LogFile.C_CheckedColumn.ColumnName].Value;
                            row.Cells[m_ds.T_LogFile.C_CheckedColumn.ColumnName].Value = !bCheckedOrig;
                        }
                    }
                    else
                    {
                        // With several rows selected, all of them get the same value, as with
                        // Space.
                        foreach (UltraGridRow row in currentSelection.Rows)
                        {
                            if (row == null) continue;
                            row.Cells[m_ds.T_LogFile.C_CheckedColumn.ColumnName].Value = m_bChecked;
                        }
                        m_bNowUpdated = true;
                        m_bChecked = !m_bChecked;
                    }

                    this.UpdateSendButtonEnabledState();
                }
            }
        }

        private void griLogFiles_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // This is an ordinary selection change, so the current rows are saved as the snapshot
            // to restore later.
            if (!m_bNowUpdated)
            {
                // selection zmeneno, ale neaktualizovano na standardnim chovani:
                // ukladani vybranych radku
                m_lastSelectedRows.Clear();
                Selected currentSelection = griLogFiles.Selected;

                if (currentSelection != null)
                {
                    if (currentSelection.Rows.Count > 0)
                    {
                        foreach (UltraGridRow row in currentSelection.Rows)
                        {
                            if (row != null) m_lastSelectedRows.Add(row);
                        }
                    }
                }
            }
            else
            {
                // Clearing the selection and calling AddRange raise this event again. With m_sync
                // set, those nested calls do nothing.
                if (!m_sync)
                {
                    if (m_lastSelectedRows != null)
                    {
                        if (m_lastSelectedRows.Count > 0)
                        {
                            // selection zmeneno a aktualizovano podle vlastni potreby -> pred znovu vybranim se vychozi Selection vyprazdni a aktualizovano podle ulozenych radku
                            m_sync = true;
                            griLogFiles.Selected.Rows.Clear();
                            griLogFiles.Selected.Rows.AddRange(m_lastSelectedRows.ToArray());
                            // Clearing the flag makes later selection changes save a new snapshot
                            // again.
                            m_bNowUpdated = false;
                            m_sync = false;
                        }
                    }
                }
            }
        }

        private void btnAddLogfiles_Click(object sender, EventArgs e)
        {
            // The dialog is static, so it is created once and then reused by every FrmSendLogs
            // instance.
            if (m_openFileDialog == null)
            {
                m_openFileDialog = new OpenFileDialog();
                m_openFileDialog.Multiselect = true;
            }

            if (m_openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            bool bAllOk = true;
            // The existing paths are read once before the loop, so each chosen file is checked
            // only against rows that were present before this dialog.
            StringCollection alreadySelectedLogFiles = this.GetLogFiles(false);
            foreach (string sLogFileFromDlg in m_openFileDialog.FileNames)
            {
                if (string.IsNullOrEmpty(sLogFileFromDlg)) continue;

                bAllOk = true;

                // Overeni, zda jiz soubor nebyl drive pridan
                foreach (string sLogFileAlreadySelected in alreadySelectedLogFiles)
                {
                    if (string.IsNullOrEmpty(sLogFileAlreadySelected)) continue;

                    // The match ignores case: for example, "C:\Logs\a.log" and "c:\logs\A.LOG"
                    // count as the same file, and the second is not added.
                    if (sLogFileAlreadySelected.ToLower() == sLogFileFromDlg.ToLower())
                    {
                        bAllOk = false;
                        break;
                    }
                }

                if (bAllOk) this.AddLogFile(sLogFileFromDlg);
            }

            // Newly added rows are checked, so this enables Send if at least one file was added.
            this.UpdateSendButtonEnabledState();
        }
        #endregion


        #region Private properties
        #endregion


        #region Internal properties
        /// <summary>
        /// Builds a new collection of the checked paths on each read.
        /// </summary>
        internal StringCollection LogFilesToSend
        {
            get
            {
                return GetLogFiles(true);
            }
        }
        #endregion


        #region Private Fields
        private Container m_components;
        private UltraGrid griLogFiles;
        private UltraGroupBox grpSendLogFiles;
        private UltraLabel lblSelectLogFilesToSend;
        private UltraLabel lblDescription;
        private UltraButton btnAddLogfiles;
        private UltraButton btnSendLogFiles;
        private UltraButton btnCancel;
        private DSMailSend m_ds;
        private static OpenFileDialog m_openFileDialog;
        /// <summary>
        /// The value that the next multi-row toggle writes. It starts false and is inverted after
        /// each such toggle.
        /// </summary>
        private bool m_bChecked;
        /// <summary>
        /// Set after a multi-row toggle and cleared once the saved selection is restored.
        /// </summary>
        private bool m_bNowUpdated;
        /// <summary>
        /// Set only while AfterSelectChange is restoring the selection itself.
        /// </summary>
        private bool m_sync;
        #endregion
    }
}
