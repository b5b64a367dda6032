using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;

using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.UI;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue
{
    partial class UploadQueuePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UploadQueue", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DictationId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Filename");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("QueuedTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("State");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Priority");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UploadQueue", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DictationId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Filename");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("QueuedTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("State");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Priority");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            dSUploadQueue = new DSUploadQueue();
            lblExplanationText = new ExecUltraLabelCommonStyle();
            bindingSourceFirst = new System.Windows.Forms.BindingSource(components);
            bindingSourceUploadQueue = new System.Windows.Forms.BindingSource(components);
            progressBar = new UltraProgressBar();
            progressBarContainer = new UltraControlContainerEditor(components);
            panGrid = new Panel();
            griUploadQueue = new WorklistGrid();
            griFirstUploadItem = new WorklistGrid();
            ((System.ComponentModel.ISupportInitialize)(dSUploadQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceFirst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceUploadQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(progressBarContainer)).BeginInit();
            panGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(griUploadQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(griFirstUploadItem)).BeginInit();
            SuspendLayout();
            // 
            // dSUploadQueue
            // 
            dSUploadQueue.DataSetName = "DSUploadQueue";
            dSUploadQueue.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lblExplanationText
            // 
            lblExplanationText.Dock = DockStyle.Top;
            lblExplanationText.Location = new System.Drawing.Point(0, 0);
            lblExplanationText.Name = "lblExplanationText";
            lblExplanationText.Padding = new Padding(0, 5, 0, 5);
            lblExplanationText.Size = new System.Drawing.Size(575, 23);
            lblExplanationText.StyleLibraryName = "NEWSTYLESET";
            lblExplanationText.StyleSetName = "ULTRALABEL";
            lblExplanationText.TabIndex = 2;
            // 
            // bindingSourceFirst
            // 
            bindingSourceFirst.AllowNew = false;
            bindingSourceFirst.DataMember = "UploadQueue";
            bindingSourceFirst.DataSource = dSUploadQueue;
            // 
            // bindingSourceUploadQueue
            // 
            bindingSourceUploadQueue.AllowNew = false;
            bindingSourceUploadQueue.DataMember = "UploadQueue";
            bindingSourceUploadQueue.DataSource = dSUploadQueue;
            // 
            // progressBar
            // 
            progressBar.Location = new System.Drawing.Point(0, 0);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(75, 16);
            progressBar.TabIndex = 4;
            progressBar.Text = "[Formatted]";
            progressBar.UseFlatMode = DefaultableBoolean.True;
            progressBar.UseOsThemes = DefaultableBoolean.False;
            progressBar.Visible = false;
            // 
            // progressBarContainer
            // 
            progressBarContainer.ContainingControl = this;
            progressBarContainer.Name = "progressBarContainer";
            progressBarContainer.RenderingControl = progressBar;
            // 
            // panGrid
            // 
            panGrid.Controls.Add(griUploadQueue);
            panGrid.Controls.Add(griFirstUploadItem);
            panGrid.Dock = DockStyle.Fill;
            panGrid.Location = new System.Drawing.Point(0, 23);
            panGrid.Name = "panGrid";
            panGrid.Size = new System.Drawing.Size(575, 201);
            panGrid.TabIndex = 5;
            // 
            // griUploadQueue
            // 
            griUploadQueue.AutoApplySorting = true;
            griUploadQueue.DataSource = bindingSourceUploadQueue;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridBand1.Columns.AddRange(new object[] { ultraGridColumn1, ultraGridColumn2, ultraGridColumn3, ultraGridColumn4, ultraGridColumn5 });
            griUploadQueue.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            griUploadQueue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            griUploadQueue.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            griUploadQueue.DisplayLayout.GroupByBox.Appearance = appearance12;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            griUploadQueue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            griUploadQueue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            griUploadQueue.DisplayLayout.GroupByBox.Hidden = true;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance14.BackColor2 = System.Drawing.SystemColors.Control;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            griUploadQueue.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
            griUploadQueue.DisplayLayout.MaxColScrollRegions = 1;
            griUploadQueue.DisplayLayout.MaxRowScrollRegions = 1;
            griUploadQueue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance15.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            griUploadQueue.DisplayLayout.Override.CellAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            griUploadQueue.DisplayLayout.Override.RowAppearance = appearance16;
            griUploadQueue.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            griUploadQueue.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            griUploadQueue.Dock = DockStyle.Fill;
            griUploadQueue.GridLinesVisible = false;
            griUploadQueue.Location = new System.Drawing.Point(0, 60);
            griUploadQueue.Name = "griUploadQueue";
            griUploadQueue.Size = new System.Drawing.Size(575, 141);
            griUploadQueue.TabIndex = 4;
            griUploadQueue.TabStop = false;
            // 
            // griFirstUploadItem
            // 
            griFirstUploadItem.AutoApplySorting = true;
            griFirstUploadItem.DataSource = bindingSourceFirst;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 1;
            ultraGridColumn8.Header.VisiblePosition = 2;
            ultraGridColumn9.Header.VisiblePosition = 3;
            ultraGridColumn10.Header.VisiblePosition = 4;
            ultraGridBand2.Columns.AddRange(new object[] { ultraGridColumn6, ultraGridColumn7, ultraGridColumn8, ultraGridColumn9, ultraGridColumn10 });
            griFirstUploadItem.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            griFirstUploadItem.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            griFirstUploadItem.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            griFirstUploadItem.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            griFirstUploadItem.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            griFirstUploadItem.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            griFirstUploadItem.DisplayLayout.GroupByBox.Hidden = true;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            griFirstUploadItem.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            griFirstUploadItem.DisplayLayout.MaxColScrollRegions = 1;
            griFirstUploadItem.DisplayLayout.MaxRowScrollRegions = 1;
            griFirstUploadItem.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            griFirstUploadItem.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance20.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            griFirstUploadItem.DisplayLayout.Override.CellAppearance = appearance20;
            griFirstUploadItem.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            griFirstUploadItem.DisplayLayout.Override.CellPadding = 0;
            griFirstUploadItem.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            griFirstUploadItem.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            griFirstUploadItem.DisplayLayout.Override.RowAppearance = appearance21;
            griFirstUploadItem.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            griFirstUploadItem.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            griFirstUploadItem.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            griFirstUploadItem.Dock = DockStyle.Top;
            griFirstUploadItem.GridLinesVisible = false;
            griFirstUploadItem.Location = new System.Drawing.Point(0, 0);
            griFirstUploadItem.Name = "griFirstUploadItem";
            griFirstUploadItem.Size = new System.Drawing.Size(575, 60);
            griFirstUploadItem.TabIndex = 5;
            griFirstUploadItem.TabStop = false;
            griFirstUploadItem.InitializeRow += griFirstUploadItem_InitializeRow;
            griFirstUploadItem.ClickCellButton += griFirstUploadItem_ClickCellButton;
            // 
            // UploadQueuePanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panGrid);
            Controls.Add(progressBar);
            Controls.Add(lblExplanationText);
            Name = "UploadQueuePanel";
            Size = new System.Drawing.Size(575, 224);
            SizeChanged += UploadQueuePanel_SizeChanged;
            ((System.ComponentModel.ISupportInitialize)(dSUploadQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceFirst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceUploadQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(progressBarContainer)).EndInit();
            panGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(griUploadQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(griFirstUploadItem)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        private DSUploadQueue dSUploadQueue;
        private ExecUltraLabelCommonStyle lblExplanationText;
        private BindingSource bindingSourceUploadQueue;
        private BindingSource bindingSourceFirst;
        private UltraProgressBar progressBar;
        private UltraControlContainerEditor progressBarContainer;
        private Panel panGrid;
        private WorklistGrid griUploadQueue;
        private WorklistGrid griFirstUploadItem;
    }
}
