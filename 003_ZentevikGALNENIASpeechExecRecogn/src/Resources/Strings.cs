using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources
{
	/// <summary>
	/// Texts of the offline recognition and adaptation screens, looked up in Strings.resx.
	/// </summary>
	internal class Strings
	{
		private static ResourceManager resourceMan;

		/// <summary>
		/// The resource manager of these texts.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to The recognition engine does not respond. Please restart the application..
		/// </summary>
		internal static string DRAGON_CALL_RESTART_SE
		{
			get { return ResourceManager.GetString("DRAGON_CALL_RESTART_SE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The word must not be empty..
		/// </summary>
		internal static string MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD
		{
			get { return ResourceManager.GetString("MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to This word already exists..
		/// </summary>
		internal static string MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST
		{
			get { return ResourceManager.GetString("MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to This word already exists with an empty spoken form..
		/// </summary>
		internal static string MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM
		{
			get { return ResourceManager.GetString("MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition was stopped..
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_ABORTED
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_ABORTED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition is stopping....
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_ABORTING
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_ABORTING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition stopped: the recognition engine does not respond..
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_DRAGON_CRASHED
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_DRAGON_CRASHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition finished: {0} recognized, {1} rejected..
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_FINISHED
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition finished with an error..
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_FINISHED_WITH_ERROR
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_FINISHED_WITH_ERROR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition is in progress....
		/// </summary>
		internal static string OFFLINE_RECOGNITION_QUEUE_IS_IN_PROGESS
		{
			get { return ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_IS_IN_PROGESS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Active.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_TAB_ACTIVE
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_TAB_ACTIVE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finished.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_TAB_FINISHED
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_TAB_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rejected.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_TAB_REJECTED
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_TAB_REJECTED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adaptation.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_TAB_ADAPTATION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_TAB_ADAPTATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Active.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_ACTIVE
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_ACTIVE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finished.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_FINISHED
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rejected.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_REJECTED
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_REJECTED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adaptation.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_ADAPTATION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_ADAPTATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Active.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_ACTIVE_DESCRIPTION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_ACTIVE_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finished.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_FINISHED_DESCRIPTION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_FINISHED_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rejected.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_STATE_REJECTED_DESCRIPTION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_STATE_REJECTED_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Remove from queue.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_ACTIVE_REMOVE
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_ACTIVE_REMOVE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Clear the finished list.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_FINISHED_CLEAR
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_FINISHED_CLEAR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Remove from list.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REMOVE
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REMOVE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Requeue.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REQUEUE
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REQUEUE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Requeue all.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REQUEUE_ALL
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_REJECTED_REQUEUE_ALL", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Refresh.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_COMMAND_ADAPTATION_REFRESH
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_COMMAND_ADAPTATION_REFRESH", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Start/stop offline recognition.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Start adaptation.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_ACTION_START_ADAPTATION
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_ACTION_START_ADAPTATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Speech recognition settings.
		/// </summary>
		internal static string RECOGNITION_PANEL_ITEM_ACTION_SR_SETTINGS
		{
			get { return ResourceManager.GetString("RECOGNITION_PANEL_ITEM_ACTION_SR_SETTINGS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Canceling.
		/// </summary>
		internal static string RECOGNITION_STATE_CANCELING
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_CANCELING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Converting.
		/// </summary>
		internal static string RECOGNITION_STATE_CONVERTING
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_CONVERTING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finished.
		/// </summary>
		internal static string RECOGNITION_STATE_FINISHED
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Queued.
		/// </summary>
		internal static string RECOGNITION_STATE_QUEUED
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_QUEUED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Recognizing.
		/// </summary>
		internal static string RECOGNITION_STATE_RECOGNIZING
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_RECOGNIZING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rejected.
		/// </summary>
		internal static string RECOGNITION_STATE_REJECTED
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_REJECTED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Synchronizing.
		/// </summary>
		internal static string RECOGNITION_STATE_SYNCHRONIZING
		{
			get { return ResourceManager.GetString("RECOGNITION_STATE_SYNCHRONIZING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Abort the current recognition.
		/// </summary>
		internal static string TEXT_ABORT_CURRENT_RECOGNITION
		{
			get { return ResourceManager.GetString("TEXT_ABORT_CURRENT_RECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition stops at once; the current dictation stays in the queue..
		/// </summary>
		internal static string TEXT_ABORT_CURRENT_RECOGNITION_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_ABORT_CURRENT_RECOGNITION_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Actions.
		/// </summary>
		internal static string TEXT_ACTIONS
		{
			get { return ResourceManager.GetString("TEXT_ACTIONS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Acoustic.
		/// </summary>
		internal static string TEXT_ADAPTATION_ACOUSTIC_MODE
		{
			get { return ResourceManager.GetString("TEXT_ADAPTATION_ACOUSTIC_MODE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adaptation mode.
		/// </summary>
		internal static string TEXT_ADAPTATION_ADAPT_MODE
		{
			get { return ResourceManager.GetString("TEXT_ADAPTATION_ADAPT_MODE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stop.
		/// </summary>
		internal static string TEXT_ADAPTATION_STOP
		{
			get { return ResourceManager.GetString("TEXT_ADAPTATION_STOP", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adaptation.
		/// </summary>
		internal static string TEXT_ADAPTATION_TAB_TITLE
		{
			get { return ResourceManager.GetString("TEXT_ADAPTATION_TAB_TITLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Vocabulary.
		/// </summary>
		internal static string TEXT_ADAPTATION_VOCABULARY_MODE
		{
			get { return ResourceManager.GetString("TEXT_ADAPTATION_VOCABULARY_MODE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Close.
		/// </summary>
		internal static string TEXT_CLOSE
		{
			get { return ResourceManager.GetString("TEXT_CLOSE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Do not stop offline recognition.
		/// </summary>
		internal static string TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION
		{
			get { return ResourceManager.GetString("TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition goes on..
		/// </summary>
		internal static string TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to File name.
		/// </summary>
		internal static string TEXT_FILE_NAME
		{
			get { return ResourceManager.GetString("TEXT_FILE_NAME", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Progress.
		/// </summary>
		internal static string TEXT_PROGRESS
		{
			get { return ResourceManager.GetString("TEXT_PROGRESS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Recognition state.
		/// </summary>
		internal static string TEXT_RECOGNITION_STATE
		{
			get { return ResourceManager.GetString("TEXT_RECOGNITION_STATE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Dictation: {0}.
		/// </summary>
		internal static string TEXT_REJECTED_DICTATION_PATH
		{
			get { return ResourceManager.GetString("TEXT_REJECTED_DICTATION_PATH", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Rejection information.
		/// </summary>
		internal static string TEXT_REJECTION_INFORMATION
		{
			get { return ResourceManager.GetString("TEXT_REJECTION_INFORMATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Several dictations are selected..
		/// </summary>
		internal static string TEXT_REJECTION_MULTIPLE_DICT_SELECTED
		{
			get { return ResourceManager.GetString("TEXT_REJECTION_MULTIPLE_DICT_SELECTED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Reason: {0}.
		/// </summary>
		internal static string TEXT_REJECTION_REASON
		{
			get { return ResourceManager.GetString("TEXT_REJECTION_REASON", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The dictations are made available for adaptation again....
		/// </summary>
		internal static string TEXT_ROLLBACK_ADAPTATION_DICTATION_STATES
		{
			get { return ResourceManager.GetString("TEXT_ROLLBACK_ADAPTATION_DICTATION_STATES", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Resetting the adaptation dictations.
		/// </summary>
		internal static string TITLE_ROLLBACK_ADAPTATION_DICTATION_STATES
		{
			get { return ResourceManager.GetString("TITLE_ROLLBACK_ADAPTATION_DICTATION_STATES", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Adapts the user profile to the voice in the dictations of the adaptation folder..
		/// </summary>
		internal static string TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to This can take a long time..
		/// </summary>
		internal static string TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE2
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE2", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Acoustic adaptation.
		/// </summary>
		internal static string TEXT_START_ADAPTATION_ACOUSTIC_TITLE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_ACOUSTIC_TITLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Closes this window without adaptation..
		/// </summary>
		internal static string TEXT_START_ADAPTATION_CLOSE_MESSAGE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_CLOSE_MESSAGE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Close.
		/// </summary>
		internal static string TEXT_START_ADAPTATION_CLOSE_TITLE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_CLOSE_TITLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Choose how the user profile is adapted to the dictations of the adaptation folder..
		/// </summary>
		internal static string TEXT_START_ADAPTATION_MESSAGE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_MESSAGE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Start adaptation.
		/// </summary>
		internal static string TEXT_START_ADAPTATION_TITLE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_TITLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Finds the words of the dictations the vocabulary does not know and adds those you choose..
		/// </summary>
		internal static string TEXT_START_ADAPTATION_VOCABULARY_MESSAGE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_VOCABULARY_MESSAGE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Vocabulary extension.
		/// </summary>
		internal static string TEXT_START_ADAPTATION_VOCABULARY_TITLE
		{
			get { return ResourceManager.GetString("TEXT_START_ADAPTATION_VOCABULARY_TITLE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Start offline recognition.
		/// </summary>
		internal static string TEXT_START_RECOGNITION_QUEUE
		{
			get { return ResourceManager.GetString("TEXT_START_RECOGNITION_QUEUE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stop offline recognition.
		/// </summary>
		internal static string TEXT_STOP_OFFLINE_RECOGNITION
		{
			get { return ResourceManager.GetString("TEXT_STOP_OFFLINE_RECOGNITION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to How should offline recognition stop?.
		/// </summary>
		internal static string TEXT_STOP_OFFLINE_RECOGNITION_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_STOP_OFFLINE_RECOGNITION_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Stop offline recognition.
		/// </summary>
		internal static string TEXT_STOP_RECOGNITION_QUEUE
		{
			get { return ResourceManager.GetString("TEXT_STOP_RECOGNITION_QUEUE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Tasks.
		/// </summary>
		internal static string TEXT_TASKS
		{
			get { return ResourceManager.GetString("TEXT_TASKS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Wait until the current recognition is finished.
		/// </summary>
		internal static string TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED
		{
			get { return ResourceManager.GetString("TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Offline recognition stops after the current dictation..
		/// </summary>
		internal static string TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED_DESCRIPTION
		{
			get { return ResourceManager.GetString("TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED_DESCRIPTION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Vocabulary extension error.
		/// </summary>
		internal static string TITLE_VOCABULARY_EXTENSION_ERROR
		{
			get { return ResourceManager.GetString("TITLE_VOCABULARY_EXTENSION_ERROR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Vocabulary extension in progress.
		/// </summary>
		internal static string TITLE_VOCABULARY_EXTENSION_IN_PROGRESS
		{
			get { return ResourceManager.GetString("TITLE_VOCABULARY_EXTENSION_IN_PROGRESS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Looking for unknown words.
		/// </summary>
		internal static string TITLE_COLLECTING_UNKNOWN_WORDS
		{
			get { return ResourceManager.GetString("TITLE_COLLECTING_UNKNOWN_WORDS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Acoustic adaptation.
		/// </summary>
		internal static string TITLE_ACOUSTIC_ADAPTATION
		{
			get { return ResourceManager.GetString("TITLE_ACOUSTIC_ADAPTATION", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Next.
		/// </summary>
		internal static string TEXT_NEXT
		{
			get { return ResourceManager.GetString("TEXT_NEXT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Add unknown words.
		/// </summary>
		internal static string TITLE_ADD_UNKNOWN_WORDS
		{
			get { return ResourceManager.GetString("TITLE_ADD_UNKNOWN_WORDS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Tick the words to add to the vocabulary. Double-click a word to edit it..
		/// </summary>
		internal static string TEXT_ADD_UNKNOWN_WORDS_MESSAGE
		{
			get { return ResourceManager.GetString("TEXT_ADD_UNKNOWN_WORDS_MESSAGE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Written form.
		/// </summary>
		internal static string TEXT_WRITTEN_FORM
		{
			get { return ResourceManager.GetString("TEXT_WRITTEN_FORM", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Spoken form.
		/// </summary>
		internal static string TEXT_SPOKEN_FORM
		{
			get { return ResourceManager.GetString("TEXT_SPOKEN_FORM", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Add.
		/// </summary>
		internal static string TEXT_ADD
		{
			get { return ResourceManager.GetString("TEXT_ADD", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Edit....
		/// </summary>
		internal static string TEXT_EDIT
		{
			get { return ResourceManager.GetString("TEXT_EDIT", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Add words.
		/// </summary>
		internal static string TEXT_ADD_WORDS
		{
			get { return ResourceManager.GetString("TEXT_ADD_WORDS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Cancel.
		/// </summary>
		internal static string TEXT_CANCEL
		{
			get { return ResourceManager.GetString("TEXT_CANCEL", Culture); }
		}
	}
}
