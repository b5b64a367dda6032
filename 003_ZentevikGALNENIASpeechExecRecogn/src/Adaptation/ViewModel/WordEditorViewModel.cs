using System;
using Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel
{
	///<summary>Sets the editing row to the edited Word</summary>
	public sealed class WordEditorViewModel : ViewModelBase
	{
		#region Constructors

		///<summary>The ViewModel for the WordEditor</summary>
		public WordEditorViewModel(DSUnknownWords words, 
									DSUnknownWords.UnknownWordsRow editingRow)
		{
			// Assigning through the properties below runs validation immediately, so the dialog
			// opens with the right error and OK state.
			Trace.LogEnter();
			_knownWords = words;
			_editingRow = editingRow;

			// copy from the model to the viewModel
			WrittenForm = _editingRow.WrittenForm;
			SpokenForm = _editingRow.SpokenForm;
		}

		#endregion Constructors

		#region Methods

		///<summary>Save token changes when hitting save (in ADD or UPDATE mode)</summary>
		public void SaveChanges()
		{
			Trace.LogEnter();

			// Copies back only on save; until then edits live in the view model alone.
			_editingRow.WrittenForm = WrittenForm;
			_editingRow.SpokenForm = SpokenForm;
		}

		/// <summary>
		/// Validates the word and sets or clears the error accordingly
		/// </summary>
		private void ValidateWord()
		{
			Trace.LogEnter();

			// An empty message means valid; any other text is shown as the error.
			var tempErrorMessage = "";

			// check for emptyness
			if (String.IsNullOrEmpty(_writtenForm))
			{
				tempErrorMessage = Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD;
			}
			else
			{
				tempErrorMessage = IsExistingWord();
			}

			// if there is an error set the error
			if (tempErrorMessage != "")
			{
				SetError((int)Field.TEXT, tempErrorMessage);
				return;
			}

			// no error clear the error
			ClearError((int)Field.TEXT);
		}

		/// <summary>
		/// Returns the error text for the first conflicting row, or an empty string when the word
		/// is new. The row being edited is skipped so an unchanged word does not clash with itself.
		/// </summary>
		private string IsExistingWord()
		{
			Trace.LogEnter();

			// see if the word is already known somewhere..
			foreach (DSUnknownWords.UnknownWordsRow temp in _knownWords.UnknownWords.Rows)
			{
				// skip the row we are editing
				if (temp == _editingRow)
				{
					continue;
				}

				// A spoken form equal to the written form clashes with a row that has this written
				// form and an empty spoken form, e.g. "Foo"/"Foo" against "Foo"/"".
				if (String.Compare(_spokenForm, _writtenForm) == 0 &&
					String.Compare(temp.WrittenForm, _writtenForm) == 0 && String.Compare(temp.SpokenForm, "") == 0)
				{
					return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM;
				}
				// The reverse case: an empty spoken form clashes with a row whose spoken form
				// equals its written form, e.g. "Foo"/"" against "Foo"/"Foo".
				if (String.Compare(_spokenForm, "") == 0 &&
					String.Compare(temp.WrittenForm, _writtenForm) == 0 &&
					String.Compare(temp.SpokenForm, _writtenForm) == 0)
				{
					return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM;
				}
				// Exact match on both forms; comparison is culture-sensitive and case-sensitive.
				if (String.Compare(temp.WrittenForm, _writtenForm) == 0 &&
					String.Compare(temp.SpokenForm, _spokenForm) == 0)
				{
					return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST;
				}
			}

			return "";
		}

		#endregion Methods

		#region Properties

		///<summary>The written form of the word</summary>
		public string WrittenForm
		{
			get { return _writtenForm; }
			set {
				_writtenForm = value;
				// Validation must run before the notifications so IsOKEnabled is read after the
				// error state has changed.
				ValidateWord();
				OnPropertyChanged("WrittenForm");
				OnPropertyChanged("IsOKEnabled");

			}
		}

		///<summary>The spoken form of the word</summary>
		public string SpokenForm
		{
			get { return _spokenForm; }
			set
			{
				_spokenForm = value;
				// The duplicate checks depend on both forms, so a spoken form change also
				// revalidates.
				ValidateWord(); 
				OnPropertyChanged("SpokenForm");
				OnPropertyChanged("IsOKEnabled");
			}
		}

		/// <summary>
		/// Derived from the error flag of the text field; it has no setter and changes only through
		/// the notifications raised by the form setters.
		/// </summary>
		public bool IsOKEnabled => !HasError[(int)Field.TEXT];

		#endregion

		#region Member Variables

		private DSUnknownWords _knownWords;
		private DSUnknownWords.UnknownWordsRow _editingRow;
		private string _writtenForm = "";
		private string _spokenForm = "";

		#endregion
	}
}
