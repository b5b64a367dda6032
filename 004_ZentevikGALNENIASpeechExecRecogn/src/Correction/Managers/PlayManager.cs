/*
 * Drives playback, fast forward and rewind of dictation audio during correction, and keeps the
 * text cursor or highlight in step with the audio position. Play and wind requests build start/end
 * position tables from TextManager's recognized word lists, after filling audio gaps with
 * synthetic missing-word elements. The tables then go to the AudioManager, either as one play list
 * or one segment at a time for winding. AudioManager events drive the rest: each sound position
 * change picks the word whose span contains it, and each Paused notification while winding starts
 * the next segment. Requests queued in NextAction are carried out on a 50 ms timer tick.
 * Initialize must run before any other call, and _isProcessing keeps the start and stop methods
 * from overlapping.
 */
#pragma warning disable 1591
using System;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using SpExec.Recorder.Types.Audio;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers
{
    /// <summary>
    /// Manager class for SmAudio playback management
    /// </summary>
    public class PlayManager
    {
        #region memmber
        #region Constants
        /// <summary>
        /// Notification interval for position, audio and volume change
        /// </summary>
        private const int NOTIFICATION_SOUNDPOSITION_INTERVAL = 50;

        /// <summary>
        /// Text given to the synthetic elements that GetMissingSoundChunks creates for stretches of
        /// audio no recognized word covers; IsMissingWord compares against it.
        /// </summary>
        private const string MISSING_WORD = "MISSING_WORD";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Set by Initialize and cleared by DeInitialize; CheckInitialize throws while it is null,
        /// so most public methods need Initialize first.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.AudioManager.AudioManager _audioManager;

        /// <summary>
        /// Last state reported by the AudioManager, or Paused after a user stop; its Rewinding
        /// value decides which word list and direction the position handler uses.
        /// </summary>
        SpExec.Recorder.Types.Audio.AudioState _audioState;

        /// <summary>
        /// True if there is an event which is processing
        /// </summary>
        private bool _isProcessing;

		/// <summary>
		/// Forward position table: row 0 holds start positions and row 1 end positions, one column
		/// per word, then one per contiguous run after CreateSoundPlayList merges them.
		/// </summary>
		private int[,] _soundPositions;

        /// <summary>
        /// Rewind position table with the rows swapped: row 0 holds each word's end and row 1 its
        /// start, so each column runs backwards in time.
        /// </summary>
        private int[,] _rewindSoundPositions;

        /// <summary>
        /// Clamped start/end of every entry in TextManager.AllRecognizedWordList;
        /// GetMissingSoundChunks scans it to find audio no word covers.
        /// </summary>
        private int[,] _allSoundPositions;

        /// <summary>
        /// Two dimensional list for actual playing (dynamically updated)
        /// </summary>
        /// <remarks>Row1: start position, Row2: end position</remarks>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_I4)]
        private int[,] _soundPlayList;

        /// <summary>
        /// Rewind counterpart of _soundPlayList; Winding hands its columns to WindFromTo one at a
        /// time, and Stop sets it to null.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_I4)]
        private int[,] _rewindSoundPlayList;

		/// <summary>
		/// Column index of the next segment Winding will play; CreateSoundPlayList resets it to 0
		/// and each successful Winding call advances it by one.
		/// </summary>
		private int _actualWindingSound;

		/// <summary>
		/// Polls NextAction every NOTIFICATION_SOUNDPOSITION_INTERVAL milliseconds; being a Windows
		/// Forms timer, its Tick runs on the thread that owns the message loop.
		/// </summary>
		System.Windows.Forms.Timer _timer;

		/// <summary>
		/// Pending transition requested from outside; NextActionTick carries it out and clears it.
		/// Always accessed under NextActionLock.
		/// </summary>
		AudioState? _nextAction;

        /// <summary> Stores the last highlighted phrase element </summary>
        PhraseElement _lastHighlightElement = null;

        private List<PhraseElement> _allRecognizedWordList = new List<PhraseElement>();

        /// <summary>
        /// Gap elements from the most recent GetMissingSoundChunks run; MergeSoundChunk splices
        /// them into the word lists and removes those it uses for the rewind list.
        /// </summary>
        private List<PhraseElement> _missingChunks = new List<PhraseElement>();

        /// <summary> Stores the last processed sound position </summary>
        private int? _previousSoundPosition = null;

        /// <summary>
        /// Serializes reads and writes of _nextAction. NextActionTick also takes it to make its
        /// read-compare-clear step atomic.
        /// </summary>
        private object NextActionLock = new object();

		#endregion Fields
		#endregion

		#region Events

		/// <summary>
		/// This event is fired when AudioState is changed
		/// </summary>
		public virtual event VoidDelegate AudioStateChange;

        /// <summary>
        /// This event is fired when a playback is requested
        /// </summary>
        public event TemplatedVoidDelegate<SpExec.Recorder.Types.Audio.AudioState> PlaybackPrepareRequest;

        /// <summary>
        /// This event is fired when tne actual volume is changed
        /// </summary>
        public event System.Action<int> VolumeLevelChanged;

		#endregion Events

		#region Properties

        /// <summary>
        /// Gets the AudioManager object
        /// </summary>
        public virtual Zentevik.GALNENIA.SpeechExec.AudioManager.AudioManager AudioManager
        {
            get
            {
                return _audioManager;
            }
        }

		/// <summary>
		/// True only while Stop or one of the Start methods is running; those methods return at
		/// once while it is set, and position notifications are ignored.
		/// </summary>
		public virtual bool IsProcessing
		{
			get
			{
				return _isProcessing;
			}
		}

		public virtual AudioState AudioState
		{
			get
			{
				return _audioState;
			}
		}

		/// <summary>
		/// Queued action that the next timer tick applies after stopping current playback. Setting
		/// it again before the tick replaces the earlier request.
		/// </summary>
		public virtual AudioState? NextAction
		{
			get
			{
				AudioState? val = null;
				lock(NextActionLock)
                    val = _nextAction;
                return val;
			}
			set
			{
				lock(NextActionLock)
                    _nextAction = value;
			}
		}

        /// <summary>
        /// Gets the actual SoundPlayList
        /// </summary>
        public virtual int[,] SoundPlayList
        {
            get
            {
                return this._soundPlayList;
			}
		}

        /// <summary>
        /// Gets the actual RewindSoundPlayList
        /// </summary>
        public virtual int[,] RewindSoundPlayList
        {
            get
            {
                return this._rewindSoundPlayList;
            }
        }

        /// <summary>
        /// Gets the sound length
        /// </summary>
        public virtual int SoundLength
        {
            get
            {
                // Throws NotInitializedException instead of a null dereference when Initialize has
                // not been called.
                CheckInitialize();

                return _audioManager.SoundLength;
            }
        }

        /// <summary>
        /// When true, the matched word is highlighted during playback. When false and playing, the
        /// match is only remembered and the cursor moves to it when playback stops.
        /// </summary>
        public virtual bool CorrectionEnableHighlight { get; set; }

        #endregion Properties

        #region Constructors/Destructors
        
        /// <summary>
        /// Default constructor of the PlayManager class
        /// </summary>
        protected PlayManager()
        {
            Trace.LogEnter("PlayManager", "PlayManager");
        }

        /// <summary>
        /// Instance of playmanager whithout singleton 
        /// </summary>
        public static PlayManager I
        {
            // Registers a new PlayManager with ObjectFactory on first access, then returns
            // whatever instance the factory holds for the PlayManager type.
            get
            {
                if (!ObjectFactory.ContainsInstance<PlayManager>())
                {
                    ObjectFactory.RegisterInstance(typeof(PlayManager), new PlayManager());
                }

                return ObjectFactory.GetInstance<PlayManager>();
            }
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Subscribes only to state and volume changes. Sound position notifications are subscribed
        /// by SubscribeSoundPositionChangeEvent when playback starts and dropped again by Stop.
        /// </summary>
        public virtual void Initialize(Zentevik.GALNENIA.SpeechExec.AudioManager.AudioManager audioManager)
        {
            Trace.LogEnter("PlayManager", "Initialize");
            _audioManager = audioManager;
            _audioManager.AudioStateChanged += new Action<SpExec.Recorder.Types.Audio.AudioState>(AudioManager_AudioStateChange);
            _audioManager.VolumeChanged += new Action<int>(AudioManager_VolumeChanged);
		}

		/// <summary>
		/// Starts the polling that carries out NextAction; NextActionTick uses _timer directly, so
		/// this must run before the first tick or TickNextActionTimer call.
		/// </summary>
		public virtual void InitializeActionTimer()
		{
			Trace.LogEnter("PlayManager", "InitializeActionTimer");
			_timer = new System.Windows.Forms.Timer();
			_timer.Tick += new EventHandler(NextActionTick);
			_timer.Interval = NOTIFICATION_SOUNDPOSITION_INTERVAL;
			_timer.Start();
		}
		/// <summary>
		/// Drops notifications that arrive while Stop or a Start method is rebuilding play lists or
		/// changing state.
		/// </summary>
		private void AudioManager_AudioSoundPositionChanged(int NewPosition)
		{
			Trace.LogEnter("PlayManager", "AudioManager_AudioSoundPositionChanged", "{0}", NewPosition);
			if(!_isProcessing)
				this.OnSmAudioSoundPositionChanged(NewPosition);
		}

		/// <summary>
		/// Runs one tick synchronously, so a queued NextAction takes effect immediately instead of
		/// on the next timer interval.
		/// </summary>
		public virtual void TickNextActionTimer()
		{
			NextActionTick(null, null);
		}

		/// <summary>
		/// The timer is stopped during the work and restarted in finally, so a slow action never
		/// overlaps another tick, even when the action throws.
		/// </summary>
		private void NextActionTick(object sender, EventArgs e)
		{
			try
			{
				_timer.Stop();
				AudioState? nextAction = NextAction;
				if (nextAction.HasValue)
				{
					// Stop(false) halts the engine and drops the play lists but leaves _audioState
					// unchanged and raises no event, because the action that follows sets the new
					// state.
					Stop(false);
					// Clears the request only if it still equals the value read above. A different
					// request queued while Stop ran is kept for the next tick instead of being
					// lost.
					lock(NextActionLock)
						if (nextAction == NextAction)
							NextAction = null;
					switch (nextAction.Value)
					{
						case AudioState.FastForwarding:
							StartFastForward(true);
							break;
						case AudioState.Rewinding:
							StartFastRewind(true);
							break;
						case AudioState.Playing:
							StartPlay(true);
							break;
						// A queued Paused becomes a user stop, which switches _audioState to
						// Paused and raises AudioStateChange.
						case AudioState.Paused:
							Stop(true);
							break;
					}
				}
			}
			finally
			{
				_timer.Start();
			}
		}

        /// <summary>
        /// Gets whether the specified phrase element is missing word or not
        /// </summary>
        /// <param name="element">The phrase element to check</param>
        /// <returns>True if the element is a missing word</returns>
        private bool IsMissingWord(PhraseElement element)
        {
            Trace.LogEnter("PlayManager", "IsMissingWord");
            return element.PhraseElementText == MISSING_WORD;
        }

        /// <summary>
        /// Handles a sound position change of the AudioManager
        /// </summary>
        private void OnSmAudioSoundPositionChanged(int NewPosition)
        {
            // Matches the new audio position to a word, starting from the current cursor position.
            // Every exception is logged here rather than passed back to the AudioManager's event.
            try
            {
                int cursorPos;
                // The last explicitly set row/column position takes priority over the live cursor;
                // both are reduced to one absolute offset for comparison with each word's
                // position.
                if (TextManager.I.LastSetCursorPosition != null)
                    cursorPos = TextManager.I.ConvertRowColToAbs(TextManager.I.LastSetCursorPosition.Line, TextManager.I.LastSetCursorPosition.Col);
                else
                    cursorPos = TextManager.I.CursorPos;

                bool rewind = this._audioState == AudioState.Rewinding;
                List<PhraseElement> currentWordList = rewind ? TextManager.I.RewindRecognizedWordList : TextManager.I.RecognizedWordList;

                // Repeated notifications for the same position are ignored; StartPlay and the wind
                // methods reset _previousSoundPosition, so the first notification after a start
                // always passes.
                if (_previousSoundPosition.HasValue && NewPosition == _previousSoundPosition)
                    return;

                PhraseElement found = null;
                PhraseElement nextToHighlight = null;

                for (int i = 0; i < currentWordList.Count; i++)
                {
                    PhraseElement eltCurrent = currentWordList[i];
                    int actualAbsCursorPos = TextManager.I.ConvertRowColToAbs(eltCurrent.CursorPosition.Line,
                        eltCurrent.CursorPosition.Col); //cursor:start, pressel end
                    // Only words at or after the cursor count when moving forward, and at or
                    // before it when rewinding. With highlighting off during playback, every word
                    // is eligible.
                    if (((rewind && cursorPos >= actualAbsCursorPos) || (!rewind && cursorPos <= actualAbsCursorPos)
                        || (!CorrectionEnableHighlight && _audioState == AudioState.Playing))
                        )
                    {
                        // A word matches when the position lies within 120 of its span on either
                        // side. For example, a word spanning 1000–1400 matches any position from
                        // 880 to 1520.
                        int positionOffsetMS = 120;
                        if (NewPosition >= eltCurrent.StartPosition - positionOffsetMS &&
                            NewPosition <= eltCurrent.EndPosition + positionOffsetMS)
                        {
                            found = eltCurrent;
                            nextToHighlight = GetNextToHightlightableElement(rewind, currentWordList, i, 1);

                            // If the match was already highlighted and the next element in the
                            // playing direction carries the same bookmark id, the match moves on
                            // to that element. The comparison with the previous position also has
                            // to hold; moving forward from a previous position of 1000 to 1050,
                            // for example, passes because 1000 > 930.
                            if (eltCurrent.WasHighlighted && nextToHighlight != null && eltCurrent.BookmarkId == nextToHighlight.BookmarkId &&
                                ((rewind && _previousSoundPosition.HasValue && _previousSoundPosition.Value < NewPosition - positionOffsetMS) || (!rewind && _previousSoundPosition.HasValue && _previousSoundPosition.Value > NewPosition - positionOffsetMS)))
                            {
                                found = nextToHighlight;
                                nextToHighlight = GetNextToHightlightableElement(rewind, currentWordList, i, 2);
                            }

                            break;
                        }
                    }
                }

                // Only the first match of an element acts; WasHighlighted then keeps later
                // notifications inside the same span from repeating the highlight or cursor move.
                if (found != null && !found.WasHighlighted)
                {
                    found.WasHighlighted = true;
                    if (CorrectionEnableHighlight)
                    {
                        if (nextToHighlight != null)
                            TextManager.I.Highlight(found, nextToHighlight, rewind, false, false);
                        else
                            TextManager.I.Highlight(found);
                    }
                    else if (_audioState != AudioState.Playing)
                    {
                        TextManager.I.DeselectTextEx(rewind);
                        TextManager.I.SetCursorPosition(found);
                    }
                    else
                        _lastHighlightElement = found;
                }

                // Recorded even when nothing matched, so both the duplicate check and the bookmark
                // skip above compare against the last notification received.
                this._previousSoundPosition = NewPosition;
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Returns the element offset steps away in the playing direction, or null past either end.
        /// Rewinding from i = 0 with offset 1 gives null; forward with 5 elements, i = 3 and offset
        /// 2 also gives null, because index 5 is out of range.
        /// </summary>
        private PhraseElement GetNextToHightlightableElement(
            bool rewind, List<PhraseElement> currentWordList, int i, int offset)
        {
            Trace.LogEnter("PlayManager", "GetNextToHightlightableElement", "{0}, {1}, {2}", rewind, i, offset);

            PhraseElement nextToHighlight;
            if (rewind)
                nextToHighlight = i > (offset - 1) ? currentWordList[i - offset] : null;
            else
                nextToHighlight = currentWordList.Count > (i + offset) ? currentWordList[i + offset] : null;
            return nextToHighlight;
        }

        /// <summary>
        /// Handles the AudioStateChanged event of the AudioManager class
        /// </summary>
        /// <param name="state">The new audio state</param>
        private void AudioManager_AudioStateChange(SpExec.Recorder.Types.Audio.AudioState state)
        {
            Trace.LogEnter("PlayManager", "AudioManager_AudioStateChange", "{0}", state);

            if ((state == SpExec.Recorder.Types.Audio.AudioState.Paused))
            {
                if (_audioState == SpExec.Recorder.Types.Audio.AudioState.Rewinding)
                {
                    if (Winding(true))
                        return;
                }
                else if (_audioState == SpExec.Recorder.Types.Audio.AudioState.FastForwarding)
                {
                    if (Winding(false))
                        return;
                }

                // Once the segments are used up, or on a plain pause, Stop(true) sets _audioState
                // to Paused and raises the event itself. The check below then finds no change, so
                // the event is not raised twice.
                Stop(true);
            }

            //check if state is new and invoke events
            if (state != _audioState)
            {
                _audioState = state;
                OnAudioStateChange();
            }
        }

        /// <summary>
        /// Handles the VolumeChanged event of the AudioManager class
        /// </summary>
        /// <param name="volumeLevel">The new volume level</param>
        private void AudioManager_VolumeChanged(int volumeLevel)
        {
            // Passes the AudioManager's volume level straight on to VolumeLevelChanged
            // subscribers.
            Trace.LogEnter("PlayManager", "AudioManager_VolumeChanged", "{0}", volumeLevel);
            if (VolumeLevelChanged != null)
                VolumeLevelChanged(volumeLevel);
        }

        private void OnAudioStateChange()
        {
            Trace.LogEnter("PlayManager", "OnAudioStateChange");
            if (AudioStateChange != null)
                AudioStateChange();
        }

        private void OnPlaybackPrepareRequest(SpExec.Recorder.Types.Audio.AudioState audioState)
        {
            Trace.LogEnter("PlayManager", "OnPlaybackPrepareRequest", "{0}", audioState);
            if (PlaybackPrepareRequest != null)
                PlaybackPrepareRequest(audioState);
        }

        /// <summary>
        /// The timer goes first so that no queued action runs against a manager being detached.
        /// Each unsubscription has its own try, so one failure does not stop the others.
        /// </summary>
        public virtual void DeInitialize()
        {
            Trace.LogEnter("PlayManager", "DeInitialize");
            DeinitializeActionTimer();
            if(_audioManager != null)
            {
                try
                {
                    _audioManager.AudioStateChanged -= AudioManager_AudioStateChange;
                }
                catch {} // do nothing only sync problem
                try
                {
                    _audioManager.SoundPositionChanged -= AudioManager_AudioSoundPositionChanged;
                }
                catch {} // do nothing only sync problem
                try
                {
                    _audioManager.VolumeChanged -= AudioManager_VolumeChanged;
                }
                catch {} // do nothing only sync problem
            }
            // After this, every method that calls CheckInitialize throws until Initialize is
            // called again.
            _audioManager = null;
        }

        /// <summary>
        /// A second call does nothing because _timer is null after the first.
        /// </summary>
        public virtual void DeinitializeActionTimer()
		{
			Trace.LogEnter("PlayManager", "DeinitializeActionTimer");
			if (_timer != null)
			{
				_timer.Stop();
				try{ _timer.Tick -= NextActionTick; }
				catch{}
				_timer = null;
			}
		}

        /// <summary>
        /// Deinitializes only the underlying SmAudio engine; the AudioManager reference and its
        /// event subscriptions stay in place. It does nothing when Initialize has not run.
        /// </summary>
        public virtual void DeInitializeSmAudio()
        {
            Trace.LogEnter("PlayManager", "DeInitializeSmAudio");
            if(_audioManager != null)
            {
                _audioManager.SmAudio.Deinitialize();
            }
        }

        public virtual void CheckInitialize()
        {
            Trace.LogEnter("PlayManager", "CheckInitialize");

            if (_audioManager == null)
            {
                throw new NotInitializedException("The AudioManager object is null!",
                    "The AudioManager object is null! This message shall not be displayed on the UI!");
            }
        }

        /// <summary>
        /// Calls the SmAudio.Open method
        /// </summary>
        public virtual void Open(string audioFilePath)
        {
            Trace.LogEnter("PlayManager", "Open", "{0}", audioFilePath);
            CheckInitialize();

            // Drops any queued request so it cannot run against the newly opened file.
            NextAction = null;
            _audioManager.OpenForCorrection(audioFilePath);
            // Position and audio notifications use the same 50 interval as the action timer.
            _audioManager.NotificationIntervalPosLength = NOTIFICATION_SOUNDPOSITION_INTERVAL;
            _audioManager.NotificationIntervalAudio = NOTIFICATION_SOUNDPOSITION_INTERVAL;
            _audioManager.AudioFeedback = true;
        }

        /// <summary>
        /// Calls the SmAudio.Close method
        /// </summary>
        public virtual void Close()
        {
            Trace.LogEnter("PlayManager", "Close");

            CheckInitialize();

            _audioManager.CloseForCorrection();
            NextAction = null;
        }

        /// <summary>
        /// Calls the SmAudio.Stop method
        /// </summary>
        internal virtual void Stop(bool stopDoneByUser)
        {
            // The stopDoneByUser argument decides whether the state switches to Paused and
            // AudioStateChange fires. Internal stops before a new action pass false, leaving both
            // to that action.
            Trace.LogEnter("PlayManager", "Stop", "{0}", stopDoneByUser);

            CheckInitialize();
            if (_isProcessing)
                return;

            try
            {
                _isProcessing = true;

                var state = _audioState;
                // Captures the state before any change; the deselect direction and the final
                // cursor placement below depend on what was running, not on the new state.
                if (state != SpExec.Recorder.Types.Audio.AudioState.Paused)
                {
                    try
                    {
                        // Unsubscribing first keeps late position notifications from highlighting
                        // text after the stop.
                        _audioManager.SoundPositionChanged -= new Action<int>(AudioManager_AudioSoundPositionChanged);
                    }
                    catch { } // do nothing only sync problem

                    if (stopDoneByUser)
                        _audioState = SpExec.Recorder.Types.Audio.AudioState.Paused;
                }

                // The engine is told to stop only when SmAudio is not already Ready.
                if (_audioManager.SmAudio.State != Zentevik.GALNENIA.SpeechMagic.SmXAudioLib.SmXAudioState.Ready)
                   _audioManager.Stop();

                // With both play lists null, a later Paused notification makes Winding return
                // false, so no further segment starts.
                _soundPlayList = null;
                _rewindSoundPlayList = null;

                if (state != SpExec.Recorder.Types.Audio.AudioState.Paused)
                {
                    TextManager.I.DeselectTextEx(state == SpExec.Recorder.Types.Audio.AudioState.Rewinding);
                    if (stopDoneByUser)
                        OnAudioStateChange();
                }

                // With highlighting off, playback only remembered the last matched word; the
                // cursor now moves to its bookmark when it has one, otherwise to the element
                // itself.
                if (!CorrectionEnableHighlight && state == AudioState.Playing && _lastHighlightElement != null)
                {
                    if (!string.IsNullOrEmpty(_lastHighlightElement.BookmarkId))
                        TextManager.I.SetCursorPositionToBookmark(_lastHighlightElement.BookmarkId);
                    else
                        TextManager.I.SetCursorPosition(_lastHighlightElement);
                    _lastHighlightElement = null;
                }
            }
            finally
            {
                _isProcessing = false;
            }
        }

        /// <summary>
        /// Calls the AudioManager.PlayList method from the selection start.
        /// This method is based on buttonsignal, avoid to get touched the wrong entry point of the method
        /// </summary>
        internal virtual void StartPlay(bool reopenDocument)
        {
            // Order matters: the cursor must be at the selection start before TextManager builds
            // the word lists from it, and those lists must exist before CreateSoundPlayList
            // converts them into position tables.
            Trace.LogEnter("PlayManager", "StartPlay", "{0}", reopenDocument);

            CheckInitialize();
            if (_isProcessing)
                return;

            try
            {
                _isProcessing = true;
                
                if (reopenDocument)
                    TextManager.I.ReopenDocument();
                TextManager.I.SetCursorToSelectionStart();

                TextManager.I.CreatePlaylistFromCurrentPosition();

                CreateSoundPlayList(false, false);

                SubscribeSoundPositionChangeEvent();

                if (_soundPlayList != null)
				{
					// Reset so that the first position notification of this run is not dropped as
					// a duplicate.
					_previousSoundPosition = null;
					_audioManager.PlayList(_soundPlayList);
				}
            }
            finally
            {
                _isProcessing = false;
            }
        }

        /// <summary>
        /// Removes the handler before adding it, so repeated starts leave a single subscription and
        /// each position is handled once.
        /// </summary>
        public void SubscribeSoundPositionChangeEvent()
        {
            Trace.LogEnter("PlayManager", "SubscribeSoundPositionChangeEvent");

            try
            {
                 _audioManager.SoundPositionChanged -= new Action<int>(AudioManager_AudioSoundPositionChanged);
            }
            catch { } // do nothing only sync problem

            _audioManager.SoundPositionChanged += new Action<int>(AudioManager_AudioSoundPositionChanged);
        }

        /// <summary>
        /// Starts fast rewinding from the selection end
        /// </summary>
        internal virtual void StartFastRewind(bool reopenDocument)
        {
            // Same sequence as StartPlay, except that it starts from the selection end and builds
            // the rewind tables. Playback goes through Winding one segment at a time instead of a
            // single PlayList call.
            Trace.LogEnter("PlayManager", "StartFastRewind", "{0}", reopenDocument);

            CheckInitialize();

            if (_isProcessing)
                return;

            try
            {
                _isProcessing = true;

                if (reopenDocument)
                    TextManager.I.ReopenDocument();

                TextManager.I.SetCursorToSelectionEnd();

                TextManager.I.CreatePlaylistFromCurrentPosition();
                this.CreateSoundPlayList(false, true);

                SubscribeSoundPositionChangeEvent();

                if (_rewindSoundPlayList != null)
                {
                    //How to handle SmTones specific problems (because the sound is to short)
                    if ((_rewindSoundPositions.GetLength(1) == 1) && (_rewindSoundPositions[0, 0] == _rewindSoundPositions[1, 0]))
                    {
                        // The guard is lowered first; otherwise Stop would see _isProcessing set
                        // and return without stopping.
                        _isProcessing = false;
                        Stop(true);
                        OnAudioStateChange();
                    }
                    else
                    {
						_previousSoundPosition = null;
						Winding(true);
					}
                }
            }
            finally
            {
                _isProcessing = false;
            }
        }

        /// <summary>
        /// Starts fast forwarding from the selection start
        /// </summary>
        internal virtual void StartFastForward(bool reopenDocument)
        {
            // Forward counterpart of StartFastRewind: it starts from the selection start and winds
            // through _soundPlayList.
            Trace.LogEnter("PlayManager", "StartFastForward", "{0}", reopenDocument);

            CheckInitialize();

            if (_isProcessing)
                return;

            try
            {
                _isProcessing = true;
                
                if (reopenDocument)
                    TextManager.I.ReopenDocument();

                TextManager.I.SetCursorToSelectionStart();

                TextManager.I.CreatePlaylistFromCurrentPosition();

                CreateSoundPlayList(false, false);

                SubscribeSoundPositionChangeEvent();

                if (_soundPlayList != null)
                {   
                    //How to handle SmTones specific problems (because the sound is to short)
                    if ((_soundPlayList.GetLength(1) == 1) && (_soundPlayList[0, 0] == _soundPlayList[1, 0]))
                    {
                        _isProcessing = false;
                        Stop(true);
                        OnAudioStateChange();
                    }
                    else
                    {
						_previousSoundPosition = null;
						Winding(false);
					}
                }
            }
            finally
            {
                _isProcessing = false;
            }
        }

		/// <summary>
		/// Returns false when the table for the direction is missing or all its columns have been
		/// used. Otherwise it winds over column _actualWindingSound and advances the index. With
		/// three columns, the fourth call returns false. Rewind columns run from end to start.
		/// </summary>
		private bool Winding(bool rewind)
		{
			Trace.LogEnter("PlayManager", "Winding", "{0}", rewind);
			if (_rewindSoundPlayList == null && rewind != false
				|| _soundPlayList == null && !rewind)
				return false;
			if (rewind)
			{
				if (_actualWindingSound >= _rewindSoundPlayList.GetLength(1))
					return false;
				_audioManager.WindFromTo(_rewindSoundPlayList[0,_actualWindingSound], _rewindSoundPlayList[1,_actualWindingSound]);
			}
			else
			{
				if (_actualWindingSound >= _soundPlayList.GetLength(1))
					return false;
				_audioManager.WindFromTo(_soundPlayList[0,_actualWindingSound], _soundPlayList[1,_actualWindingSound]);
			}
			_actualWindingSound++;
			return true;
		}

        /// <summary>
        /// Create a sound play list based on the recognized word list.
        /// The sound play list is used for the SmAudio.PlayList method.
        /// If there are words in the list which do not have sound then an empty word will be created. 
        /// </summary>
        public virtual void CreateSoundPlayList(bool recreate, bool isRewinding)
        {
            // With recreate false and words present, the method runs twice. The first pass finds
            // audio gaps and merges them into TextManager's word lists; the recursive pass
            // (recreate true) rebuilds the tables from the merged lists, which this pass then
            // publishes.
            Trace.LogEnter("PlayManager", "CreateSoundPlayList", "{0}, {1}", recreate, isRewinding);

            _rewindSoundPlayList = null;
            _soundPlayList = null;

			_soundPositions = null;
            _rewindSoundPositions = null;
            _allSoundPositions = null;
			_actualWindingSound = 0;

            int sumTextsoundLength = 0;
            // Each table gets at least one column, so an empty word list still yields a valid
            // table and the reads of column 0 below stay in range.
            _soundPositions = new int[2, TextManager.I.RecognizedWordList.Count > 0 ? TextManager.I.RecognizedWordList.Count : 1];
            _rewindSoundPositions = new int[2, TextManager.I.RewindRecognizedWordList.Count > 0 ? TextManager.I.RewindRecognizedWordList.Count : 1];
            _allSoundPositions = new int[2, TextManager.I.AllRecognizedWordList.Count > 0 ? TextManager.I.AllRecognizedWordList.Count : 1];
            
			int soundLength = _audioManager.SoundLength;
            for (int i = 0; i < TextManager.I.AllRecognizedWordList.Count; i++)
            {
                // Positions beyond the sound length are clamped; on a 5000-long sound, an end of
                // 5200 becomes 5000.
                _allSoundPositions[0, i] = TextManager.I.AllRecognizedWordList[i].StartPosition > soundLength ? soundLength : TextManager.I.AllRecognizedWordList[i].StartPosition;
                _allSoundPositions[1, i] = TextManager.I.AllRecognizedWordList[i].EndPosition > soundLength ? soundLength : TextManager.I.AllRecognizedWordList[i].EndPosition;
            }

            if (!isRewinding)
            {
                for (int i = 0; i < TextManager.I.RecognizedWordList.Count; i++)
                {
                    _soundPositions[0, i] = TextManager.I.RecognizedWordList[i].StartPosition > soundLength ? soundLength : TextManager.I.RecognizedWordList[i].StartPosition;
                    _soundPositions[1, i] = TextManager.I.RecognizedWordList[i].EndPosition > soundLength ? soundLength : TextManager.I.RecognizedWordList[i].EndPosition;

                    sumTextsoundLength += _soundPositions[1, i] - _soundPositions[0, i];
                }

                   
                    // Joins words whose end meets the next word's start into one segment. For
                    // example, [0,100], [100,250], [300,400] become [0,250] and [300,400].
                    int[,] concPlayList = new int[2, this._soundPositions.GetLength(1)];
                    int position = 0;
                    int concStart = this._soundPositions[0, 0];
                    int concEnd = this._soundPositions[1, 0];
                    for (int i = 0; i < TextManager.I.RecognizedWordList.Count; i++)
                    {
                        if (i == TextManager.I.RecognizedWordList.Count - 1)
                        {
                            concPlayList[0, position] = concStart;
                            concPlayList[1, position] = this._soundPositions[1, i];
                            break;
                        }
                        if (concEnd == this._soundPositions[0, i + 1])
                        {
                            concEnd = this._soundPositions[1, i + 1];
                        }
                        else
                        {
                            concPlayList[0, position] = concStart;
                            concPlayList[1, position] = concEnd;
                            concStart = this._soundPositions[0, i + 1];
                            concEnd = this._soundPositions[1, i + 1];
                            position++;
                        }
                    }

                    // Columns left unused by the joining stay all zero and are counted out; the
                    // table keeps at least one column and copies the first playCount columns.
                    int playCount = 0;
                    for (int i = 0; i < concPlayList.GetLength(1); i++)
                    {
                        if ((concPlayList[0, i] != 0) || (concPlayList[1, i] != 0))
                        {
                            playCount++;
                        }
                    }

                    playCount = playCount > 0 ? playCount : 1;
                    this._soundPositions = new int[2, playCount];

                    for (int i = 0; i < playCount; i++)
                    {
                        this._soundPositions[0, i] = concPlayList[0, i];
                        this._soundPositions[1, i] = concPlayList[1, i];
                    }

                if (TextManager.I.RecognizedWordList.Count > 0)
                {
                    // Gaps are searched from position 0 over all words, then merged into both
                    // TextManager lists, the rewind one included. The recursive call rebuilds the
                    // tables from those lists without merging again.
                    if (!recreate)
                    {
                        _missingChunks.Clear();
                        GetMissingSoundChunks(0);
                        MergeSoundChunk();
                        CreateSoundPlayList(true, false);
                        _soundPlayList = _soundPositions;
                    }
                }
                else
                {
                    // With no words, the play list is a single zero-length segment [0,0]; the wind
                    // methods treat that as nothing to wind.
                    this._soundPositions[0, 0] = 0;
                    this._soundPositions[1, 0] = 0;
                    _soundPlayList = _soundPositions;
                }
            }
            else
            {
                for (int i = 0; i < TextManager.I.RewindRecognizedWordList.Count; i++)
                {
                    // Rewind columns store the end in row 0 and the start in row 1, so each column
                    // runs backwards in time.
                    _rewindSoundPositions[0, i] = TextManager.I.RewindRecognizedWordList[i].EndPosition > soundLength ? soundLength : TextManager.I.RewindRecognizedWordList[i].EndPosition;
                    _rewindSoundPositions[1, i] = TextManager.I.RewindRecognizedWordList[i].StartPosition > soundLength ? soundLength : TextManager.I.RewindRecognizedWordList[i].StartPosition;
                }


                   
                    // Joins consecutive entries when one word's start equals the next entry's end.
                    // For example, (400,300) and (300,100) become (400,100).
                    int[,] concPlayList = new int[2, this._rewindSoundPositions.GetLength(1)];
                    int position = 0;
                    int concStart = this._rewindSoundPositions[0, 0];
                    int concEnd = this._rewindSoundPositions[1, 0];
                    for (int i = 0; i < TextManager.I.RewindRecognizedWordList.Count; i++)
                    {

                        if (i == this._rewindSoundPositions.GetLength(1) - 1)
                        {
                            concPlayList[0, position] = concStart;
                            concPlayList[1, position] = concEnd;
                            break;
                        }
                        if (this._rewindSoundPositions[1, i] == this._rewindSoundPositions[0, i + 1])
                        {
                            concEnd = this._rewindSoundPositions[1, i + 1];
                        }
                        else
                        {
                            concPlayList[0, position] = concStart;
                            concPlayList[1, position] = concEnd;
                            concStart = this._rewindSoundPositions[0, i + 1];
                            concEnd = this._rewindSoundPositions[1, i + 1];
                            position++;
                        }
                    }

                    int playCount = 0;
                    for (int i = 0; i < concPlayList.GetLength(1); i++)
                    {
                        if ((concPlayList[0, i] != 0) || (concPlayList[1, i] != 0))
                        {
                            playCount++;
                        }
                    }

                    playCount = playCount > 0 ? playCount : 1;
                    this._rewindSoundPositions = new int[2, playCount];

                    for (int i = 0; i < playCount; i++)
                    {
                        this._rewindSoundPositions[0, i] = concPlayList[0, i];
                        this._rewindSoundPositions[1, i] = concPlayList[1, i];
                    }

                if (TextManager.I.RewindRecognizedWordList.Count > 0)
                {
                    if (!recreate)
                    {
                        _missingChunks.Clear();
                        GetMissingSoundChunks(0);
                        MergeSoundChunk();
                        CreateSoundPlayList(true, true);
                        _rewindSoundPlayList = _rewindSoundPositions;
                    }
                }
                else
                {
                    this._rewindSoundPositions[0, 0] = 0;
                    this._rewindSoundPositions[1, 0] = 0;
                    _rewindSoundPlayList = _rewindSoundPositions;
                }
            }
        }

        /// <summary>
        /// Walks the sound recursively from nextStartPosition up to the sound length. A word
        /// starting exactly there makes the walk jump to that word's end. Otherwise a gap runs from
        /// there to the earliest later word start, or to the end of the sound, and is recorded. For
        /// length 1000 with words [0,200] and [300,1000], the only gap recorded is [200,300].
        /// </summary>
        private void GetMissingSoundChunks(int nextStartPosition)
        {
            Trace.LogEnter("PlayManager", "GetMissingSoundChunks", "{0}", nextStartPosition);

            int startPosition = nextStartPosition;
            int endPosition = _audioManager.SoundLength;

            if (nextStartPosition == _audioManager.SoundLength)
                return;

            for (int i = 0; i < TextManager.I.AllRecognizedWordList.Count; i++)
            {
                if (_allSoundPositions[0, i] == nextStartPosition)
                {
                    startPosition = _allSoundPositions[1, i];
                    GetMissingSoundChunks(_allSoundPositions[1, i]);
                    return;
                }
                else if (endPosition > _allSoundPositions[0, i] && _allSoundPositions[0, i] > nextStartPosition)
                    endPosition = _allSoundPositions[0, i];
            }

            _missingChunks.Add(new PhraseElement(MISSING_WORD, startPosition, endPosition));

            GetMissingSoundChunks(endPosition);
        }

        private void MergeSoundChunk()
        {
            Trace.LogEnter("PlayManager", "MergeSoundChunk");

            // Builds new forward and rewind lists in which each gap element follows the word it
            // continues in the playing direction.
            List<PhraseElement> mergedRecognizedWordList = new List<PhraseElement>();
            List<PhraseElement> mergedRewindRecognizedWordList = new List<PhraseElement>();

            int nextRecoStart = 0;
            // Gaps chained from position 0 come before the first word, but only if the last of
            // them ends where the first forward word starts (see below). Otherwise they are
            // discarded.
            foreach (PhraseElement pe in this._missingChunks)
            {
                if (pe.StartPosition != nextRecoStart)
                {
                    break;
                }
                else
                {
                    mergedRecognizedWordList.Add(pe);
                    nextRecoStart = pe.EndPosition;
                }
            }

            if (TextManager.I.RecognizedWordList.Count > 0)
            {
                if (mergedRecognizedWordList.Count > 0 && TextManager.I.RecognizedWordList[0].StartPosition != mergedRecognizedWordList[mergedRecognizedWordList.Count - 1].EndPosition)
                {
                    mergedRecognizedWordList.Clear();
                }
            }

            int nextStartPosition;
            foreach (PhraseElement pe in TextManager.I.RecognizedWordList)
            {
                nextStartPosition = pe.EndPosition;
                mergedRecognizedWordList.Add(pe);
                // Appends every gap that starts where the current element ends, chaining through
                // consecutive gaps; the ascending order from GetMissingSoundChunks makes a single
                // pass enough.
                foreach (PhraseElement mc in this._missingChunks)
                {
                    if (mc.StartPosition == nextStartPosition)
                    {
                        mergedRecognizedWordList.Add(mc);
                        nextStartPosition = mc.EndPosition;
                    }
                }
            }

            // In the rewind list, gaps that follow an element in time are inserted just before it,
            // so they play after the later neighbour. The first element gets none, and each used
            // gap is removed from _missingChunks so it is inserted at most once.
            for (int i = 0; i < TextManager.I.RewindRecognizedWordList.Count; i++)
            {
                PhraseElement pe = TextManager.I.RewindRecognizedWordList[i];
                int nextPosition = pe.EndPosition;
                if (i == 0)
                {
                    mergedRewindRecognizedWordList.Add(pe);
                    continue;
                }
                List<PhraseElement> removeList = new List<PhraseElement>();
                foreach (PhraseElement mc in this._missingChunks)
                {
                    if (mc.StartPosition == nextPosition)
                    {
                        mergedRewindRecognizedWordList.Add(mc);
                        nextPosition = mc.EndPosition;
                        removeList.Add(mc);
                    }
                }
                foreach (PhraseElement rm in removeList)
                {
                    this._missingChunks.Remove(rm);
                }
                mergedRewindRecognizedWordList.Add(pe);
            }

            // Replaces TextManager's lists with the merged ones. The old list objects are emptied
            // first, so any other holder of them sees them empty.
            TextManager.I.RewindRecognizedWordList.Clear();
            TextManager.I.RecognizedWordList.Clear();
            TextManager.I.RecognizedWordList = mergedRecognizedWordList;
            TextManager.I.RewindRecognizedWordList = mergedRewindRecognizedWordList;
        }

		#endregion Public Methods
	}
}
#pragma warning restore 1591
