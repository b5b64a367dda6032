/*
 * Keeps the undo and redo history for one RichTextBox, using two TemplatedQueue instances as
 * stacks through their last end. Each entry is a snapshot of the box's TextRTF and SelStart. Undo
 * saves the current state onto the redo side before restoring the newest undo entry; Redo mirrors
 * this, so alternating them moves state between the two. An entry whose text equals the current
 * top is not added, so repeated saves of unchanged text create no empty undo steps.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;


namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    /// <summary>
    /// Implements members to support undo and redo
    /// </summary>
    sealed internal class UndoRedoManager
    {   
        private RichTextBox _richTextBox;
        public TemplatedQueue<UndoRedoItem> _UndoStack = new TemplatedQueue<UndoRedoItem>();
        public TemplatedQueue<UndoRedoItem> _RedoStack = new TemplatedQueue<UndoRedoItem>();

        internal UndoRedoManager(RichTextBox rtf)
        {
            _richTextBox = rtf;
        }

        public void AddToUndoStack()
        {
            UndoRedoItem item;
            bool result = _UndoStack.PeekLast(out item);
            // Example: if the top entry already holds the current RTF, a second call adds nothing,
            // so one Undo goes back past it. Changes to the caret alone are never recorded,
            // because only the text is compared.
            if (!result || (result && item.RTFText != _richTextBox.TextRTF))
            {
                _UndoStack.AddLast(new UndoRedoItem(_richTextBox.TextRTF, _richTextBox.SelStart));
            }
        }

        public void AddToUndoStack(UndoRedoItem itemNew)
        {
            UndoRedoItem item;
            bool result = _UndoStack.PeekLast(out item);
            if (!result || (result && item.RTFText != itemNew.RTFText))
            {
                _UndoStack.AddLast(itemNew);
            }
        }

        public void AddToRedoStack()
        {
            UndoRedoItem item;
            bool result = _RedoStack.PeekLast(out item);
            if (!result || (result && item.RTFText != _richTextBox.TextRTF))
            {
                _RedoStack.AddLast(new UndoRedoItem(_richTextBox.TextRTF, _richTextBox.SelStart));
            }
        }

        public void AddToRedoStack(UndoRedoItem itemNew)
        {
            UndoRedoItem item;
            bool result = _RedoStack.PeekLast(out item);
            if (!result || (result && item.RTFText != itemNew.RTFText))
            {
                _RedoStack.AddLast(itemNew);
            }
        }

        public void Undo()
        {
            if(_UndoStack.Count > 0)
            {
                // The current state goes onto the redo side first so that Redo can return to it;
                // without this step the state being undone would be lost.
                AddToRedoStack();
                UndoRedoItem item;
                if (_UndoStack.DeleteLast(out item))
                {
                    _richTextBox.TextRTF = item.RTFText;
                    _richTextBox.SelStart = item.Position;
                }
            }
        }

        public void Redo()
        {
            if (_RedoStack.Count > 0)
            {
                AddToUndoStack();
                UndoRedoItem item;
                if (_RedoStack.DeleteLast(out item))
                {
                    _richTextBox.TextRTF = item.RTFText;
                    _richTextBox.SelStart = item.Position;
                }
            }
        }

        public bool CanUndo
        {
            get
            {
                return (_UndoStack.Count > 0);
            }
        }

        public bool CanRedo
        {
            get
            {
                return (_RedoStack.Count > 0);
            }
        }
    }
}
