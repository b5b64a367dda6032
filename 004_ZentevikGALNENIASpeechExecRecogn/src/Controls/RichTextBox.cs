using System.Diagnostics;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using RichTextLib;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using AxRichTextLib;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls
{
    /// <summary>
    /// The rich text box.
    /// </summary>
    public class RichTextBox : AxRichTextBox
    {
        /// <summary>
        /// The _undo redo manager.
        /// </summary>
        private UndoRedoManager _undoRedoManager;

        /// <summary>
        /// The _startpos.
        /// </summary>
        private int _startpos;

        /// <summary>
        /// The _on key down last key event args.
        /// </summary>
        private KeyEventArgs _onKeyDown_LastKeyEventArgs;

        /// <summary>
        /// The _on key down last is formatting short cut.
        /// </summary>
        private bool _onKeyDown_LastIsFormattingShortCut;

        /// <summary>
        /// The key down event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <param name="isFormattingShortCut">
        /// The is formatting short cut.
        /// </param>
        public delegate void KeyDownEventHandler(object sender, KeyEventArgs e, bool isFormattingShortCut);

        /// <summary>
        /// The _first key.
        /// </summary>
        private bool _firstKey = true;

        /// <summary>
        /// The custom key down.
        /// </summary>
        public event KeyDownEventHandler CustomKeyDown;

        /// <summary>
        /// The _start text.
        /// </summary>
        private string _startText = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBox"/> class.
        /// </summary>
        public RichTextBox()
        {
            Trace.LogEnter("RichTextBox", "RichTextBox");
            if (UseCustomMultiLevelUndoRedo)
            {
                _undoRedoManager = new UndoRedoManager(this);
            }
        }

        /// <summary>
        /// The _use custom multi level undo redo.
        /// </summary>
        public static bool UseCustomMultiLevelUndoRedo = false; //set to true if we want to use our own multilevel undo and redo for the edit controls

        /// <summary>
        /// The rich text box_ key up event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void RichTextBox_KeyUpEvent(object sender, DRichTextEvents_KeyUpEvent e)
        {
            Trace.LogEnter("RichTextBox", "RichTextBox_KeyUpEvent");
            if (_onKeyDown_LastKeyEventArgs != null)
            {
                // Reporting on key-up instead of key-down lets the host see the control's state
                // after the key has taken effect, including any formatting toggled in OnKeyDown.
                OnCustomKeyDown(_onKeyDown_LastKeyEventArgs, _onKeyDown_LastIsFormattingShortCut);
                _onKeyDown_LastKeyEventArgs = null;
            }
        }

        /// <summary>
        /// The on key down.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Trace.LogEnter("RichTextBox", "OnKeyDown");
            bool isFormattingShortCut = false;
            bool forgetThis = true;
            // _firstKey marks that no edit has happened since the last Reset. A lone Escape leaves
            // it set, and any other key, including Ctrl+Escape, clears it.
            if (_firstKey)
            {
                if (e.Control || (e.KeyCode != Keys.Escape))
                {
                    if (UseCustomMultiLevelUndoRedo)
                    {
                        // The first snapshot saved is the text and caret position recorded at
                        // Reset, so the first undo returns to the loaded dictation.
                        _undoRedoManager.AddToUndoStack(new UndoRedoItem(_startText, _startpos));
                    }
                    _firstKey = false;
                }
            }

            //do not raise the native control handling
            if (e.Control)
            {
                // Ctrl+I, E, L and R are suppressed so the native control does not run its own
                // handling as well as the hotkey handling below.
                if ((e.KeyCode == Keys.I) || (e.KeyCode == Keys.E) || (e.KeyCode == Keys.L) || (e.KeyCode == Keys.R))
                    e.SuppressKeyPress = true;
            }

            if (UseCustomMultiLevelUndoRedo)
            {
                if (e.Control)
                {
                    // With the custom manager, Ctrl+Z and Ctrl+Y are suppressed so that only the
                    // manager changes the text.
                    if ((e.KeyCode == Keys.Z) || (e.KeyCode == Keys.Y))
                    {
                        e.SuppressKeyPress = true;
                    }
                }
            }

            // Without the custom manager, Ctrl+Y is swallowed here and the method returns early,
            // so base.OnKeyDown never runs and the key is not remembered for the key-up
            // notification.
            if (((e.Control) && (!UseCustomMultiLevelUndoRedo)) && (e.KeyCode == Keys.Y))
            {
                e.SuppressKeyPress = true;
                return;

            }

            if (e.Control)
            {
                // Which formatting action a key triggers depends on RtfHotkeyManager's mapping,
                // not on the letters suppressed above.
                RtfHotkeys hotkey = RtfHotkeyManager.GetHotkey(e.KeyCode);
                switch (hotkey)
                {
                    case RtfHotkeys.Bold:
                        ChangeSelectionBold();
                        isFormattingShortCut = true;
                        break;


                    case RtfHotkeys.Italic:
                        ChangeSelectionItalic();
                        isFormattingShortCut = true;
                        break;

                    case RtfHotkeys.Underline:
                        ChangeSelectionUnderline();
                        isFormattingShortCut = true;
                        break;

                    case RtfHotkeys.AlignLeft:
                        ChangeSelectionAlignment(SelAlignmentConstants.rtfLeft);
                        isFormattingShortCut = true;
                        break;

                    case RtfHotkeys.AlignRight:
                        ChangeSelectionAlignment(SelAlignmentConstants.rtfRight);
                        isFormattingShortCut = true;
                        break;

                    case RtfHotkeys.AlignCenter:
                        ChangeSelectionAlignment(SelAlignmentConstants.rtfCenter);
                        isFormattingShortCut = true;
                        break;

                    case RtfHotkeys.Undo:
                        if (UseCustomMultiLevelUndoRedo)
                        {
                            _undoRedoManager.Undo();
                        }
                        // Undo and redo keys keep the redo stack; every other key counts as a new
                        // edit.
                        forgetThis = false;
                        break;

                    case RtfHotkeys.Redo:
                        if (UseCustomMultiLevelUndoRedo)
                        {
                            _undoRedoManager.Redo();
                        }
                        forgetThis = false;
                        break;
                }
            }

            //do undo /redo management
            HandleWhiteSpaces(e);
            // HandleWhiteSpaces runs first, so a Tab, Return or Space, or a Ctrl cut or paste key,
            // adds an undo point before the redo check.
            if (UseCustomMultiLevelUndoRedo)
            {
                // A new edit after an undo drops the redo history and saves the current text as a
                // fresh undo point.
                if (forgetThis && _undoRedoManager._RedoStack.Count > 0)
                {
                    if ((!e.Control) || (e.KeyCode != Keys.ControlKey))
                    {
                        _undoRedoManager._RedoStack.Clear();
                        _undoRedoManager.AddToUndoStack(new UndoRedoItem(TextRTF, SelStart));
                    }
                }
            }
            base.OnKeyDown(e);
            // The host is told of this key only on the following key-up, so the args and the
            // formatting flag are kept until then and cleared once they are reported.
            _onKeyDown_LastKeyEventArgs = e;
            _onKeyDown_LastIsFormattingShortCut = isFormattingShortCut;
        }

        /// <summary>
        /// The reset.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        internal void Reset(string text)
        {
            Trace.LogEnter("RichTextBox", "Reset", "{0}", text);
            try
            {
                // Clearing the text before resetting the selection attributes makes the defaults
                // below apply to the new text when the control is reused.
                Text = ""; //reset previous text in the control [in case of reuse]
                SelAlignment = SelAlignmentConstants.rtfLeft;
                SelBold = false;
                SelItalic = false;
                SelUnderline = false;
                SelStrikeThru = false;
                SelBullet = false;
                SelFontName = "Arial";
                SelFontSize = "10";
                SelColor = 0; //black
                // Any failure in these assignments is swallowed, and the finally block still
                // resets the undo state.
                TextRTF = text;
            }
            catch
            {
            }
            finally
            {
                if (UseCustomMultiLevelUndoRedo)
                {
                    // A fresh manager is made so undo cannot step back into the previous document.
                    _undoRedoManager = new UndoRedoManager(this);
                }
                _startText = text;
                // This position is read after the new RTF has been loaded, and it becomes the
                // caret position of the first undo snapshot.
                _startpos = SelStart;
                _firstKey = true;
            }
        }

        /// <summary>
        /// The change selection alignment.
        /// </summary>
        /// <param name="alignment">
        /// The alignment.
        /// </param>
        public void ChangeSelectionAlignment(SelAlignmentConstants alignment)
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionAlignment");

            // All toggle and set methods below return early when the control is locked, so nothing
            // is pushed to the undo stack.
            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelAlignment = alignment;
            }
            catch
            {
                // If the alignment assignment throws, the selection falls back to left alignment.
                SelAlignment = SelAlignmentConstants.rtfLeft;
            }
        }

        /// <summary>
        /// The change selection underline.
        /// </summary>
        public void ChangeSelectionUnderline()
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionUnderline");

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                // The cast throws when the selection's state is not a plain bool, and the catch
                // then turns the attribute on.
                SelUnderline = (!(bool)SelUnderline);
            }
            catch
            {
                // Reached when the toggle fails, so a mixed or unreadable selection ends up
                // underlined.
                SelUnderline = true;
            }
        }

        /// <summary>
        /// The change selection italic.
        /// </summary>
        public void ChangeSelectionItalic()
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionItalic");

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelItalic = (!(bool)SelItalic);
            }
            catch
            {
                SelItalic = true;
            }
        }

        /// <summary>
        /// The change selection bold.
        /// </summary>
        public void ChangeSelectionBold()
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionBold");

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelBold = (!(bool)SelBold);
            }
            catch
            {
                SelBold = true;
            }
        }

        /// <summary>
        /// The make selection bolded.
        /// </summary>
        /// <param name="bold">
        /// The bold.
        /// </param>
        public void MakeSelectionBolded(bool bold)
        {
            Trace.LogEnter("RichTextBox", "MakeSelectionBolded", "{0}", bold);

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelBold = bold;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The make selection italicized.
        /// </summary>
        /// <param name="italicize">
        /// The italicize.
        /// </param>
        public void MakeSelectionItalicized(bool italicize)
        {
            Trace.LogEnter("RichTextBox", "MakeSelectionItalicized", "{0}", italicize);

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelItalic = italicize;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The make selection underlined.
        /// </summary>
        /// <param name="underline">
        /// The underline.
        /// </param>
        public void MakeSelectionUnderlined(bool underline)
        {
            Trace.LogEnter("RichTextBox", "MakeSelectionUnderlined", "{0}", underline);

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelUnderline = underline;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The change selection strikeout.
        /// </summary>
        public void ChangeSelectionStrikeout()
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionStrikeout");

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelStrikeThru = (!(bool)SelStrikeThru);
            }
            catch
            {
                SelStrikeThru = true;
            }
        }

        /// <summary>
        /// The change selection bullet.
        /// </summary>
        public void ChangeSelectionBullet()
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionBullet");

            if (IsReadOnly)
                return;

            try
            {
                AddToUndoStack();
                SelBullet = (!(bool)SelBullet);
            }
            catch
            {
                SelBullet = true;
            }
        }

        /// <summary>
        /// The change selection font name.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void ChangeSelectionFontName(string value)
        {
            // Unlike the toggles, font name and size changes are not blocked when the control is
            // read-only.
            Trace.LogEnter("RichTextBox", "ChangeSelectionFontName", "{0}", value);
            try
            {
                AddToUndoStack();
                SelFontName = value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The change selection font size.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void ChangeSelectionFontSize(string value)
        {
            Trace.LogEnter("RichTextBox", "ChangeSelectionFontSize", "{0}", value);

            // This runs outside the try, so an error while saving the undo point reaches the
            // caller, but an invalid size value does not.
            AddToUndoStack();
            try
            {
                SelFontSize = value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The undo.
        /// </summary>
        public void Undo()
        {
            Trace.LogEnter("RichTextBox", "Undo");

            if (UseCustomMultiLevelUndoRedo)
            {
                _undoRedoManager.Undo();
            }
            else
            {
                // Without the custom manager, undo is done by sending Ctrl+Z to the focused native
                // control. Flush first processes any pending keystrokes so the undo applies after
                // them.
                Focus();
                SendKeys.Flush();
                SendKeys.Send("^Z");
            }
        }

        /// <summary>
        /// The add to undo stack.
        /// </summary>
        public void AddToUndoStack()
        {
            Trace.LogEnter("RichTextBox", "AddToUndoStack");

            if (UseCustomMultiLevelUndoRedo)
            {
                _undoRedoManager.AddToUndoStack();
            }
            // Any change that saves an undo point also clears _firstKey, which is what CanUndo
            // reports when the custom manager is off.
            _firstKey = false;
        }

        /// <summary>
        /// The redo.
        /// </summary>
        public void Redo()
        {
            Trace.LogEnter("RichTextBox", "Redo");

            if (UseCustomMultiLevelUndoRedo)
            {
                _undoRedoManager.Redo();
            }
        }

        /// <summary>
        /// The cut.
        /// </summary>
        internal void Cut()
        {
            Trace.LogEnter("RichTextBox", "Cut");

            // With an empty selection, cut and copy do nothing and leave the clipboard as it is.
            if (SelText != string.Empty)
            {
                AddToUndoStack();
                // Both plain text and RTF are placed on the clipboard.
                RTFManager.CopyTextToClipboard(SelText, SelRTF);
                SelText = string.Empty;
            }
        }

        /// <summary>
        /// The copy.
        /// </summary>
        internal void Copy()
        {
            Trace.LogEnter("RichTextBox", "Copy");

            if (SelText != string.Empty)
            {
                RTFManager.CopyTextToClipboard(SelText, SelRTF);
            }
        }

        /// <summary>
        /// The paste.
        /// </summary>
        internal void Paste()
        {
            Trace.LogEnter("RichTextBox", "Paste");

            // An undo point is saved even when the clipboard holds nothing to paste.
            AddToUndoStack();
            // RTF content is preferred over plain text so formatting survives the paste.
            if (Clipboard.ContainsText(TextDataFormat.Rtf))
            {
                try
                {
                    string rtf = Clipboard.GetText(TextDataFormat.Rtf);
                    SelRTF = rtf;
                }
                catch
                {
                    //nothing in clipboard,do nothing
                }
            }
            else if (Clipboard.ContainsText())
            {
                try
                {
                    string text = Clipboard.GetText();
                    // Plain clipboard text is assigned to SelRTF, not to SelText.
                    SelRTF = text;
                }
                catch
                {
                    //nothing in clipboard,do nothing
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating the selection is Bold
        /// </summary>
        public bool IsSelectionBold
        {
            get
            {
                return (bool)SelBold;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is Italic
        /// </summary>
        public bool IsSelectionItalic
        {
            get
            {
                return (bool)SelItalic;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is Underline
        /// </summary>
        public bool IsSelectionUnderline
        {
            get
            {
                return (bool)SelUnderline;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is Left Aligned
        /// </summary>
        public bool IsSelectionLeftAligned
        {
            get
            {
                return (SelAlignmentConstants)SelAlignment == SelAlignmentConstants.rtfLeft;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is Center Aligned
        /// </summary>
        public bool IsSelectionCenterAligned
        {
            get
            {
                return (SelAlignmentConstants)SelAlignment == SelAlignmentConstants.rtfCenter;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is Right Aligned
        /// </summary>
        public bool IsSelectionRightAligned
        {
            get
            {
                return (SelAlignmentConstants)SelAlignment == SelAlignmentConstants.rtfRight;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is on Strikeout
        /// </summary>
        public bool IsSelectionStrikeout
        {
            get
            {
                return (bool)SelStrikeThru;
            }
        }

        /// <summary>
        /// Gets a value indicating the selection is on Bullet
        /// </summary>
        public bool IsSelectionBullet
        {
            get
            {
                return (bool)SelBullet;
            }
        }

        /// <summary>
        /// Gets a value indicating can Undo
        /// </summary>
        public bool CanUndo
        {
            get
            {
                if (UseCustomMultiLevelUndoRedo)
                {
                    return _undoRedoManager.CanUndo;
                }
                // Without the custom manager, undo counts as possible once any edit has happened
                // since the last Reset.
                return !_firstKey;
            }
        }

        /// <summary>
        /// Gets a value indicating can Redo
        /// </summary>
        public bool CanRedo
        {
            get
            {
                // Redo is only reported when the custom manager is in use, because the native path
                // sends no redo key.
                return (UseCustomMultiLevelUndoRedo && _undoRedoManager.CanRedo);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsReadOnly.
        /// </summary>
        public bool IsReadOnly
        {
            get { return Locked; }
            set { Locked = value; }
        }

        #endregion

        /// <summary>
        /// The on custom key down.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <param name="isFormattingShortCut">
        /// The is formatting short cut.
        /// </param>
        private void OnCustomKeyDown(KeyEventArgs e, bool isFormattingShortCut)
        {
            Trace.LogEnter("RichTextBox", "OnCustomKeyDown", "{0}", isFormattingShortCut);
            // The delegate is checked for null because no host may have subscribed.
            if (CustomKeyDown != null)
            {
                CustomKeyDown(this, e, isFormattingShortCut);
            }
        }

        /// <summary>
        /// The handle white spaces.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HandleWhiteSpaces(KeyEventArgs e)
        {
            Trace.LogEnter("RichTextBox", "HandleWhiteSpaces");
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Space:
                    AddToUndoStack();
                    break;
            }

            // Ctrl plus the cut or paste key adds an undo point before the native control changes
            // the text.
            if ((e.KeyCode == RtfHotkeyManager.GetKey(RtfHotkeys.Paste)) || (e.KeyCode == RtfHotkeyManager.GetKey(RtfHotkeys.Cut)))
            {
                if (e.Control)
                {
                    AddToUndoStack();
                }
            }
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        internal void Initialize()
        {
            Trace.LogEnter("RichTextBox", "Initialize");
            try
            {
                // The key-up handler must be attached here, or CustomKeyDown is never raised. Call
                // Initialize once per Deinitialize so the handler is not attached twice.
                KeyUpEvent += new DRichTextEvents_KeyUpEventHandler(RichTextBox_KeyUpEvent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The deinitialize.
        /// </summary>
        internal void Deinitialize()
        {
            Trace.LogEnter("RichTextBox", "Deinitialize");
            try
            {
                // Removing the handler uses a new delegate for the same method, which is enough
                // for it to be removed.
                KeyUpEvent -= new DRichTextEvents_KeyUpEventHandler(RichTextBox_KeyUpEvent);
            }
            catch
            {

            }
        }


    }
}
