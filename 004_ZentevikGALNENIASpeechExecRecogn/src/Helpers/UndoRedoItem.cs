/*
 * Holds one snapshot for undo and redo: the editor's RTF text and a caret position, with ToString
 * returning the text.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    sealed internal class UndoRedoItem
    {
        private int m_position;
        /// <summary>
        /// Starts empty, but the constructor always overwrites it; RTFText has no setter, so only
        /// Position can change afterwards.
        /// </summary>
        private string m_RTFText = "";

        public int Position
        {
            get 
            {
                return m_position;
            }
            set
            {
               m_position = value;
            }

        }

        public string RTFText
        {
            get 
            {
                return m_RTFText;
            }
        }

        public UndoRedoItem(string text, int pos)
        {
            m_RTFText = text;
            m_position = pos;
        }

        public override string ToString()
        {
            return m_RTFText;
        }
    }
}
