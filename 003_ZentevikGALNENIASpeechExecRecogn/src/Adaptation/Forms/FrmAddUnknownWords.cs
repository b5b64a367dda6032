/*
 * Shows the unknown-word table in a grid where only the tick column is editable. Edit or a
 * double-click opens the current row in the word editor. OK collects the ticked rows as
 * written/spoken pairs and gives every profile key of the dictation map its own copy of the list.
 * Cancel in the direct workflow hands the dictations back for adaptation. Both buttons only set
 * DialogResult, which ends the modal form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
	/// <summary>
	/// Lets the user pick the unknown words to add to the vocabulary and edit them (in
	/// <see cref="FrmWordEditor"/>). OK hands the ticked words to every profile whose dictations were
	/// searched; Cancel in the direct adaptation workflow lets those dictations wait for adaptation
	/// again.
	/// </summary>
	public class FrmAddUnknownWords : FrmBase
	{
		private readonly DSUnknownWords _unknownWords;
		private readonly AdaptationManager _adaptationManager;
		private readonly Dictionary<DragonProfile, IDictationProperty[]> _dictationsByProfiles;
		private readonly Label lblMessage = new Label();
		private readonly DataGridView griWords = new DataGridView();
		private readonly Button btnEdit = new Button();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();

		/// <summary>Creates the form over <paramref name="unknownWords"/>.</summary>
		public FrmAddUnknownWords(DSUnknownWords unknownWords, AdaptationManager adaptationManager, Dictionary<DragonProfile, IDictationProperty[]> dictationsByProfiles)
		{
			Trace.LogEnter();
			_unknownWords = unknownWords;
			_adaptationManager = adaptationManager;
			// A null map becomes empty, so OK then yields no profiles and the Cancel reset gets
			// nothing to reset.
			_dictationsByProfiles = dictationsByProfiles ?? new Dictionary<DragonProfile, IDictationProperty[]>();
			// Starts empty so that a caller reading it after Cancel gets an empty map, not null.
			UnknownWordsToAddGroupedByProfiles = new Dictionary<DragonProfile, VocabularyExtensionData>();
			InitializeComponent();
		}

		/// <summary>Whether the form is part of the adaptation workflow (Cancel then resets the dictations).</summary>
		public bool IsDisplayedInDirectAdaptationWorkflow { get; set; }

		/// <summary>Help topic of the form.</summary>
		public int HelpID { get; set; }

		/// <summary>After OK: the ticked words for each profile.</summary>
		public Dictionary<DragonProfile, VocabularyExtensionData> UnknownWordsToAddGroupedByProfiles { get; private set; }

		/// <summary>Edits the word of the current row in the word editor.</summary>
		public void EditSelectedWord()
		{
			Trace.LogEnter();
			// With an empty table there is no current row, and nothing happens.
			if (griWords.CurrentRow == null)
			{
				return;
			}
			// The grid is bound to a DataView, so each bound item is a DataRowView whose Row is
			// the typed row.
			var row = (DSUnknownWords.UnknownWordsRow)((System.Data.DataRowView)griWords.CurrentRow.DataBoundItem).Row;
			using (var editor = new FrmWordEditor(_unknownWords, row))
			{
				editor.ShowDialog(this);
			}
			// Repaints the grid so changes made in the editor show at once.
			griWords.Refresh();
		}

		/// <summary>
		/// Column headers are set in DataBindingComplete because the grid creates its columns only
		/// after DataSource is assigned. Double-clicks on the header (row -1) are ignored.
		/// </summary>
		private void InitializeComponent()
		{
			Name = "FrmAddUnknownWords";
			Text = Strings.TITLE_ADD_UNKNOWN_WORDS;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			ClientSize = new Size(440, 340);
			MinimumSize = new Size(360, 260);

			lblMessage.Text = Strings.TEXT_ADD_UNKNOWN_WORDS_MESSAGE;
			lblMessage.SetBounds(12, 10, 416, 34);
			lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			griWords.Name = "griWords";
			griWords.SetBounds(12, 48, 416, 240);
			griWords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			griWords.AllowUserToAddRows = false;
			griWords.AllowUserToDeleteRows = false;
			griWords.RowHeadersVisible = false;
			griWords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			griWords.MultiSelect = false;
			griWords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			griWords.BackgroundColor = SystemColors.Window;
			griWords.DataBindingComplete += delegate
			{
				griWords.Columns[_unknownWords.UnknownWords.AddColumn.ColumnName].HeaderText = Strings.TEXT_ADD;
				griWords.Columns[_unknownWords.UnknownWords.AddColumn.ColumnName].FillWeight = 20;
				griWords.Columns[_unknownWords.UnknownWords.WrittenFormColumn.ColumnName].HeaderText = Strings.TEXT_WRITTEN_FORM;
				griWords.Columns[_unknownWords.UnknownWords.WrittenFormColumn.ColumnName].ReadOnly = true;
				griWords.Columns[_unknownWords.UnknownWords.SpokenFormColumn.ColumnName].HeaderText = Strings.TEXT_SPOKEN_FORM;
				griWords.Columns[_unknownWords.UnknownWords.SpokenFormColumn.ColumnName].ReadOnly = true;
			};
			griWords.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { EditSelectedWord(); } };
			griWords.DataSource = new System.Data.DataView(_unknownWords.UnknownWords);

			btnEdit.Name = "btnEdit";
			btnEdit.Text = Strings.TEXT_EDIT;
			btnEdit.SetBounds(12, 300, 90, 26);
			btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnEdit.Click += delegate { EditSelectedWord(); };

			btnOK.Name = "btnOK";
			btnOK.Text = Strings.TEXT_ADD_WORDS;
			btnOK.SetBounds(242, 300, 90, 26);
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Click += BtnOK_Click;

			btnCancel.Name = "btnCancel";
			btnCancel.Text = Strings.TEXT_CANCEL;
			btnCancel.SetBounds(338, 300, 90, 26);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Click += BtnCancel_Click;

			AcceptButton = btnOK;
			Controls.AddRange(new Control[] { lblMessage, griWords, btnEdit, btnOK, btnCancel });
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			Trace.LogEnter();
			// Commits a tick still being edited in the current cell, so the query below sees it.
			griWords.EndEdit();
			// Reads every table row in order, not the view. For example, three rows with the first
			// and third ticked give two pairs.
			var words = _unknownWords.UnknownWords.Rows.Cast<DSUnknownWords.UnknownWordsRow>()
				.Where(r => r.Add)
				.Select(r => new KeyValuePair<string, string>(r.WrittenForm, r.SpokenForm))
				.ToList();
			UnknownWordsToAddGroupedByProfiles = new Dictionary<DragonProfile, VocabularyExtensionData>();
			// With no ticked word, no profile gets an entry and the map stays empty. With two
			// ticked words and two profiles, each profile gets its own data holding both pairs.
			if (words.Count > 0)
			{
				foreach (DragonProfile profile in _dictationsByProfiles.Keys)
				{
					var data = new VocabularyExtensionData();
					data.Words.AddRange(words);
					UnknownWordsToAddGroupedByProfiles[profile] = data;
				}
			}
			DialogResult = DialogResult.OK;
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			Trace.LogEnter();
			// The dictations were taken for this extension; they wait for adaptation again.
			if (IsDisplayedInDirectAdaptationWorkflow)
			{
				// The form is passed as the owner of any window the helper shows.
				AdaptationUIHelper.ResetAdaptationDictationsState(_adaptationManager, _dictationsByProfiles, this);
			}
			DialogResult = DialogResult.Cancel;
		}
	}
}
