using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.WordProcessing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers
{
    /// <summary>
    /// Manages the text of correction.
    /// </summary>
    public class TextManager
    {
        /// <summary>
        /// The constant names describe a playback buffer length and a segment length; their units
        /// are not fixed by this class.
        /// </summary>
        private const int BookmarkPlaybackBufferLength = 10;
        private const int BookmarkPlaybackSegmentLength = 1000;

        /// <summary>
        /// Defines how to separate the words.
        /// </summary>
        private static readonly char[] TerminationCharacters = new[] { ' ', '\n' };

        /// <summary>
        /// CorrectionControl object that contains the text in RichTextBox.
        /// </summary>
        private CorrectionControl _correctionControl;

        /// <summary>
        /// List of recognized phrases.
        /// </summary>
        private List<PhraseElement> _recognizedWordList = new List<PhraseElement>();

        /// <summary>
        /// List of all recognized phrases.
        /// </summary>
        private List<PhraseElement> _allRecognizedWordList = new List<PhraseElement>();

        /// <summary>
        /// List of rewind recognized phrases.
        /// </summary>
        private List<PhraseElement> _rewindRecognizedWordList = new List<PhraseElement>();

        public RTFPosition LastSetCursorPosition;

        /// <summary>
        /// Instance creator, initializer.
        /// </summary>
        public TextManager()
        {
            Trace.LogEnter("TextManager", "TextManager");
        }

        /// <summary>
        /// Sets the list of recognized words.
        /// </summary>
        /// <value>Recognized word records.</value>
        public virtual List<PhraseElement> RecognizedWordList
        {
            get { return _recognizedWordList; }
            set { _recognizedWordList = value; }
        }

        /// <summary>
        /// Sets the list of rewind recognized words.
        /// </summary>
        /// <value>Rewinded word records.</value>
        public virtual List<PhraseElement> RewindRecognizedWordList
        {
            get { return _rewindRecognizedWordList; }
            set { _rewindRecognizedWordList = value; }
        }

        /// <summary>
        /// Indicate whether if the document is modified.
        /// </summary>
        public bool IsDocumentModified
        {
            get
            {
                CheckInitialize();
                return _correctionControl.IsDocumentModified();
            }
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        /// <value>Singleton instance</value>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static TextManager I
        {
            get
            {
                // The single instance is registered in ObjectFactory on first access, and every
                // later call returns the registered one.
                if (!ObjectFactory.ContainsInstance<TextManager>())
                {
                    ObjectFactory.RegisterInstance(typeof(TextManager), new TextManager());
                }
                return ObjectFactory.GetInstance<TextManager>();
            }
        }

        /// <summary>
        /// Sets the list of all recognized words.
        /// </summary>
        /// <value>Recognized word records.</value>
        public List<PhraseElement> AllRecognizedWordList
        {
            get { return _allRecognizedWordList; }
        }

        /// <summary>
        /// Move the cursor to the start of the selected text.
        /// </summary>
        /// <returns>True if the cursor has been moved.</returns>
        public bool SetCursorToSelectionStart()
        {
            Trace.LogEnter("TextManager", "SetCursorToSelectionStart");
            return _correctionControl.SetCursorToSelectionStart();
        }

        /// <summary>
        /// Move the cursor to the end of the selected text.
        /// </summary>
        /// <returns>True if the cursor has been moved.</returns>
        public bool SetCursorToSelectionEnd()
        {
            Trace.LogEnter("TextManager", "SetCursorToSelectionEnd");
            return _correctionControl.SetCursorToSelectionEnd();
        }

        /// <summary>
        /// Re opens the document.
        /// </summary>
        public void ReopenDocument()
        {
            Trace.LogEnter("TextManager", "ReopenDocument");
            CheckInitialize();
            _correctionControl.ReloadDocument();
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="correctionControl">Control that contains the text.</param>
        public void Initialize(CorrectionControl correctionControl)
        {
            Trace.LogEnter("TextManager", "Initialize");
            _correctionControl = correctionControl;
        }

        /// <summary>
        /// Deinitialize the instance.
        /// </summary>
        public void DeInitialize()
        {
            Trace.LogEnter("TextManager", "DeInitialize");
            _correctionControl = null;
        }

        private void CheckInitialize()
        {
            Trace.LogEnter("TextManager", "CheckInitialize");
            // Initialize must run before any call that reaches the control, and DeInitialize makes
            // this check throw again.
            if (_correctionControl == null)
            {
                throw new NotInitializedException("The CorrectionControl object is null!", "The CorrectionControl object is null! This message shall not be displayed on the UI!");
            }
        }

        /// <summary>
        /// Creates the recognition bookmark list from the given bookmark in the text.
        /// </summary>
        public void CreatePlaylistFromCurrentPosition()
        {
            Trace.LogEnter("TextManager", "CreatePlaylistFromCurrentPosition");
            // BM_START_POSITION is deleted first so it is not counted by GetBookmarksNumber and
            // does not end up in the playlist.
            bool wasModified = _correctionControl.IsDocumentModified();
            DeleteBookmark("BM_START_POSITION");
            int bookmarkIndex = I.GetBookmarksNumber();
            // Passing the bookmark count as the exclusive upper index covers every bookmark,
            // starting at index 0.
            _recognizedWordList = CreatePlaylist(0, bookmarkIndex);
            // Building the playlist moves the cursor and changes the selection, so the
            // modification flag is restored afterwards to the value it had before the playlist was built.
            _correctionControl.SetModificationFlag(wasModified);
        }

        /// <summary>
        /// Returns the cursor position.
        /// </summary>
        /// <returns>The absolute position of cursor in text.</returns>
        public virtual int CursorPos
        {
            get { return _correctionControl.GetCaretPosition(); }
        }

        /// <summary>
        /// Converts the row/column position of working text to absolute character position.
        /// </summary>
        /// <param name="x">Line position.</param>
        /// <param name="y">Position in row.</param>
        /// <returns>Character position in working text.</returns>
        public virtual int ConvertRowColToAbs(int x, int y)
        {
            Trace.LogEnter("TextManager", "ConvertRowColToAbs", "{0}, {1}", x, y);
            return _correctionControl.ConvertRowColToAbs(x, y);
        }

        /// <summary>
        /// Create playlist between the bookmarks.
        /// </summary>
        /// <param name="fromBookmarkIndex">The index of the first tag the list is from (from bookmark index included).</param>
        /// <param name="toBookmarkIndex">The index of the last tag the list is until(to bookmark index excluded).</param>
        /// <returns>The list of recognized phrases.</returns>
        public List<PhraseElement> CreatePlaylist(int fromBookmarkIndex, int toBookmarkIndex)
        {
            Trace.LogEnter("TextManager", "CreatePlaylist", "{0}, {1}", fromBookmarkIndex, toBookmarkIndex);
            CheckInitialize();

            #region ValidationChecks

            if (fromBookmarkIndex < 0)
            {
                throw new ArgumentException("The fromBookmarkIndex argument can not be less than 0!");
            }

            if (toBookmarkIndex < 0)
            {
                throw new ArgumentException("The toBookmarkIndex argument can not be less than 0!");
            }

            if (toBookmarkIndex < fromBookmarkIndex)
            {
                throw new ArgumentException("The toBookmarkIndex argument can not be less than fromBookmarkIndex!");
            }

            // toBookmarkIndex may equal the bookmark count, because it is an exclusive bound.
            if (toBookmarkIndex > _correctionControl.BookmarkRealOrder.Count)
            {
                throw new ArgumentException("The toBookmarkIndex argument can not be greater than the count of bookmarks!");
            }

            #endregion

            // BuildPhraseElements assigns new forward and rewind lists, so after it runs the
            // caller gets those new lists and not the ones cleared here.
            _recognizedWordList.Clear();
            _allRecognizedWordList.Clear();
            _rewindRecognizedWordList.Clear();

            _recognizedWordList.Capacity = 10000;
            _allRecognizedWordList.Capacity = 10000;
            _rewindRecognizedWordList.Capacity = 10000;

            //Save original cursor position.
            int originalCursorPos = _correctionControl.GetAbsoluteCursorPosition();

            //Go to the first bookmark
            _correctionControl.SetAbsoluteCursorPosition(0, false);
            _correctionControl.SetCursorToBookmarkEx(_correctionControl.GetBookmarkName(fromBookmarkIndex), 1, false);

            //Select and retrieve the whole text beginning from the bookmark
            int firstSelectionLocation = _correctionControl.GetAbsoluteCursorPosition();
            _correctionControl.SetCursorPositionAtDocEnd(false);
            int secondSelectionLocation = _correctionControl.GetAbsoluteCursorPosition();
            _correctionControl.SelectText(firstSelectionLocation, secondSelectionLocation, false);
            // If reading the selection throws, the text stays empty. Word ends then all fall on
            // the end of the text.
            string selectedText = "";
            try
            {
                // CRLF pairs become a single '\n', so one line break counts as one character and
                // matches the '\n' in TerminationCharacters.
                selectedText = _correctionControl.GetSelectedText().Replace("\r\n", "\n");
            }
            catch
            {
            }

            _correctionControl.DeselectText(false);

            //Navigation
            LastSetCursorPosition = null;
            // This must run before BuildPhraseElements. It sets each bookmark's SoundSection and
            // the NextMissingSection links that AppendBookmark reads. The whole span covered is
            // SoundLength plus 750.
            List<SoundSection> missingSections = ProcessSoundSections(_correctionControl.BookmarkRealOrder, PlayManager.I.SoundLength + 750);

            //Tern pictures are deleted from the text, but the phrase building must contain them with selections.
            var bigBufferText = new StringBuilder(selectedText);

            // Pictures are not in the text returned by the control. Each one is padded back as
            // Length spaces at RealPos, so absolute offsets into this buffer line up with document
            // positions. Each insert shifts every later character, so each RealPos is taken as a
            // position in the already padded buffer, in the order Pictures yields them.
            foreach (TernPicture picture in _correctionControl.Pictures)
            {
                //can not type '\0', it is null
                bigBufferText.Insert(picture.RealPos, " ", picture.Length);
            }

            //BuildPhraseElements actual working text.
            BuildPhraseElements(_correctionControl, bigBufferText.ToString(), originalCursorPos, missingSections);

            // The rewind list is built in document order. It is reversed so backward playback
            // starts at the bookmark nearest the cursor.
            _rewindRecognizedWordList.Reverse();

            //Restore the original cursor position.
            _correctionControl.SetAbsoluteCursorPosition(originalCursorPos, true);

            return _recognizedWordList;
        }

        /// <summary>
        /// BuildPhraseElements the playlist.
        /// </summary>
        /// <param name="correctionControl">CorrectionControl object that contains the text in RichTextBox.</param>
        /// <param name="text">The actual version of working text.</param>
        /// <param name="originalCursorPos">Cursor position in the bookmark.</param>
        /// <param name="missingSections">The missing sections between the bookmarks and at the end of the list.</param>
        internal void BuildPhraseElements(ICorrectionControl correctionControl, string text, int originalCursorPos, IEnumerable<SoundSection> missingSections)
        {
            Trace.LogEnter("TextManager", "BuildPhraseElements", "{0}", originalCursorPos);
            _recognizedWordList = new List<PhraseElement>();
            _rewindRecognizedWordList = new List<PhraseElement>();

            // Only gaps with no PreviousSection, that is, gaps before any bookmarked sound, are
            // added here. Later gaps are added right after their bookmark by AppendBookmark.
            foreach (SoundSection missingSection in missingSections)
            {
                //missing beginning section
                if (missingSection.PreviousSection == null)
                {
                    int actLine = 0;
                    int actCol = 0;
                    // A leading gap is anchored at the first bookmark's position, or at line 0,
                    // column 0 when there are no bookmarks.
                    if (correctionControl.BookmarkRealOrder.Count > 0)
                    {
                        actLine = correctionControl.BookmarkRealOrder[0].PosLine;
                        actCol = correctionControl.BookmarkRealOrder[0].PosCol;
                    }

                    // When the cursor is not at the document start, the leading gap lies behind
                    // it. It goes to the rewind list and, after the reversal, plays last when
                    // going backward.
                    if (originalCursorPos > 0)
                    {
                        _rewindRecognizedWordList.Add(new PhraseElement(missingSection.Start, missingSection.End, actLine, actCol, string.Empty));
                    }
                    else
                    {
                        _recognizedWordList.Add(new PhraseElement(missingSection.Start, missingSection.End, actLine, actCol, string.Empty));
                    }
                }
            }

            //Loop through the ternbookmark list and add recognition words.
            for (int i = 0; i < correctionControl.BookmarkRealOrder.Count; i++)
            {
                TernBookmark actBookmark = correctionControl.BookmarkRealOrder[i];
                // Only position bookmarks produce phrase elements. Other bookmarks are skipped,
                // but their index still counts for the next-bookmark lookup in AppendBookmark.
                if (actBookmark.IsPositionBookmark())
                {
                    //add bookmark & false from the cursor until the end of the document.
                    if (correctionControl.ConvertRowColToAbs(actBookmark.PosLine, actBookmark.PosCol) < originalCursorPos)
                    {
                        AppendBookmark(_rewindRecognizedWordList, actBookmark, i, correctionControl, text);
                    }
                    else
                    {
                        AppendBookmark(_recognizedWordList, actBookmark, i, correctionControl, text);
                    }
                }
            }

            // Every element with audio, behind and after the cursor, in document order: the play
            // manager looks for audio that no element covers in this list (a word without audio, such
            // as punctuation, would make that search start again at its own end).
            _allRecognizedWordList = new List<PhraseElement>(_rewindRecognizedWordList.Concat(_recognizedWordList).Where(e => e.EndPosition > e.StartPosition));

            // EstimatedEnd is set here only for the last element of each list. Every other element
            // is left as it was built.
            if (correctionControl.BookmarkRealOrder.Count > 0)
            {
                //Calculate last phrase's word-end-positions
                TernBookmark lastActBookmark = correctionControl.BookmarkRealOrder.Last();
                int wordEndLine;
                int wordEndCol;
                // The end of the word at the last bookmark marks where the last phrase ends.
                GetActualWordLength(correctionControl, text, lastActBookmark.PosLine, lastActBookmark.PosCol, out wordEndLine, out wordEndCol);
                RTFPosition lastPosition = new RTFPosition { Col = wordEndCol, Line = wordEndLine };

                if (_recognizedWordList.Count > 0)
                {
                    _recognizedWordList.Last().EstimatedEnd = lastPosition;
                }

                if (_rewindRecognizedWordList.Count > 0)
                {
                    if (_recognizedWordList.Count > 0)
                    {
                        // The rewind list is still in document order here, so its last element is
                        // the one nearest the cursor, and it ends where forward playback begins.
                        _rewindRecognizedWordList.Last().EstimatedEnd = _recognizedWordList.First().CursorPosition;
                    }
                    else
                    {
                        // With no forward elements, the rewind list runs to the end of the last
                        // bookmarked word.
                        _rewindRecognizedWordList.Last().EstimatedEnd = lastPosition;
                    }
                }
            }
        }

        private void AppendBookmark(List<PhraseElement> recognitionWordlist, TernBookmark actBookmark, int bookmarkIndex, ICorrectionControl correctionControl, string text)
        {
            Trace.LogEnter("TextManager", "AppendBookmark", "{0}", bookmarkIndex);
            // Each bookmark adds a textless element for its preferred sound section, tagged with
            // the bookmark name so playback can map back to it.
            recognitionWordlist.Add(new PhraseElement(string.Empty, actBookmark.PreferedSoundSection.Start, actBookmark.PreferedSoundSection.End, actBookmark.PosLine, actBookmark.PosCol) { BookmarkId = actBookmark.Name });

            // A second element is added only when some sound follows this bookmark's section and
            // belongs to no bookmark. That gap audio is then tied to a text position.
            if (actBookmark.SoundSection != null && actBookmark.SoundSection.NextMissingSection != null)
            {
                int endLine;
                int endCol;

                GetActualWordLength(correctionControl, text, actBookmark.PosLine, actBookmark.PosCol, out endLine, out endCol);

                // For the last bookmark there is no next bookmark to compare with, so the gap is
                // anchored at the word end.
                if (correctionControl.BookmarkRealOrder.Count - 1 != bookmarkIndex)
                {
                    TernBookmark nextBm = correctionControl.BookmarkRealOrder[bookmarkIndex + 1];
                    // IsAfter is true when the word end lies past the next bookmark, i.e. the next
                    // bookmark sits inside this word. The gap is then anchored at this bookmark's
                    // own position. Example: bookmark at (0,0), next bookmark at (0,3), word end
                    // at (0,5): IsAfter(0,3,0,5) is true, so the gap is anchored at (0,0).
                    if (nextBm != null && IsAfter(nextBm.PosLine, nextBm.PosCol, endLine, endCol))
                    {
                        recognitionWordlist.Add(new PhraseElement(string.Empty, actBookmark.SoundSection.NextMissingSection.Start, actBookmark.SoundSection.NextMissingSection.End, actBookmark.PosLine, actBookmark.PosCol));
                    }
                    else
                    {
                        recognitionWordlist.Add(new PhraseElement(string.Empty, actBookmark.SoundSection.NextMissingSection.Start, actBookmark.SoundSection.NextMissingSection.End, endLine, endCol));
                    }
                }
                else
                {
                    recognitionWordlist.Add(new PhraseElement(string.Empty, actBookmark.SoundSection.NextMissingSection.Start, actBookmark.SoundSection.NextMissingSection.End, endLine, endCol));
                }
            }
        }

        /// <summary>
        /// Returns true only when the second position is strictly later than the first. Equal
        /// positions return false. Example: IsAfter(2,9,3,0) is true because the lines differ, and
        /// IsAfter(2,4,2,4) is false.
        /// </summary>
        private bool IsAfter(int line1, int col1, int line2, int col2)
        {
            Trace.LogEnter("TextManager", "IsAfter", "{0}, {1}, {2}, {3}", line1, col1, line2, col2);
            if (line1 != line2)
            {
                return line2 > line1;
            }
            else
            {
                return col2 > col1;
            }
        }

        /// <summary>
        /// Calculates the length of the word.
        /// </summary>
        /// <param name="correctionControl">CorrectionControl object that contains the text in RichTextBox.</param>
        /// <param name="text">Working text.</param>
        /// <param name="line">The current line.</param>
        /// <param name="col">The column in the current line.</param>
        /// <param name="wordEndLine">Line parameter of wordend.</param>
        /// <param name="wordEndCol">Column parameter of wordend.</param>
        private void GetActualWordLength(ICorrectionControl correctionControl, string text, int line, int col, out int wordEndLine, out int wordEndCol)
        {
            Trace.LogEnter("TextManager", "GetActualWordLength", "{0}, {1}", line, col);
            // int.MaxValue stands for "no separator found". It is clamped to the text length
            // below, so the word runs to the end of the text.
            int wordEnd = int.MaxValue;

            int abs = correctionControl.ConvertRowColToAbs(line, col);
            // A position outside the text skips the search, so the word end becomes the end of the
            // text.
            if (abs >= 0 && abs < text.Length)
            {
                foreach (char ter in TerminationCharacters)
                {
                    // The nearest space or '\n' at or after the start ends the word. Example: in
                    // "ab cd" from offset 0 the space at 2 wins, so the word end is offset 2.
                    int space = text.IndexOf(ter, abs);
                    if (space < wordEnd && space != -1)
                    {
                        wordEnd = space;
                    }
                }
            }

            //If the wordEnd is out of the boundaries.
            correctionControl.ConvertAbsToCol(wordEnd > text.Length ? text.Length : wordEnd, out wordEndLine, out wordEndCol);
        }

        /// <summary>
        /// Calculates the sound sections.
        /// </summary>
        /// <param name="ternBookmarks">Bookmarks of the document.</param>
        /// <param name="soundlength">The length of the sound.</param>
        /// <returns>List of missing sound sections.</returns>
        internal List<SoundSection> ProcessSoundSections(IEnumerable<TernBookmark> ternBookmarks, int soundlength)
        {
            Trace.LogEnter("TextManager", "ProcessSoundSections", "{0}", soundlength);
            // Sections already handed to a bookmark are kept by start time, so a later bookmark
            // with the same start can share the same instance and its links.
            var addedSections = new Dictionary<int, SoundSection>();

            //Initialize soundSections list.
            var soundSections = new List<SoundSection> { new SoundSection(0, soundlength) };

            foreach (TernBookmark ternBookmark in ternBookmarks)
            {
                if (ternBookmark.IsPositionBookmark())
                {
                    SoundSection preferredSoundSection = ternBookmark.PreferedSoundSection;
                    SoundSection substractableSoundSection = GetSubstractableSoundSection(soundSections, preferredSoundSection);

                    //If the bookmark's sound is already added to another bookmark, it is shifted to the missing sound section.
                    if (substractableSoundSection == null)
                    {
                        if (addedSections.ContainsKey(preferredSoundSection.Start))
                        {
                            ternBookmark.SoundSection = addedSections[preferredSoundSection.Start];
                        }
                        else
                        {
                            ternBookmark.SoundSection = preferredSoundSection;
                        }
                    }
                    else
                    {
                        addedSections.Add(preferredSoundSection.Start, preferredSoundSection);

                        SoundSection prevMissing = substractableSoundSection.PreviousSection;
                        // The subtraction yields 0, 1 or 2 remaining pieces, depending on whether
                        // sound is left before and/or after the preferred section.
                        List<SoundSection> newSoundSections = substractableSoundSection - preferredSoundSection;

                        // Two pieces: the later piece becomes the gap that follows this bookmark.
                        // The earlier piece takes over the place of the split section after the
                        // previous bookmark.
                        if (newSoundSections.Count == 2)
                        {
                            preferredSoundSection.NextMissingSection = newSoundSections[1];
                            newSoundSections[1].PreviousSection = preferredSoundSection;

                            newSoundSections[0].PreviousSection = prevMissing;
                            if (prevMissing != null)
                            {
                                prevMissing.NextMissingSection = newSoundSections[0];
                            }
                        }
                        else if (newSoundSections.Count == 1)
                        {
                            // One piece starting exactly at the preferred end means the remainder
                            // lies after the bookmark. The previous bookmark loses its following
                            // gap because the split section was consumed up to this bookmark's
                            // start.
                            if (preferredSoundSection.End == newSoundSections[0].Start)
                            {
                                preferredSoundSection.NextMissingSection = newSoundSections[0];
                                newSoundSections[0].PreviousSection = preferredSoundSection;

                                if (prevMissing != null)
                                {
                                    prevMissing.NextMissingSection = null;
                                }
                            }
                            else
                            {
                                // Otherwise the single piece lies before the bookmark. It follows
                                // the previous bookmark, and nothing follows this one.
                                preferredSoundSection.NextMissingSection = null;

                                newSoundSections[0].PreviousSection = prevMissing;
                                newSoundSections[0].NextMissingSection = null;
                                if (prevMissing != null)
                                {
                                    prevMissing.NextMissingSection = newSoundSections[0];
                                }
                            }
                        }
                        else if (newSoundSections.Count == 0)
                        {
                            // The section was used up exactly, so there is no gap on either side.
                            preferredSoundSection.NextMissingSection = null;
                            if (prevMissing != null)
                            {
                                prevMissing.NextMissingSection = null;
                            }
                        }

                        ternBookmark.SoundSection = preferredSoundSection;

                        // The split section is replaced by its pieces. New pieces are appended at
                        // the end of the list, so list order is not time order.
                        soundSections.Remove(substractableSoundSection);
                        soundSections.AddRange(newSoundSections);
                    }
                }
            }

            return soundSections;
        }

        /// <summary>
        /// Gets the first writable sound section in the given list.
        /// </summary>
        /// <param name="soundSections">List of missing sound sections.</param>
        /// <param name="toSubstract">The writable sound section.</param>
        /// <returns>The first writable section, otherwise null.</returns>
        internal SoundSection GetSubstractableSoundSection(List<SoundSection> soundSections, SoundSection toSubstract)
        {
            Trace.LogEnter("TextManager", "GetSubstractableSoundSection");
            SoundSection foundSection = null;
            // The first section in list order that accepts the subtraction is taken, even if a
            // later one would also accept it.
            foreach (SoundSection soundSection in soundSections)
            {
                if (soundSection.CanSubstract(toSubstract))
                {
                    foundSection = soundSection;
                    break;
                }
            }

            return foundSection;
        }

        /// <summary>
        /// Delete specified bookmark.
        /// </summary>
        /// <param name="bookmarkName">The name of the tag.</param>
        internal void DeleteBookmark(string bookmarkName)
        {
            Trace.LogEnter("TextManager", "DeleteBookmark", "{0}", bookmarkName);
            _correctionControl.DeleteBookmark(bookmarkName);
        }

        /// <summary>
        /// Return number of bookmarks.
        /// </summary>
        /// <returns>Number of bookmarks.</returns>
        internal int GetBookmarksNumber()
        {
            Trace.LogEnter("TextManager", "GetBookmarksNumber");
            return _correctionControl.BookmarkCount;
        }

        /// <summary>
        /// Returns the last position of the previous bookmark in relation to the actual positions.
        /// </summary>
        /// <param name="originalCursorPos">The look-up position.</param>
        /// <param name="firstID">Bookmark-sorting index of first element of search.</param>
        /// <param name="lastID">Bookmark-sorting index of last element of search.</param>
        /// <returns>Bookmark-sorting index of the first bookmark equal or before the position.</returns>
        private int GetRealActualBookmark(int originalCursorPos, int firstID, int lastID)
        {
            Trace.LogEnter("TextManager", "GetRealActualBookmark", "{0}, {1}, {2}", originalCursorPos, firstID, lastID);
            if (lastID == 1)
            {
                return 0;
            }
            else if (lastID - firstID == 1)
            {
                return firstID;
            }

            //Divide the table into the half and run the same check between the two parts.
            int medianID = (firstID + lastID) / 2;
            _correctionControl.SetCursorToBookmarkEx(medianID, false);
            int actPosition = _correctionControl.GetAbsoluteCursorPosition();
            if (actPosition > originalCursorPos)
            {
                return GetRealActualBookmark(originalCursorPos, firstID, medianID);
            }
            else
            {
                return GetRealActualBookmark(originalCursorPos, medianID, lastID);
            }
        }

        /// <summary>
        /// Deselects the selected text.
        /// </summary>
        /// <param name="rePaint">True id the text has to be repainted after the deselect operation.</param>
        internal void DeselectText(bool rePaint)
        {
            Trace.LogEnter("TextManager", "DeselectText", "{0}", rePaint);
            if (_correctionControl != null)
            {
                _correctionControl.DeselectText(rePaint);
            }
        }

        /// <summary>
        /// Deselects the selected text.
        /// </summary>
        /// <param name="rewind">Defines if the recognition is forward or backward.</param>
        internal void DeselectTextEx(bool rewind)
        {
            Trace.LogEnter("TextManager", "DeselectTextEx", "{0}", rewind);
            if (_correctionControl != null)
            {
                _correctionControl.DeselectTextEx(rewind);
            }
        }

        /// <summary>
        /// Selects the given word for highliting (backward or forward)
        /// </summary>
        /// <param name="currentElement">Current recognition element.</param>
        /// <param name="nextElement">Next recognition element.</param>
        /// <param name="rewind">Defines if the recognition is forward or backward.</param>
        /// <param name="nextIsMiss">Next element is a bookmark or not.</param>
        /// <param name="miss">The next element has no word.</param>
        internal virtual void Highlight(PhraseElement currentElement, PhraseElement nextElement, bool rewind, bool nextIsMiss, bool miss)
        {
            Trace.LogEnter("TextManager", "Highlight", "{0}, {1}, {2}", rewind, nextIsMiss, miss);
            // The cursor is set first, which also records LastSetCursorPosition, before the
            // selection is drawn.
            SetCursorPosition(currentElement);

            RTFPosition actCursorPosition = currentElement.CursorPosition;
            RTFPosition estimatedCursorPosition = actCursorPosition;
            if (!nextIsMiss)
            {
                estimatedCursorPosition = GetCursorPos(0, 0);
                estimatedCursorPosition = nextElement.CursorPosition;

                // For a textless element the selection starts after the current text plus one
                // separator column and stops one column before the next element. The extra column
                // is dropped when the two positions meet. Example: column 4 with empty text and
                // the next element at column 10 selects columns 5 to 9. If the next element is at
                // column 4 or earlier, columns 4 to that column are selected.
                if (miss)
                {
                    SelectWord(
                        actCursorPosition.Line,
                        actCursorPosition.Col + currentElement.PhraseElementText.Length + ((actCursorPosition.Col + currentElement.PhraseElementText.Length >= estimatedCursorPosition.Col) ? 0 : 1),
                        estimatedCursorPosition.Line,
                        actCursorPosition.Col + currentElement.PhraseElementText.Length >= estimatedCursorPosition.Col || estimatedCursorPosition.Col == 0 ? estimatedCursorPosition.Col : estimatedCursorPosition.Col - 1,
                        true);
                }
                else
                {
                    SelectWord(
                        currentElement.CursorPosition.Line,
                        currentElement.CursorPosition.Col,
                        nextElement.CursorPosition.Line,
                        nextElement.CursorPosition.Col,
                        true);
                }
            }
            else
            {
                SelectWord(actCursorPosition.Line, actCursorPosition.Col, actCursorPosition.Line, actCursorPosition.Col + currentElement.PhraseElementText.Length, true);
            }
        }

        /// <summary>
        /// This relies on EstimatedEnd, which BuildPhraseElements sets only on the last element of
        /// each list.
        /// </summary>
        internal virtual void Highlight(PhraseElement currentElement)
        {
            Trace.LogEnter("TextManager", "Highlight");
            SelectWord(currentElement.CursorPosition.Line,
                       currentElement.CursorPosition.Col,
                       currentElement.EstimatedEnd.Line,
                       currentElement.EstimatedEnd.Col,
                       true);
        }

        /// <summary>
        /// Set the cursor position to the cursor position of the currently processed word.
        /// </summary>
        /// <param name="currentElement">Current recognition element.</param>
        internal virtual void SetCursorPosition(PhraseElement currentElement)
        {
            Trace.LogEnter("TextManager", "SetCursorPosition");
            // Kept so other code can see which element position was last shown. CreatePlaylist
            // resets it to null.
            LastSetCursorPosition = currentElement.CursorPosition;
            _correctionControl.SetCursor(currentElement.CursorPosition.Line, currentElement.CursorPosition.Col, true);
        }

        /// <summary>
        /// Set the cursor position to the given bookmark.
        /// </summary>
        /// <param name="bookmarkName">The name of the bookmark.</param>
        internal virtual void SetCursorPositionToBookmark(string bookmarkName)
        {
            Trace.LogEnter("TextManager", "SetCursorPositionToBookmark", "{0}", bookmarkName);
            _correctionControl.SetCursorToBookmarkEx(bookmarkName, 0, true);
        }

        /// <summary>
        /// Set the cursor position to the given line and column.
        /// </summary>
        /// <param name="line">Line.</param>
        /// <param name="col">Column.</param>
        /// <param name="rePaint">True id the text has to be repainted after the deselect operation.</param>
        private void SetCursor(int line, int col, bool rePaint)
        {
            Trace.LogEnter("TextManager", "SetCursor", "{0}, {1}, {2}", line, col, rePaint);
            _correctionControl.SetCursor(line, col, rePaint);
        }

        /// <summary>
        /// Selects the given word based on the given starting/ending position.
        /// </summary>
        /// <param name="lineStart">Starting line of the word.</param>
        /// <param name="colStart">Starting column of the word.</param>
        /// <param name="lineEnd">Ending line of the word.</param>
        /// <param name="colEnd">Ending column of the word.</param>
        /// <param name="rePaint">True id the text has to be repainted after the deselect operation.</param>
        private void SelectWord(int lineStart, int colStart, int lineEnd, int colEnd, bool rePaint)
        {
            Trace.LogEnter("TextManager", "SelectWord", "{0}, {1}, {2}, {3}, {4}", lineStart, colStart, lineEnd, colEnd, rePaint);
            _correctionControl.SelectText(lineStart, colStart, lineEnd, colEnd, rePaint);
        }

        /// <summary>
        /// GetCursorPosition the cursor position.
        /// </summary>
        /// <param name="line">Line number.</param>
        /// <param name="col">Column number.</param>
        /// <returns>The position of the cursor.</returns>
        private RTFPosition GetCursorPos(int line, int col)
        {
            Trace.LogEnter("TextManager", "GetCursorPos", "{0}, {1}", line, col);
            _correctionControl.GetCursorPosition(out line, ref col);
            return new RTFPosition { Col = col, Line = line };
        }
    }

    /// <summary>
    /// Class PhrasePosition.
    /// </summary>
    internal struct PhrasePosition
    {
        private string m_firstBookmark;
        private int m_phraseEndAbsolutePosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhrasePosition"/> struct.
        /// </summary>
        /// <param name="firstBookmark">The first bookmark.</param>
        /// <param name="phraseEndAbsolutePosition">The phrase end absolute position.</param>
        public PhrasePosition(string firstBookmark, int phraseEndAbsolutePosition)
        {
            Trace.LogEnter("TextManager", "PhrasePosition", "{0}, {1}", firstBookmark, phraseEndAbsolutePosition);
            m_firstBookmark = firstBookmark;
            m_phraseEndAbsolutePosition = phraseEndAbsolutePosition;
        }

        /// <summary>
        /// Gets or sets the first bookmark.
        /// </summary>
        /// <value>The start bookmark.</value>
        public string FirstBookmark
        {
            get { return m_firstBookmark; }
            set { m_firstBookmark = value; }
        }

        /// <summary>
        /// Gets or sets the phrase end absolute position.
        /// </summary>
        /// <value>The phrase end absolute position.</value>
        public int PhraseEndAbsolutePosition
        {
            get { return m_phraseEndAbsolutePosition; }
            set { m_phraseEndAbsolutePosition = value; }
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            return "Start:" + FirstBookmark + " End:" + m_phraseEndAbsolutePosition;
        }
    }
}
