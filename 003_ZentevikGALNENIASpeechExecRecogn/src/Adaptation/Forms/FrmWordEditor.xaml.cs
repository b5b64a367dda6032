/*
 * Modal dialog for editing one row of the unknown-words table. The written and spoken forms are
 * bound to a WordEditorViewModel, which copies the row's values and revalidates on every change.
 * The OK button's Enabled state follows the model's IsOKEnabled flag. Clicking OK writes the
 * values back into the row and closes the dialog with DialogResult.OK. Cancel has no handler, so
 * the row keeps its old values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.Util;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
	public class FrmWordEditor : FrmBase
	{
		public FrmWordEditor(DSUnknownWords words, DSUnknownWords.UnknownWordsRow editingRow)
		{
			Trace.LogEnter();

			InitializeComponent();

			// Both fields must be set before Initialize builds the view model from them.
			// InitializeComponent must run first, because BindControls uses the controls it
			// creates.
			_words = words;
			_editingRow = editingRow;
			Initialize();
		}

		private void Initialize()
		{
			Trace.LogEnter();
			_wordEditorViewModel = new WordEditorViewModel(_words, _editingRow);
			BindControls();
		}

		private void BindControls()
		{
			Trace.LogEnter();

			// bind Text box
			txtWrittenForm.DataBindings.Clear();
			// OnPropertyChanged pushes each keystroke into the view model, so validation and the
			// OK button's state update while typing, not on leaving the box.
			txtWrittenForm.DataBindings.Add("Text", _wordEditorViewModel, "WrittenForm", false, DataSourceUpdateMode.OnPropertyChanged);

			// bind error icon
			picWordEditorError.DataBindings.Clear();
			// Shows the view model's error for field index 0 on the picture box, through the
			// tooltip manager.
			UIHelper.ToolTipHelper.I.BindControlToViewModelError(toolTipManager, picWordEditorError, _wordEditorViewModel, 0);

			// bind Text box
			txtSpokenForm.DataBindings.Clear();
			txtSpokenForm.DataBindings.Add("Text", _wordEditorViewModel, "SpokenForm", false, DataSourceUpdateMode.OnPropertyChanged);

			// bind OK Button
			btnOK.DataBindings.Clear();
			// The view model raises IsOKEnabled after every WrittenForm or SpokenForm set, so the
			// button tracks validation live.
			btnOK.DataBindings.Add("Enabled", _wordEditorViewModel, "IsOKEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Trace.LogEnter();
			// The row is changed only here; the dialog then closes through btnOK's
			// DialogResult.OK.
			_wordEditorViewModel.SaveChanges();
		}


		#region Dispose
		protected override void Dispose(
		  bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
		#region variables
		private WordEditorViewModel _wordEditorViewModel;
		private DSUnknownWords _words;
		private DSUnknownWords.UnknownWordsRow _editingRow;
		private IContainer components;
		private UltraLabel lblWrittenForm;
		private UltraLabel lblSpokenForm;
		private TextBox txtWrittenForm;
		private TextBox txtSpokenForm;
		private UltraButton btnOK;
		private UltraButton btnCancel;
		private UltraLabel lblWordEditorNote;
		private PictureBox picWordEditorError;
		private UltraToolTipManager toolTipManager;
		#endregion variables

		#region InitializeComponent
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWordEditor));
			lblWrittenForm = new UltraLabel();
			lblSpokenForm = new UltraLabel();
			txtWrittenForm = new TextBox();
			txtSpokenForm = new TextBox();
			btnOK = new UltraButton();
			btnCancel = new UltraButton();
			lblWordEditorNote = new UltraLabel();
			picWordEditorError = new PictureBox();
			toolTipManager = new UltraToolTipManager(components);
			((ISupportInitialize)(picWordEditorError)).BeginInit();
			SuspendLayout();
			// 
			// lblWrittenForm
			// 
			resources.ApplyResources(lblWrittenForm, "lblWrittenForm");
			lblWrittenForm.Name = "lblWrittenForm";
			// 
			// lblSpokenForm
			// 
			resources.ApplyResources(lblSpokenForm, "lblSpokenForm");
			lblSpokenForm.Name = "lblSpokenForm";
			// 
			// txtWrittenForm
			// 
			resources.ApplyResources(txtWrittenForm, "txtWrittenForm");
			txtWrittenForm.Name = "txtWrittenForm";
			// 
			// txtSpokenForm
			// 
			resources.ApplyResources(txtSpokenForm, "txtSpokenForm");
			txtSpokenForm.Name = "txtSpokenForm";
			// 
			// btnOK
			// 
			resources.ApplyResources(btnOK, "btnOK");
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Name = "btnOK";
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Name = "btnCancel";
			// 
			// lblWordEditorNote
			// 
			resources.ApplyResources(lblWordEditorNote, "lblWordEditorNote");
			lblWordEditorNote.Name = "lblWordEditorNote";
			// 
			// picWordEditorError
			// 
			resources.ApplyResources(picWordEditorError, "picWordEditorError");
			picWordEditorError.Name = "picWordEditorError";
			picWordEditorError.TabStop = false;
			// 
			// toolTipManager
			// 
			toolTipManager.AutoPopDelay = 15000;
			toolTipManager.ContainingControl = this;
			toolTipManager.DisplayStyle = ToolTipDisplayStyle.Office2007;
			// 
			// FrmWordEditor
			// 
			AcceptButton = btnOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			Controls.Add(picWordEditorError);
			Controls.Add(lblWordEditorNote);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(txtSpokenForm);
			Controls.Add(txtWrittenForm);
			Controls.Add(lblSpokenForm);
			Controls.Add(lblWrittenForm);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Name = "FrmWordEditor";
			((ISupportInitialize)(picWordEditorError)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion InitializeComponent
	}
}
