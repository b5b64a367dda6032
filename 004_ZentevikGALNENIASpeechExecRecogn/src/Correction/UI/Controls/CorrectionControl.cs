using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Recognition.Settings.UI.Enums;
using SpExec.Controls.Wpf.Common.ViewModels;
using SpExec.Recorder.Types.Audio;
using Zentevik.GALNENIA.SpeechExec.Correction.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls
{
    /// <summary>
    /// The editor surface of the correction: the correction toolbar over a rich-text box holding the
    /// recognised document. The document's RTF bookmarks (<c>{\*\bkmkstart name}</c>) mark the
    /// recognised words; the control keeps them at their characters while the text is edited and
    /// writes them back when the document is saved.
    /// </summary>
    public partial class CorrectionControl : UserControl, ICorrectionControl
    {
        /// <summary>The character a picture (embedded object) takes in the box's text.</summary>
        private const char PictureCharacter = '\uFFFC';

        /// <summary>Search flag: match case.</summary>
        private const int FindMatchCase = 16;
        /// <summary>Search flag: whole word.</summary>
        private const int FindWholeWord = 32;
        /// <summary>Search flag: search backward.</summary>
        private const int FindBackward = 128;

        private static readonly Regex BookmarkStartPattern = new Regex(@"\{\\\*\\bkmkstart\s+([^}\s]*)\s*\}", RegexOptions.Compiled);
        private static readonly Regex BookmarkEndPattern = new Regex(@"\{\\\*\\bkmkend\s+[^}]*\}", RegexOptions.Compiled);
        private static readonly Regex TokenPattern = new Regex(@"\[\[\[BM(\d+)\]\]\]", RegexOptions.Compiled);

        private readonly CorrectionToolbar _toolbar;
        private readonly System.Windows.Forms.RichTextBox _rtb;
        private readonly ProgressBar _volumeMeter;
        private readonly CorrectionVolumeMeterVM _volumeMeterVM;
        private List<TernBookmark> _bookmarks = new List<TernBookmark>();
        private List<TernPicture> _pictures = new List<TernPicture>();
        private string _lastText = string.Empty;
        private string _documentFilePath;
        private bool _isReadOnly;
        private bool _isRTFReadOnly;
        private bool _loading;
        private bool _updatingToolbar;
        private int _speed;
        private int _pitch;

        /// <summary>
        /// Raised when a player or workflow function of the toolbar is clicked, in the view model's terms.
        /// </summary>
        public event ToolClicked ToolClicked;

        /// <summary>
        /// Creates the control with an empty document.
        /// </summary>
        public CorrectionControl()
        {
            Trace.LogEnter("CorrectionControl", "CorrectionControl");

            _rtb = new System.Windows.Forms.RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                AcceptsTab = true,
                DetectUrls = false,
                BackColor = Color.White,
                Name = "_rtb"
            };
            _toolbar = new CorrectionToolbar { Dock = DockStyle.Top, Name = "_toolbar" };
            _volumeMeter = new ProgressBar { Minimum = 0, Maximum = 100, Size = new Size(80, 12), Style = ProgressBarStyle.Continuous };
            _volumeMeterVM = new CorrectionVolumeMeterVM();

            SuspendLayout();
            Controls.Add(_rtb);
            Controls.Add(_toolbar);
            ResumeLayout(false);

            _toolbar.AttachVolumeMeterControlToToolbar(_volumeMeter);
            _toolbar.RecordingToolClick += Toolbar_RecordingToolClick;
            _toolbar.RtfToolClick += CorrectionVM_RTFToolClicked;
            _toolbar.FontChanged += Toolbar_FontChanged;
            _rtb.TextChanged += Rtb_TextChanged;
            _rtb.SelectionChanged += Rtb_SelectionChanged;
            _rtb.KeyDown += Rtb_KeyDown;
            ((INotifyPropertyChanged)_volumeMeterVM.VolumeVM).PropertyChanged += VolumeVM_PropertyChanged;
        }

        #region Document

        /// <summary>
        /// The document file opened.
        /// </summary>
        [Browsable(false)]
        public string DocumentFilePath
        {
            get { return _documentFilePath; }
        }

        /// <summary>
        /// The document as RTF, with its bookmarks. Setting it loads the document.
        /// </summary>
        [Browsable(false)]
        public string RTFText
        {
            get { return GetRtfWithBookmarks(); }
            set { LoadRtf(value); }
        }

        /// <summary>
        /// The document's text without its pictures.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get { return _rtb.Text.Replace(PictureCharacter.ToString(), string.Empty); }
            set { _rtb.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The pictures found by the last <see cref="GetPicturesFromText"/>.
        /// </summary>
        [Browsable(false)]
        public List<TernPicture> Pictures
        {
            get { return _pictures; }
        }

        /// <summary>
        /// The position where the correction stopped (set by the host).
        /// </summary>
        public int CorrectionPosition { get; set; }

        /// <summary>
        /// Opens an RTF document; false when it cannot be read.
        /// </summary>
        public bool Open(string rtfFilePath)
        {
            Trace.LogEnter("CorrectionControl", "Open", "{0}", rtfFilePath);
            try
            {
                string rtf = File.ReadAllText(rtfFilePath, Encoding.GetEncoding(1252));
                LoadRtf(rtf);
                _documentFilePath = rtfFilePath;
                SetModificationFlag(false);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError("Opening the document failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the document with its bookmarks to its file and clears the modified flag.
        /// </summary>
        public void SaveDocument()
        {
            Trace.LogEnter("CorrectionControl", "SaveDocument", "{0}", _documentFilePath);
            File.WriteAllText(_documentFilePath, GetRtfWithBookmarks(), Encoding.GetEncoding(1252));
            SetModificationFlag(false);
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        public void Close()
        {
            Trace.LogEnter("CorrectionControl", "Close");
            _loading = true;
            try
            {
                _rtb.Clear();
                _bookmarks = new List<TernBookmark>();
                _lastText = string.Empty;
                _documentFilePath = null;
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// Builds the bookmarks anew from their names and current places, so every play list starts
        /// from fresh sound sections.
        /// </summary>
        public void ReloadDocument()
        {
            Trace.LogEnter("CorrectionControl", "ReloadDocument");
            _bookmarks = _bookmarks.Select(b => CreateBookmark(b.Name, b.AbsolutePosition)).ToList();
        }

        /// <summary>
        /// Whether the document was changed since it was opened or saved.
        /// </summary>
        public bool IsDocumentModified()
        {
            return _rtb.Modified;
        }

        /// <summary>
        /// Sets or clears the modified flag.
        /// </summary>
        public void SetModificationFlag(bool modified)
        {
            _rtb.Modified = modified;
        }

        /// <summary>
        /// Whether the document was changed.
        /// </summary>
        public bool IsRTFModified
        {
            get { return _rtb.Modified; }
            set { _rtb.Modified = value; }
        }

        /// <summary>
        /// Whether the text is locked (during playback).
        /// </summary>
        public bool IsRTFReadOnly
        {
            get { return _isRTFReadOnly; }
            set
            {
                _isRTFReadOnly = value;
                _rtb.ReadOnly = _isRTFReadOnly || _isReadOnly;
            }
        }

        /// <summary>
        /// Whether the dictation is opened read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                _rtb.ReadOnly = _isRTFReadOnly || _isReadOnly;
            }
        }

        /// <summary>
        /// Scans the text for pictures.
        /// </summary>
        public void GetPicturesFromText()
        {
            string text = _rtb.Text;
            var pictures = new List<TernPicture>();
            for (int i = text.IndexOf(PictureCharacter); i >= 0; i = text.IndexOf(PictureCharacter, i + 1))
            {
                pictures.Add(new TernPicture { RealPos = i, Length = 1 });
            }
            _pictures = pictures;
        }

        /// <summary>
        /// Finds the text from a position; the flags combine match case (16), whole word (32) and
        /// backward (128). Returns the position found or -1.
        /// </summary>
        public int FindText(string text, int flags, int start)
        {
            Trace.LogEnter("CorrectionControl", "FindText", "{0}, {1}, {2}", text, flags, start);
            if (string.IsNullOrEmpty(text))
            {
                return -1;
            }
            string document = _rtb.Text;
            StringComparison comparison = (flags & FindMatchCase) == FindMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            bool backward = (flags & FindBackward) == FindBackward;
            int position = backward ? Math.Min(start, document.Length) - text.Length : Math.Max(0, start);
            while (position >= 0 && position <= document.Length - text.Length)
            {
                int found = backward ? document.LastIndexOf(text, position + text.Length - 1, position + text.Length, comparison) : document.IndexOf(text, position, comparison);
                if (found < 0)
                {
                    return -1;
                }
                if ((flags & FindWholeWord) != FindWholeWord || IsWholeWord(document, found, text.Length))
                {
                    return found;
                }
                position = backward ? found - 1 : found + 1;
            }
            return -1;
        }

        #endregion

        #region Cursor and selection

        /// <summary>
        /// Converts a line and column to a position in the text.
        /// </summary>
        public int ConvertRowColToAbs(int row, int col)
        {
            int[] starts = LineStarts(_rtb.Text);
            if (row < 0)
            {
                return 0;
            }
            if (row >= starts.Length)
            {
                return _rtb.TextLength;
            }
            return Math.Max(0, Math.Min(starts[row] + col, _rtb.TextLength));
        }

        /// <summary>
        /// Converts a position in the text to a line and column.
        /// </summary>
        public void ConvertAbsToCol(int position, out int line, out int col)
        {
            ToLineCol(LineStarts(_rtb.Text), position, out line, out col);
        }

        /// <summary>The caret position.</summary>
        public int GetAbsoluteCursorPosition()
        {
            return _rtb.SelectionStart;
        }

        /// <summary>Moves the caret; with repaint the box scrolls to it.</summary>
        public void SetAbsoluteCursorPosition(int position, bool rePaint)
        {
            _rtb.Select(Clamp(position), 0);
            if (rePaint)
            {
                _rtb.ScrollToCaret();
            }
        }

        /// <summary>The caret position.</summary>
        public int GetCaretPosition()
        {
            return _rtb.SelectionStart;
        }

        /// <summary>The caret's line and column.</summary>
        public void GetCursorPosition(out int line, ref int col)
        {
            ConvertAbsToCol(_rtb.SelectionStart, out line, out col);
        }

        /// <summary>Moves the caret to a line and column.</summary>
        public void SetCursor(int line, int col, bool rePaint)
        {
            SetAbsoluteCursorPosition(ConvertRowColToAbs(line, col), rePaint);
        }

        /// <summary>Moves the caret to the end of the document.</summary>
        public void SetCursorPositionAtDocEnd(bool rePaint)
        {
            SetAbsoluteCursorPosition(_rtb.TextLength, rePaint);
        }

        /// <summary>Moves the caret to the start of the selection; false when nothing is selected.</summary>
        public bool SetCursorToSelectionStart()
        {
            if (_rtb.SelectionLength == 0)
            {
                return false;
            }
            _rtb.Select(_rtb.SelectionStart, 0);
            return true;
        }

        /// <summary>Moves the caret to the end of the selection; false when nothing is selected.</summary>
        public bool SetCursorToSelectionEnd()
        {
            if (_rtb.SelectionLength == 0)
            {
                return false;
            }
            _rtb.Select(_rtb.SelectionStart + _rtb.SelectionLength, 0);
            return true;
        }

        /// <summary>Selects from one position to another.</summary>
        public void SelectText(int start, int end, bool rePaint)
        {
            int from = Clamp(Math.Min(start, end));
            int to = Clamp(Math.Max(start, end));
            _rtb.Select(from, to - from);
            if (rePaint)
            {
                _rtb.ScrollToCaret();
            }
        }

        /// <summary>Selects from one line and column to another.</summary>
        public void SelectText(int lineStart, int colStart, int lineEnd, int colEnd, bool rePaint)
        {
            SelectText(ConvertRowColToAbs(lineStart, colStart), ConvertRowColToAbs(lineEnd, colEnd), rePaint);
        }

        /// <summary>The selected text.</summary>
        public string GetSelectedText()
        {
            return _rtb.SelectedText;
        }

        /// <summary>Start of the selection.</summary>
        public int GetSelectionStart()
        {
            return _rtb.SelectionStart;
        }

        /// <summary>End of the selection.</summary>
        public int GetSelectionEnd()
        {
            return _rtb.SelectionStart + _rtb.SelectionLength;
        }

        /// <summary>Removes the selection, leaving the caret at its start.</summary>
        public void DeselectText(bool rePaint)
        {
            _rtb.Select(_rtb.SelectionStart, 0);
        }

        /// <summary>Removes the highlight of playback: the caret stays at the start when rewinding, else at the end.</summary>
        public void DeselectTextEx(bool rewind)
        {
            int position = rewind ? _rtb.SelectionStart : _rtb.SelectionStart + _rtb.SelectionLength;
            _rtb.Select(position, 0);
        }

        /// <summary>Gives the text the focus.</summary>
        public void SetFocus()
        {
            _rtb.Focus();
        }

        /// <summary>Repaints the text.</summary>
        public void RefreshTernControl()
        {
            _rtb.Invalidate();
        }

        #endregion

        #region Bookmarks

        /// <summary>
        /// The bookmarks in document order.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TernBookmark> BookmarkRealOrder
        {
            get { return _bookmarks; }
            set
            {
                _bookmarks = value ?? new List<TernBookmark>();
                foreach (TernBookmark bookmark in _bookmarks)
                {
                    bookmark.AbsolutePosition = ConvertRowColToAbs(bookmark.PosLine, bookmark.PosCol);
                }
            }
        }

        /// <summary>Number of bookmarks.</summary>
        public int BookmarkCount
        {
            get { return _bookmarks.Count; }
        }

        /// <summary>Name of the bookmark at the index.</summary>
        public string GetBookmarkName(int index)
        {
            return _bookmarks[index].Name;
        }

        /// <summary>Removes the bookmark with the name, if there is one.</summary>
        public void DeleteBookmark(string name)
        {
            _bookmarks.RemoveAll(b => b.Name == name);
        }

        /// <summary>
        /// Moves the caret to the bookmark with the name; the count selects the occurrence when names
        /// repeat (0 and 1 both mean the first). False when there is none.
        /// </summary>
        public bool SetCursorToBookmarkEx(string name, int count, bool rePaint)
        {
            List<TernBookmark> matches = _bookmarks.Where(b => b.Name == name).ToList();
            int index = Math.Max(0, count - 1);
            if (index >= matches.Count)
            {
                return false;
            }
            SetAbsoluteCursorPosition(matches[index].AbsolutePosition, rePaint);
            return true;
        }

        /// <summary>Moves the caret to the bookmark at the index; false when there is none.</summary>
        public bool SetCursorToBookmarkEx(int index, bool rePaint)
        {
            if (index < 0 || index >= _bookmarks.Count)
            {
                return false;
            }
            SetAbsoluteCursorPosition(_bookmarks[index].AbsolutePosition, rePaint);
            return true;
        }

        #endregion

        #region Toolbar, status bar, panels

        /// <summary>
        /// The volume meter's view model.
        /// </summary>
        [Browsable(false)]
        internal CorrectionVolumeMeterVM VolumeMeterVM
        {
            get { return _volumeMeterVM; }
        }

        /// <summary>
        /// The correction toolbar.
        /// </summary>
        internal CorrectionToolbar Toolbar
        {
            get { return _toolbar; }
        }

        /// <summary>
        /// Whether the ribbon is used instead of the toolbars.
        /// </summary>
        [Browsable(false)]
        public bool UseRibbon
        {
            set { _toolbar.UseRibbon = value; }
        }

        /// <summary>
        /// Whether the dictation properties panel is shown (the WPF panel is not hosted here).
        /// </summary>
        public bool IsDictationPropertiesPanelVisible { get; set; }

        /// <summary>
        /// The view model of the dictation properties panel.
        /// </summary>
        public void SetDictationPropertiesPanelVM(DictationPropertiesVM dictationPropertiesVM)
        {
            DictationPropertiesVM = dictationPropertiesVM;
        }

        /// <summary>
        /// The view model of the dictation properties panel.
        /// </summary>
        [Browsable(false)]
        public DictationPropertiesVM DictationPropertiesVM { get; private set; }

        /// <summary>
        /// Releases the dictation properties button.
        /// </summary>
        public void UncheckDictPropToolbarButton()
        {
            _toolbar.UncheckDictPropToolbarButton();
        }

        /// <summary>
        /// Checks or releases the toolbar button of a player function.
        /// </summary>
        public void SetChecked(RecorderToolbarItems item, bool value)
        {
            _toolbar.SetChecked(ToToolbarItem(item), value);
        }

        /// <summary>
        /// Enables the toolbar for the dictation's read-only state and the player state.
        /// </summary>
        public void RefreshToolbarItems(bool isReadOnly, AudioState state)
        {
            Trace.LogEnter("CorrectionControl", "RefreshToolbarItems", "{0}, {1}", isReadOnly, state);
            bool winding = state == AudioState.FastForwarding || state == AudioState.Rewinding;
            foreach (RecorderToolbarItems item in new[] { RecorderToolbarItems.Save, RecorderToolbarItems.Finish, RecorderToolbarItems.Suspend })
            {
                _toolbar.SetEnable(item, !isReadOnly);
            }
            bool editable = !isReadOnly && !IsRTFReadOnly && !winding;
            foreach (RTFToolbarItems item in new[] { RTFToolbarItems.Cut, RTFToolbarItems.Paste, RTFToolbarItems.Undo, RTFToolbarItems.Redo,
                RTFToolbarItems.Bold, RTFToolbarItems.Italic, RTFToolbarItems.Underline, RTFToolbarItems.Strikethrough, RTFToolbarItems.Bullets,
                RTFToolbarItems.Numbering, RTFToolbarItems.AlignLeft, RTFToolbarItems.AlignCenter, RTFToolbarItems.AlignRight,
                RTFToolbarItems.FontName, RTFToolbarItems.FontSize })
            {
                _toolbar.SetEnable(item, editable);
            }
        }

        /// <summary>
        /// Shows the text in the status bar of the hosting form.
        /// </summary>
        public void SetStatusbarText(string text)
        {
            Form form = FindForm();
            FrmCorrection correctionForm = form as FrmCorrection;
            if (correctionForm != null)
            {
                correctionForm.SetStatusbarText(text);
                return;
            }
            UltraStatusBar statusBar = form == null ? null : form.Controls.OfType<UltraStatusBar>().FirstOrDefault();
            if (statusBar != null)
            {
                statusBar.Text = text;
            }
        }

        /// <summary>
        /// Opens the help of the hosting form.
        /// </summary>
        public void ShowHelp()
        {
            FrmCoreBase form = FindForm() as FrmCoreBase;
            if (form != null)
            {
                form.ShowHelp();
            }
        }

        /// <summary>
        /// Changes the playback speed or tone by one step, or resets it; shown in the status bar
        /// (the audio library plays the timeline at normal speed).
        /// </summary>
        public void IncreaseDecreaseAudio(RecorderToolbarItems item)
        {
            Trace.LogEnter("CorrectionControl", "IncreaseDecreaseAudio", "{0}", item);
            switch (item)
            {
                case RecorderToolbarItems.IncreaseSpeed: _speed = Math.Min(_speed + 10, 100); break;
                case RecorderToolbarItems.DecreaseSpeed: _speed = Math.Max(_speed - 10, -100); break;
                case RecorderToolbarItems.ResetSpeed: _speed = 0; break;
                case RecorderToolbarItems.IncreasePitch: _pitch = Math.Min(_pitch + 10, 100); break;
                case RecorderToolbarItems.DecreasePitch: _pitch = Math.Max(_pitch - 10, -100); break;
                case RecorderToolbarItems.ResetPitch: _pitch = 0; break;
            }
            SetStatusbarText(string.Format(CultureInfo.CurrentCulture, "{0} {1:+0;-0;0} %, {2} {3:+0;-0;0} %",
                ToolbarHelperCaption(RecorderToolbarItems.Speed), _speed, ToolbarHelperCaption(RecorderToolbarItems.Tone), _pitch));
        }

        /// <summary>
        /// Carries out an editing or formatting function on the text.
        /// </summary>
        public void CorrectionVM_RTFToolClicked(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("CorrectionControl", "CorrectionVM_RTFToolClicked", "{0}, {1}", item, value);
            switch (item)
            {
                case RTFToolbarItems.Cut: _rtb.Cut(); break;
                case RTFToolbarItems.Copy: _rtb.Copy(); break;
                case RTFToolbarItems.Paste: _rtb.Paste(); break;
                case RTFToolbarItems.Undo: _rtb.Undo(); break;
                case RTFToolbarItems.Redo: _rtb.Redo(); break;
                case RTFToolbarItems.Bold: SetFontStyle(FontStyle.Bold, value); break;
                case RTFToolbarItems.Italic: SetFontStyle(FontStyle.Italic, value); break;
                case RTFToolbarItems.Underline: SetFontStyle(FontStyle.Underline, value); break;
                case RTFToolbarItems.Strikethrough:
                case RTFToolbarItems.StrikeThrough:
                case RTFToolbarItems.StrikeOut: SetFontStyle(FontStyle.Strikeout, value); break;
                case RTFToolbarItems.Bullets:
                case RTFToolbarItems.Numbering: _rtb.SelectionBullet = value; break;
                case RTFToolbarItems.AlignLeft:
                case RTFToolbarItems.LeftAlign: _rtb.SelectionAlignment = HorizontalAlignment.Left; break;
                case RTFToolbarItems.AlignCenter:
                case RTFToolbarItems.CenterAlign:
                case RTFToolbarItems.Center: _rtb.SelectionAlignment = HorizontalAlignment.Center; break;
                case RTFToolbarItems.AlignRight:
                case RTFToolbarItems.RightAlign: _rtb.SelectionAlignment = HorizontalAlignment.Right; break;
                case RTFToolbarItems.Find:
                    new FrmRecognizerControlFind(this).Show(FindForm());
                    break;
                default:
                    break;
            }
            UpdateFormatButtons();
        }

        /// <summary>
        /// Handles a key as if pressed in the text (used by tests of the hotkeys).
        /// </summary>
        public void TestSimulateKeyDown(Keys keys)
        {
            Rtb_KeyDown(_rtb, new KeyEventArgs(keys));
        }

        #endregion

        #region Private

        private static string ToolbarHelperCaption(RecorderToolbarItems item)
        {
            return global::SpeechExec.Recognition.Settings.UI.Toolbar.ToolbarHelper.GetCaption(item);
        }

        /// <summary>
        /// The view model's name of a toolbar function (the toolbar and the view model name some of
        /// them differently).
        /// </summary>
        internal static RecorderToolbarItems ToViewModelItem(RecorderToolbarItems item)
        {
            switch (item)
            {
                case RecorderToolbarItems.Play_Pause: return RecorderToolbarItems.Playback;
                case RecorderToolbarItems.Home: return RecorderToolbarItems.GoToStart;
                case RecorderToolbarItems.End: return RecorderToolbarItems.GoToEnd;
                case RecorderToolbarItems.Close: return RecorderToolbarItems.Cancel;
                case RecorderToolbarItems.SpeedIncrease: return RecorderToolbarItems.IncreaseSpeed;
                case RecorderToolbarItems.SpeedDecrease: return RecorderToolbarItems.DecreaseSpeed;
                case RecorderToolbarItems.ToneIncrease: return RecorderToolbarItems.IncreasePitch;
                case RecorderToolbarItems.ToneDecrease: return RecorderToolbarItems.DecreasePitch;
                default: return item;
            }
        }

        /// <summary>
        /// The toolbar's name of a view model function.
        /// </summary>
        internal static RecorderToolbarItems ToToolbarItem(RecorderToolbarItems item)
        {
            switch (item)
            {
                case RecorderToolbarItems.Playback: return RecorderToolbarItems.Play_Pause;
                case RecorderToolbarItems.GoToStart: return RecorderToolbarItems.Home;
                case RecorderToolbarItems.GoToEnd: return RecorderToolbarItems.End;
                default: return item;
            }
        }

        private void Toolbar_RecordingToolClick(RecorderToolbarItems item)
        {
            Trace.LogEnter("CorrectionControl", "Toolbar_RecordingToolClick", "{0}", item);
            if (item == RecorderToolbarItems.VolumeIncrease || item == RecorderToolbarItems.VolumeDecrease)
            {
                ChangeVolume(item == RecorderToolbarItems.VolumeIncrease ? 10 : -10);
                return;
            }
            ToolClicked handler = ToolClicked;
            if (handler != null)
            {
                handler(ToViewModelItem(item));
            }
        }

        private void ChangeVolume(int step)
        {
            var audioManager = PlayManager.I.AudioManager;
            if (audioManager == null)
            {
                return;
            }
            int volume = Math.Max(0, Math.Min(100, audioManager.SmAudio.DefaultPlaybackDeviceVolume + step));
            audioManager.SmAudio.DefaultPlaybackDeviceVolume = volume;
            SetStatusbarText(string.Format(CultureInfo.CurrentCulture, "{0} {1} %", ToolbarHelperCaption(RecorderToolbarItems.Volume), volume));
        }

        private void Toolbar_FontChanged(RTFToolbarItems item, string value)
        {
            Trace.LogEnter("CorrectionControl", "Toolbar_FontChanged", "{0}, {1}", item, value);
            if (_updatingToolbar)
            {
                return;
            }
            Font current = _rtb.SelectionFont ?? _rtb.Font;
            try
            {
                if (item == RTFToolbarItems.FontName)
                {
                    _rtb.SelectionFont = new Font(value, current.Size, current.Style);
                }
                else if (item == RTFToolbarItems.FontSize)
                {
                    float size;
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out size) && size > 0)
                    {
                        _rtb.SelectionFont = new Font(current.FontFamily, size, current.Style);
                    }
                }
            }
            catch (ArgumentException ex)
            {
                Trace.LogError("Font not applied", ex);
            }
        }

        private void SetFontStyle(FontStyle style, bool on)
        {
            Font current = _rtb.SelectionFont ?? _rtb.Font;
            _rtb.SelectionFont = new Font(current, on ? current.Style | style : current.Style & ~style);
        }

        private void UpdateFormatButtons()
        {
            Font font = _rtb.SelectionFont;
            if (font == null)
            {
                return;
            }
            _updatingToolbar = true;
            try
            {
                _toolbar.SetFont(RTFToolbarItems.FontName, font.Name);
                _toolbar.SetFont(RTFToolbarItems.FontSize, font.SizeInPoints.ToString(CultureInfo.CurrentCulture));
            }
            finally
            {
                _updatingToolbar = false;
            }
            _toolbar.SetChecked(RTFToolbarItems.Bold, font.Bold);
            _toolbar.SetChecked(RTFToolbarItems.Italic, font.Italic);
            _toolbar.SetChecked(RTFToolbarItems.Underline, font.Underline);
            _toolbar.SetChecked(RTFToolbarItems.Strikethrough, font.Strikeout);
            _toolbar.SetChecked(RTFToolbarItems.AlignLeft, _rtb.SelectionAlignment == HorizontalAlignment.Left);
            _toolbar.SetChecked(RTFToolbarItems.AlignCenter, _rtb.SelectionAlignment == HorizontalAlignment.Center);
            _toolbar.SetChecked(RTFToolbarItems.AlignRight, _rtb.SelectionAlignment == HorizontalAlignment.Right);
        }

        private void Rtb_SelectionChanged(object sender, EventArgs e)
        {
            if (!_loading)
            {
                UpdateFormatButtons();
            }
        }

        private void Rtb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.S)
            {
                ToolClicked handler = ToolClicked;
                if (handler != null)
                {
                    handler(RecorderToolbarItems.Save);
                }
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.F)
            {
                CorrectionVM_RTFToolClicked(RTFToolbarItems.Find, false);
                e.Handled = true;
            }
        }

        private void VolumeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VolumeVM._ValueChangedArgs.PropertyName)
            {
                _volumeMeter.Value = Math.Max(0, Math.Min(100, _volumeMeterVM.VolumeVM.Value));
            }
        }

        /// <summary>
        /// Keeps the bookmarks at their characters: the changed range is found from the common start
        /// and end of the old and new text; bookmarks after it (or at an insertion point) move by the
        /// change in length, bookmarks inside a replaced range go to its start.
        /// </summary>
        private void Rtb_TextChanged(object sender, EventArgs e)
        {
            if (_loading)
            {
                return;
            }
            string newText = _rtb.Text;
            string oldText = _lastText;
            int prefix = 0;
            int max = Math.Min(oldText.Length, newText.Length);
            while (prefix < max && oldText[prefix] == newText[prefix])
            {
                prefix++;
            }
            int suffix = 0;
            while (suffix < max - prefix && oldText[oldText.Length - 1 - suffix] == newText[newText.Length - 1 - suffix])
            {
                suffix++;
            }
            int oldChangedEnd = oldText.Length - suffix;
            int delta = newText.Length - oldText.Length;
            foreach (TernBookmark bookmark in _bookmarks)
            {
                if (bookmark.AbsolutePosition >= oldChangedEnd)
                {
                    bookmark.AbsolutePosition += delta;
                }
                else if (bookmark.AbsolutePosition > prefix)
                {
                    bookmark.AbsolutePosition = prefix;
                }
            }
            _lastText = newText;
            _rtb.Modified = true;
            UpdateBookmarkLines();
        }

        private void UpdateBookmarkLines()
        {
            int[] starts = LineStarts(_rtb.Text);
            foreach (TernBookmark bookmark in _bookmarks)
            {
                int line;
                int col;
                ToLineCol(starts, bookmark.AbsolutePosition, out line, out col);
                bookmark.PosLine = line;
                bookmark.PosCol = col;
            }
        }

        private TernBookmark CreateBookmark(string name, int absolutePosition)
        {
            int line;
            int col;
            ConvertAbsToCol(absolutePosition, out line, out col);
            return new TernBookmark(name, line, col) { AbsolutePosition = absolutePosition };
        }

        /// <summary>
        /// Loads RTF: each bookmark start becomes a token, the tokenized document is loaded to find
        /// where the tokens land in the text, then the document without bookmarks is loaded.
        /// </summary>
        private void LoadRtf(string rtf)
        {
            _loading = true;
            try
            {
                var names = new List<string>();
                string tokenized = BookmarkStartPattern.Replace(rtf ?? string.Empty, m =>
                {
                    names.Add(m.Groups[1].Value);
                    return "[[[BM" + (names.Count - 1).ToString(CultureInfo.InvariantCulture) + "]]]";
                });
                tokenized = BookmarkEndPattern.Replace(tokenized, string.Empty);
                string plain = TokenPattern.Replace(tokenized, string.Empty);

                var positions = new Dictionary<int, int>();
                if (names.Count > 0)
                {
                    _rtb.Rtf = tokenized;
                    string text = _rtb.Text;
                    int removed = 0;
                    foreach (Match match in TokenPattern.Matches(text))
                    {
                        positions[int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture)] = match.Index - removed;
                        removed += match.Length;
                    }
                }
                if (string.IsNullOrEmpty(plain))
                {
                    _rtb.Clear();
                }
                else
                {
                    _rtb.Rtf = plain;
                }
                _lastText = _rtb.Text;
                _bookmarks = Enumerable.Range(0, names.Count)
                    .Where(positions.ContainsKey)
                    .Select(i => CreateBookmark(names[i], positions[i]))
                    .OrderBy(b => b.AbsolutePosition)
                    .ToList();
                _rtb.Select(0, 0);
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// The RTF of the document with a bookmark group at each bookmark.
        /// </summary>
        private string GetRtfWithBookmarks()
        {
            if (_bookmarks.Count == 0)
            {
                return _rtb.Rtf;
            }
            using (var copy = new System.Windows.Forms.RichTextBox())
            {
                copy.Rtf = _rtb.Rtf;
                var ordered = _bookmarks.Select((b, i) => new { Bookmark = b, Index = i }).OrderByDescending(x => x.Bookmark.AbsolutePosition).ThenByDescending(x => x.Index);
                foreach (var entry in ordered)
                {
                    copy.Select(Math.Min(entry.Bookmark.AbsolutePosition, copy.TextLength), 0);
                    copy.SelectedText = "[[[BM" + entry.Index.ToString(CultureInfo.InvariantCulture) + "]]]";
                }
                return TokenPattern.Replace(copy.Rtf, m =>
                {
                    string name = _bookmarks[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)].Name;
                    return "{\\*\\bkmkstart " + name + "}{\\*\\bkmkend " + name + "}";
                });
            }
        }

        private int Clamp(int position)
        {
            return Math.Max(0, Math.Min(position, _rtb.TextLength));
        }

        private static bool IsWholeWord(string text, int start, int length)
        {
            bool startOk = start == 0 || !char.IsLetterOrDigit(text[start - 1]);
            int end = start + length;
            bool endOk = end >= text.Length || !char.IsLetterOrDigit(text[end]);
            return startOk && endOk;
        }

        private static int[] LineStarts(string text)
        {
            var starts = new List<int> { 0 };
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    starts.Add(i + 1);
                }
            }
            return starts.ToArray();
        }

        private static void ToLineCol(int[] starts, int position, out int line, out int col)
        {
            int index = Array.BinarySearch(starts, Math.Max(0, position));
            line = index >= 0 ? index : ~index - 1;
            col = Math.Max(0, position) - starts[line];
        }

        #endregion
    }
}
